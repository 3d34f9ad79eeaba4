/*
 * A seek bar made of a track sprite and a draggable knob. When no drag is in progress, move places
 * the knob in proportion to the timeCounter's elapsed seconds over the song length. During a drag,
 * moveDrag shifts the knob by the mouse delta within the track. On release, move converts the
 * knob's offset back to seconds and asks the Player to seek, but only while it is playing.
 */
using WMAIO;
using WMAIO.WSystem;
using WMAIO.Graphic;
using WMAIO.Graphic.Objects;
using WMAIO.Graphic.Drivers;


namespace WMAIO_MP3Player
{   
    public class timeLine :WMAIOGraphicObject 
    {
        private Player _form;
        private timeCounter _tc;

        private int _fullTime = 0;
        private int _timePossition = 0;
        private int _timeLinePossition = 0;

        /// <summary>
        /// Carriers of position and size that DrawSprite uses for the track and the knob.
        /// </summary>
        private dummyObj _objLine = null;
        private dummyObj _objButt = null;
        private bool _dragged = false;
        
        private string _texL = "timeline";
        private string _texB = "buttonimage";

        /// <summary>
        /// Only x is used, holding the horizontal mouse delta of the current drag step.
        /// </summary>
        private WMAIOPoint _buttonAdd = new WMAIOPoint(0,0,System.Drawing.Color.Wheat);
        
        public timeLine(int x, int y, Player form, timeCounter tc)
        {
            base.X = x;
            base.Y = y;
            _form = form;
            _tc = tc;
            base.Visible = true;
            base.Dragable = true;

            _objButt = new dummyObj();
            _objLine = new dummyObj();

            // The track spans the screen width minus base.X on each side. On a 240x320 screen with
            // x = 10: track 220x16, knob 24x32.
            _objLine.Width = WMAIOBridge.Screen.width - base.X * 2;
            _objLine.Height = (int) (WMAIOBridge.Screen.height * 0.05);

            _objButt.Height = (int)(WMAIOBridge.Screen.height * 0.1);
            _objButt.Width = (int)(WMAIOBridge.Screen.width * 0.1);

            string texDir = WMAIOSystem.ApplicationDir + "\\imgs\\";
            WMAIOBridge.core.Driver.loadTexture(_texL, texDir + "timeLine.png", 100, 11);
            WMAIOBridge.core.Driver.loadTexture(_texB, texDir + "timlbutt.png", 31, 41);

            _objLine.X = base.X;
            // Centres the track vertically on the knob; with the sizes above it sits 16 - 8 = 8
            // pixels below the top.
            _objLine.Y = base.Y + (_objButt.Height / 2 - _objLine.Height / 2);

            _objButt.X = base.X;
            _objButt.Y = base.Y; 
        }
        /// <summary>
        /// The delta is applied only if the whole knob stays between base.X and the screen width
        /// minus base.X. A step that would overshoot is dropped entirely rather than clamped.
        /// </summary>
        private void addPos()
        {
            if (_objButt.X + _buttonAdd.x >= base.X)
            {
                if ( _objButt.X + _buttonAdd.x + _objButt.Width <= WMAIOBridge.Screen.width - base.X )
                {
                    _objButt.X += _buttonAdd.x;
                }
            }
        }
        public void setTime(int timeInSeconds)
        {
            _fullTime = timeInSeconds;
        }
        public void setPossition(int second)
        {
            _timePossition = second;
        }

        public override void draw()
        {
            WMAIOBridge.core.Driver.DrawSprite(_texL, _objLine);
            WMAIOBridge.core.Driver.DrawSprite(_texB, _objButt);           
        }
        public override void move()
        {
            int newSongPos = 0;

            if (!Dragging)
            {
                _fullTime = _tc.SecTotal;

                // _dragged marks a drag that has just been released.
                if (_dragged == true)
                {
                    if (_form.Status == WMAIO_MP3Player.player_state.PLAYNG)
                    {
                        // With a 220-wide track and a 24-wide knob, an offset of 98 gives 98/196 =
                        // 0.5, and a 240 s song seeks to 120 s.
                        newSongPos = (int)(((double)(_objButt.X - base.X) / (_objLine.Width - _objButt.Width)) * _fullTime);
                        _timePossition = newSongPos;
                        _form.setPossitionInTime(newSongPos, _fullTime);
                    }

                    // The drag flag is cleared even when not playing. The knob then returns to the
                    // timer's position on the same call.
                    _dragged = false;
                }
                else
                {
                    _timePossition = _tc.getSecPos;
                }

                CalculateButtonPossition();                
                _objButt.X = _timeLinePossition + base.X;
            }
            
        }
        /// <summary>
        /// With 60 of 240 s played and 196 pixels of travel, the offset is 0.25*196 = 49. A zero
        /// length gives 0, avoiding a division by zero.
        /// </summary>
        private void CalculateButtonPossition()
        {
            if (_fullTime != 0)
                _timeLinePossition =(int) (((float)_timePossition / _fullTime)  * (_objLine.Width - _objButt.Width) );
            else
                _timeLinePossition = 0;          
        }
        /// <summary>
        /// Each drag step sets the drag flag, so the next move after release performs the seek.
        /// </summary>
        public override void moveDrag()
        {
            _buttonAdd.x = WMAIOMouse.MoveDifference.x;
            _dragged = true;
            addPos();
        }
        /// <summary>
        /// The hit area is the full track width by the knob height. A touch anywhere in that strip
        /// starts a drag, not only a touch on the knob.
        /// </summary>
        public override bool makeSelected(int x, int y)
        {
            if (x >= base.X && x <= base.X + _objLine.Width)
            {
                if (y >= base.Y && y <= base.Y + _objButt.Height)
                {

                    WMAIOMouse.startDrag(this);
                    return true;
                }
            }
            return false;
        }               
        public override void Dispose()
        {
            
        }
    }
}
