/*
 * Shows elapsed time, song length, track number, artist and title, and advances to the next song
 * when the current one ends. startTimer launches a new high-priority thread that about once a
 * second reads the Player's position and formats it. Each thread remembers the _timerIndex it
 * started with. It exits once stopTimer, resetTimer, setNone or setZero increments that index, so
 * only the newest thread writes the display.
 */
using System;
using WMAIO.Graphic;
using System.Drawing;
using System.Threading;

namespace WMAIO_MP3Player
{
    public class timeCounter : WMAIOGraphicObject
    {
        string _artist = "none";
        string _songName = "none";
        string _time = "00:00";
        string _songNumber = "0/0";

        public string SongNumber
        {
            get { return _songNumber; }
            set { _songNumber = value; }
        }

        /// <summary>
        /// X offset of the right-hand column: the width of "88:88" in the time font plus 10.
        /// </summary>
        int _timeWidth = 0;
        int _bsize;
        int _ssize;
        
        int _secTotal = 0;

        bool _paused = false;
        bool _stop = false;

        Thread _timer;
        /// <summary>
        /// Generation number for timer threads; every increment retires whichever thread is
        /// running.
        /// </summary>
        int _timerIndex = -1;

        public string SongName
        {
            get { return _songName; }
            set { _songName = value; }
        }
        public string Artist
        {
            get { return _artist; }
            set { _artist = value; }
        }
        Player _form;

        
        int _secondsOfSong = 0;
        string _totalTime = "00:00";

        int _secPos = 0;

        /// <summary>
        /// Returns the song length set by startTimer.
        /// </summary>
        public int SecTotal
        {
            get { return _secondsOfSong; }
        }
        

        public timeCounter(int x, int y, Player form)
        {
            base.X = x;
            base.Y = y;

            _form = form;

            base.Visible = true;
            base.Selectable = false;

            // The time font is 10% of screen height, capped at 39: a 320-pixel screen gives 32,
            // and a 480-pixel screen gives 48, capped to 39.
            _bsize = (int)(WMAIOBridge.Screen.height * 0.1);
            if (_bsize > 38)
                _bsize = 39;
            WMAIOBridge.core.Driver.loadFont("time",  _bsize, System.Drawing.FontFamily.GenericSerif, FontStyle.Bold, Color.White, 1f);
            
            // The small fonts are 40% of the time font size, for example (int)(32*0.4) = 12.
            _ssize =(int) (_bsize * 0.4 );
            WMAIOBridge.core.Driver.loadFont("artist", _ssize, System.Drawing.FontFamily.GenericSerif, FontStyle.Bold, Color.White, 1f);
            WMAIOBridge.core.Driver.loadFont("songName", _ssize,System.Drawing.FontFamily.GenericSerif,FontStyle.Regular, Color.White, 1f);

            // The sizes are replaced by measured font heights minus padding, and draw uses them as
            // line spacing.
            _bsize = (int)WMAIOBridge.core.Driver.getFontInfo("time").tmHeight - 10;
            _ssize = (int)WMAIOBridge.core.Driver.getFontInfo("artist").tmHeight - 3;

            // The block is moved up by one large and two small lines, so the given y marks its
            // bottom edge.
            base.Y += -_bsize - _ssize - _ssize;

            _timeWidth = WMAIOBridge.core.Driver.getStringWidth("time", "88:88") + 10;
        }

        /// <summary>
        /// Left column: time, artist, title. Right column at _timeWidth: track number, with total
        /// time one small line below it.
        /// </summary>
        public override void draw()
        {
            WMAIOBridge.core.Driver.DrawText("time", _time, base.X, base.Y);
            WMAIOBridge.core.Driver.DrawText("artist", _artist, base.X, base.Y + _bsize);
            WMAIOBridge.core.Driver.DrawText("songName", _songName, base.X, base.Y + _bsize + _ssize);
            WMAIOBridge.core.Driver.DrawText("songName", _songNumber, base.X + _timeWidth  , base.Y);

            WMAIOBridge.core.Driver.DrawText("songName",  _totalTime ,base.X + _timeWidth, base.Y + _ssize);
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

        public override void Dispose()
        {
            if (_timer != null)
                stopTimer();
        }



        /// <summary>
        /// resetTimer starts the new thread first, then the length is formatted as MM:SS. For 245
        /// s: integer division gives 4 minutes, leaving 5 seconds, giving "04:05". Lengths of 100
        /// minutes or more simply print more digits.
        /// </summary>
        public void startTimer(int secondsOfSong) 
        {
            resetTimer();
            _secondsOfSong = secondsOfSong;
                        
            double minute = System.Math.Floor((double)(secondsOfSong / 60));
            secondsOfSong -= (int)(minute * 60);

            _totalTime = minute.ToString() + ":";

            if (minute < 10)
            {
                _totalTime = "0" + _totalTime;
            }


            if (secondsOfSong < 10)
                _totalTime += "0";

            _totalTime += secondsOfSong.ToString();
        }

        public void pauseTimer(bool pause) 
        {
            _paused = pause;
        }

        /// <summary>
        /// Restarts the timer for the given length. It then refreshes the display at once with
        /// index -1, which skips the generation check and can also trigger the end-of-song advance.
        /// </summary>
        public void setTimer(int seconds,int secondsOfSong) 
        {
            startTimer(secondsOfSong);
            makeString(-1);
        }
        public int getSecPos
        {
            get { return _secPos; }
        }

        /// <summary>
        /// Retires the running thread and clears the position without starting a new one.
        /// </summary>
        public void stopTimer() 
        {

            _timerIndex++;
            _secPos = 0;
            _time = "00:00";
        }

        /// <summary>
        /// Incrementing the index before starting the new thread makes the previous thread exit at
        /// its next 10 ms check. Pause is also cleared, and the total shows 00:00 until startTimer
        /// sets it.
        /// </summary>
        public void resetTimer() 
        {
            _timerIndex++;
            _paused = false;
            _time = "00:00";
            _totalTime = _time;
            
            _timer = new Thread(tTimer);
            _timer.Priority = ThreadPriority.Highest;   
            _timer.Start();
        }
        /// <summary>
        /// Retires the thread and clears the song information to "none".
        /// </summary>
        public void setNone() 
        {
            _timerIndex++;
            _time = "00:00";
            _artist = "none";
            _songName = "none";
        }
        public void setZero() 
        {
            _timerIndex++;
            _time = "00:00";
        }
        
        
        /// <summary>
        /// The one-second wait is split into 100 sleeps of 10 ms, so a generation change is seen
        /// within about 10 ms. While paused it polls every 10 ms, and it exits if the generation
        /// changes during the pause.
        /// </summary>
        private void tTimer()
        {
            int index = _timerIndex;  
          
            while (_timerIndex == index)
            { 
                for (int i = 0; i < 100; i++)
                {
                    Thread.Sleep(10);
                    if (_timerIndex != index)
                        break;
                }

                if (_paused)
                {
                    while (_paused)
                    {
                        Thread.Sleep(10);
                        if (_timerIndex != index)
                            break;
                    }
                    if (_timerIndex != index)
                        break;
                }
                
                makeString(index);
            }
        }

        /// <summary>
        /// The position comes back in milliseconds: 125000 ms gives 125 s, which is 2 minutes and 5
        /// seconds, shown as "02:05". A call from a retired thread formats the time but returns
        /// before storing it.
        /// </summary>
        private void makeString(int threadIndex)
        {
            string timeText = "";

            int secPlayed = _form.getControlPossition() / 1000;
            
            int minPlayed = secPlayed / 60;

            int secPlayedOnly =  secPlayed - minPlayed * 60;
            
            if (minPlayed < 10)
            {
                timeText += "0" + minPlayed.ToString() + ":";
            }
            else
                timeText += minPlayed.ToString() + ":";

            if (secPlayedOnly < 10)
            {
                timeText += "0" + secPlayedOnly.ToString();
            }
            else
                timeText += secPlayedOnly.ToString();

            if (threadIndex != this._timerIndex && threadIndex != -1)
                return ;

            _time = timeText;
            this._secPos = secPlayedOnly + minPlayed * 60;

            // Once the elapsed seconds reach the song length, the Player is stopped, moved to the
            // next track and started, all from this timer thread.
            if (secPlayed >= this._secondsOfSong)
            {
                _form.stop();
                _form.next();
                _form.play();
            }
        }
    }
}
