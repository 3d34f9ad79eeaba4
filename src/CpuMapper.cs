/*
 * Draws a scrolling CPU-usage graph and a "CPU usage: N%" label. A background thread samples
 * WMAIOSystem.cpuUssage every 500 ms and adds a point, coloured from green toward red by load. It
 * then recomputes every point's x position and fading alpha. draw renders the point list as one
 * line strip under the same lock the sampler takes. Dispose stops the usage monitor and then the
 * sampling thread.
 */
using System.Collections.Generic;
using System.Linq;
using WMAIO.Graphic;
using System.Drawing;
using WMAIO.Graphic.Drivers;
using System.Threading;
using WMAIO.WSystem;

namespace WMAIO_MP3Player
{
    public class CpuMapper : WMAIOGraphicObject
    {
        /// <summary>
        /// Samples, oldest first. Its length stays at _maxPoints because every add is matched by an
        /// equal number of removals. The sampler thread and draw() touch it only under lock(_list).
        /// </summary>
        LinkedList<WMAIOPoint> _list;
        WMAIOPoint[] _box;
        Thread _thread;
        float _dotInterval = 0;

        WMAIOPoint _pos;

        WMAIOPoint _start;
        WMAIOPoint _end;

        int _maxPoints = 100;
        /// <summary>
        /// Graph height is 12% of screen height; on a 320-pixel screen that is 38 pixels.
        /// </summary>
        int _boxHeight = (int)(WMAIOBridge.Screen.height * 0.12);

        int _margin = 3;

        bool _run = true;
        int _sleepInterval = 500;

        int _fontHeight = 10;
        int _fontMarign = 5;

        int _pointMin = 0;
        public CpuMapper(int x , int y)
        {
            _pos = new WMAIOPoint();
            _pos.x = x;
            _pos.y = y;

            _list = new LinkedList<WMAIOPoint>();

            // Horizontal step per sample. On a 240-wide screen: (240 - 2*3) / 100 = 2.34 pixels.
            _dotInterval = ((float)WMAIOBridge.Screen.width - 2 * _margin )/ _maxPoints;
            // Baseline y of the graph, the bottom edge of the box below the label; a sample's
            // height is subtracted from it.
            _pointMin = _boxHeight + _pos.y + _fontHeight + _fontMarign;
            this.precalculateList();
            WMAIOSystem.cpuUsageStartMonitor();

            this.Visible = true;

            for (int i = 0; i < _maxPoints; i++)
            {
                _list.AddLast(new WMAIOPoint(0, _pointMin, Color.Green));
            }
            // Corners go clockwise from top-left: 0 top-left, 1 top-right, 2 bottom-right, 3
            // bottom-left, all white.
            _box = new WMAIOPoint[4];
            for (int i = 0; i < _box.Length; i++)
            {
                _box[i] = new WMAIOPoint(0,_pointMin ,Color.Transparent);
            }

            _box[0].color.SysColor = System.Drawing.Color.White;
            _box[0].x = _margin  + _pos.x;
            _box[0].y = _margin + _pos.y + _fontHeight + _fontMarign;

            _box[1].color.SysColor = System.Drawing.Color.White;
            _box[1].x = WMAIOBridge.Screen.width - _margin + _pos.x;
            _box[1].y = _margin + _pos.y + _fontHeight + _fontMarign;

            _box[2].color.SysColor = System.Drawing.Color.White;
            _box[2].x = WMAIOBridge.Screen.width - _margin + _pos.x;
            _box[2].y = _boxHeight + _pos.y + _fontHeight + _fontMarign;

            _box[3].color.SysColor = System.Drawing.Color.White;
            _box[3].x = _margin + _pos.x;
            _box[3].y = _boxHeight + _pos.y + _fontHeight + _fontMarign;


            WMAIOBridge.core.Driver.loadFont("cpuUsage", _fontHeight, System.Drawing.FontFamily.GenericSerif, FontStyle.Bold, Color.White, 0.5f);

            _start = new WMAIOPoint(_box[3].x, _box[3].y, Color.Green);
            _end = new WMAIOPoint(_box[2].x, _box[2].y, Color.Green);

            _thread = new Thread(tGetNewValue);
            _thread.Start();
            
            

        }

        /// <summary>
        /// Sampler loop, ended by Dispose clearing _run.
        /// </summary>
        private void tGetNewValue()
        {
            while (_run)
            {
                Thread.Sleep(_sleepInterval);
                // The list is locked against draw(), which reads it on the render thread.
                lock (_list)
                {
                    this.addToList( WMAIOSystem.cpuUssage );
                    this.precalculateList();
                }

                // While the object is hidden, sampling stops and visibility is polled every 100
                // ms.
                if( !this.Visible )
                    while( !this.Visible )
                        Thread.Sleep(100);
            }
        }

        private void addToList(float value) {
            // With the OpenGL driver each sample becomes two points, the value and a drop back to
            // the baseline, so two oldest points are removed. Other drivers add and remove one
            // point.
            if (WMAIOBridge.core.Driver is WMAIODriverOpenGL)
            {
                _list.RemoveFirst();
                _list.RemoveFirst();
                
                // For 25%: valF = 0.25, colour (63, 191, 0), y = baseline - 38*0.25, which
                // truncates to baseline - 9. A value above 100 gives a red component above 255,
                // which Color.FromArgb rejects with an exception.
                float valF = value / 100.0f;
                Color col = Color.FromArgb((int)(255 * valF), (int)(255 * (1.0f - valF)), 0);
                _list.AddLast(new WMAIOPoint(0, (int)(this._pointMin - this._boxHeight * valF), col));
                _list.AddLast(new WMAIOPoint(0, _pointMin, Color.Green));
            }
            else
            {
                _list.RemoveFirst();
                float valF = value / 100.0f;
                Color col = Color.FromArgb((int)(255 * valF), (int)(255 * (1.0f - valF)), 0);
                _list.AddLast(new WMAIOPoint(0, (int)(this._pointMin - this._boxHeight * valF), col));
            }
            this.precalculateList();
        }
        /// <summary>
        /// Consecutive points are paired to share one x, taken from the index of the first point of
        /// the pair. Index 0 and 1 get 4 + pos.x; index 2 and 3 get (int)(4 + 2*2.34) = 8 + pos.x.
        /// Alpha rises by 10 per point, giving 0, 10, …, 240 for points 0–24, and points from 25 on
        /// are fully opaque, so the oldest samples fade out.
        /// </summary>
        private void precalculateList() { 

            int lef = _margin + 1;
            int indx = 0;

            byte alpha = 0;
            byte addAlpha = 10;
            bool newColumn = true;
            int nX=0;
            foreach (WMAIOPoint op in _list)
            {
                if (newColumn)
                {
                    nX = (int)(lef + indx * _dotInterval) + _pos.x;
                    newColumn = false;
                }
                else
                {
                    newColumn = true;
                }

                op.x = nX;

                if (alpha + addAlpha < 255)
                {
                    op.color.Alpha = alpha;
                    alpha += addAlpha;
                }
                else
                    op.color.AlphaFloat = 1.0f;

                indx++;                
            
            }
        }

        /// <summary>
        /// ToArray is taken inside the lock so the driver draws a snapshot. The label reads the
        /// current usage directly, truncated to an int.
        /// </summary>
        public override void draw()
        {
            lock (_list)
                WMAIOBridge.core.Driver.DrawLine(_list.ToArray(), WMAIOPrimitives.LineB);         
            WMAIOBridge.core.Driver.DrawText("cpuUsage", "CPU usage: " + ((int)WMAIOSystem.cpuUssage).ToString() + "%", _pos.x, _pos.y);
        }        

        public override void move()
        {
            
        }

        public override void moveDrag()
        {
            
        }

        public override bool makeSelected(int x, int y)
        {
            return false;
        }

        /// <summary>
        /// The monitor is stopped first, then the loop flag is cleared and the thread aborted.
        /// </summary>
        public override void Dispose()
        {
            WMAIOSystem.cpuUsageStopMonitor();
            _run = false;
            _thread.Abort();
        }
    }
}
