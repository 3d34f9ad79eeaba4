/*
 * Runs an MP3 player window whose controls are drawn by the WMAIO graphics core. The constructor
 * asks for a drawing driver, lays out the buttons, time counter and time line from the screen
 * size, registers them with the core and starts drawing. Button objects call back into play,
 * pause, stop, prev, next and setRandom, which keep _status, the audio stream in _mp3 and the Play
 * and Pause button looks in step. The playlist holds the tracks and the current one, and play
 * loads that track into a new stream. Menu handlers add songs, toggle the FPS and CPU displays and
 * open the playlist form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WMAIO.Graphic;
using WMAIO.Graphic.Drivers;
using WMAIO.Graphic.Objects;
using WMAIO.UI;
using WMAIO.Audio;

namespace WMAIO_MP3Player
{
    /// <summary>
    /// Player states; play branches on all three, pause only acts outside STOPED, and nextPrev
    /// restarts playback only from PLAYNG.
    /// </summary>
    enum player_state { STOPED, PLAYNG, PAUSED }
    public class Player : Form
    {
        WMAIOGraphicCore _gc;
        private CpuMapper _cpum;
        /// <summary>
        /// Current audio stream; null until a track is first loaded, replaced by loadTrack, which
        /// disposes the previous one, and disposed again when the form closes.
        /// </summary>
        private WMAIOAudioStream _mp3;
        private btPrev _btPrev;
        private btPlay _btPlay;
        private btPause _btPause;
        private btStop _btStop;
        private btNext _btNext;
        private btRadnom _btRandom;
        private timeLine _timLin;
        private timeCounter _tc;
        private playList _playList;

        player_state _status = player_state.STOPED;

        internal player_state Status
        {
            get { return _status; }
            set { _status = value; }
        }
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Player()
        {
            // InitializeComponent runs first so the menu exists; ShowDialog then blocks until the
            // driver dialog is closed, and its driver value picks the renderer below, with any
            // value other than 0 or 1 falling through to OpenGL.
            InitializeComponent();
            _playList = new playList();
            Driver_select ds = new Driver_select();
            ds.ShowDialog();
            
            WMAIOGraphicDriver driver;
            switch (ds.driver)
            {
                case 0://gdi
                    driver= new WMAIO.Graphic.Drivers.WMAIODriverGDI(this, WMAIOScreenSetting.STANDARD_4_3);
                    break;
                case 1:
                    driver = new WMAIO.Graphic.Drivers.WMAIODriverIIMGFCTR(this, WMAIOScreenSetting.STANDARD_4_3);
                    break;
                default://openGL
                    driver = new WMAIO.Graphic.Drivers.WMAIODriverOpenGL(this, WMAIOScreenSetting.STANDARD_4_3);
                    break;
            }
            _gc = new WMAIOGraphicCore(driver);
            _gc.FpsDisplay = true;
           
            // 20 covers two 10 px side margins and 12 the four 3 px gaps between five square
            // buttons; a 240 px wide screen gives (240 - 32) / 5 = 41 by integer division, and
            // ypos ends the row 20 px above the bottom.
            int bwidth = ((WMAIOBridge.Screen.width - 20 - 12) / 5);
            int ypos = WMAIOBridge.Screen.height - 20 - bwidth;
            _cpum = new CpuMapper(0, 20);
            background b = new background();

            // Each button's x is 10 + i * (bwidth + 3); with bwidth 41 that gives 10, 54, 98, 142
            // and 186, and the random button reuses Next's x one row higher.
            _btPrev = new btPrev(10, ypos, bwidth, bwidth, this);
            _btPlay = new btPlay(10 + bwidth + 3, ypos, bwidth, bwidth, this);
            _btPause = new btPause(10 + 2 * bwidth + 6, ypos, bwidth, bwidth, this);
            _btStop = new btStop(10 + 3 * bwidth + 9, ypos, bwidth, bwidth, this);
            _btNext = new btNext(10 + 4 * bwidth + 12, ypos, bwidth, bwidth, this);
            _tc = new timeCounter(10, (int)(WMAIOBridge.Screen.height*0.63), this);
            _btRandom = new btRadnom(10 + 4 * bwidth + 12, ypos-bwidth-3, bwidth, bwidth, this);
            _timLin = new timeLine(10, (int)(WMAIOBridge.Screen.height * 0.3), this, _tc);

            this._gc.addObject(b);
            this._gc.addObject(_btPrev);
            this._gc.addObject(_btPlay);
            this._gc.addObject(_btPause);
            this._gc.addObject(_btStop);
            this._gc.addObject(_btNext);
            this._gc.addObject(_tc);
            this._gc.addObject(_btRandom);
            this._gc.addObject(_timLin);
            this._gc.addObject(_cpum);
            this._gc.StartDraw();
        }
        /// <summary>
        /// Track length in whole seconds, or 0 when no stream is loaded; play passes it to both the
        /// counter and the time line.
        /// </summary>
        private int getSeconds()
        {            
            if (_mp3 != null)
            {
                // The length is in milliseconds, and /1000 is integer division, so the value is
                // already truncated before Ceiling, e.g. 3500 ms gives 3.
                return (int)Math.Ceiling((double)(_mp3.getLength() / 1000));
            }
            else return 0;
        }
        /// <summary>
        /// Returns the stream position only while a stream exists and the state is PLAYNG; paused,
        /// stopped or no stream gives -1.
        /// </summary>
        public int getControlPossition()
        {
            if (_mp3 != null)
            {
                if (_status == player_state.PLAYNG)
                {
                    return _mp3.getPossition();
                }
            }
            return -1;
        }
        #region paint 
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        /// <summary>
        /// Left empty so the form never fills its background; the driver built with this form draws
        /// its contents.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // nie rys
        }
        #endregion
        /// <summary>
        /// Runs on Closing, also after Exit: any stream is stopped and disposed, then turnOffFmod
        /// is called either way.
        /// </summary>
        private void Player_Closing(object sender, CancelEventArgs e)
        {
            if (_mp3 != null)
            {
                _mp3.stop();
                _mp3.Dispose();
            }
            WMAIOAudioStream.turnOffFmod();
        }

        /// <summary>
        /// Toggles pause: with a stream and a state other than STOPED, an unpaused stream is paused
        /// and the counter frozen, while a paused one goes to play, whose PAUSED branch resumes it;
        /// otherwise only the Pause button's press is undone.
        /// </summary>
        public void pause() {             
            if (_mp3 != null && _status != player_state.STOPED)
            {
                if        (!_mp3.isPaused) {
                    _mp3.pause();
                    _tc.pauseTimer(true);
                    _status = player_state.PAUSED;
                    setButtonStatus(_btPlay, Button_status.NORMAL);
                    setButtonStatus(_btPause, Button_status.PRESSED);
                }
                else
                {
                    play();
                }
            }
            else
            {
                setButtonStatus(_btPause, Button_status.NORMAL);
            }
        }
        /// <summary>
        /// Replaces _mp3 with a new stream for t.path, disposing the old one first; it does not
        /// start playback, and t must not be null.
        /// </summary>
        void loadTrack(track t)
        {
            if (_mp3 != null) _mp3.Dispose();
            _mp3 = null;
            _mp3 = new WMAIOAudioStream(t.path);
        }
        /// <summary>
        /// From STOPED it needs at least one track: it shows the tag, loads and starts the current
        /// track, writes the n/total label and starts counter and time line, else resets Play. From
        /// PAUSED it resumes a paused stream; from PLAYNG it only resets the counter.
        /// </summary>
        public void play() {
            int seconds;
            switch (_status)
            {
                case player_state.STOPED : 
                    setButtonStatus(_btPlay, Button_status.PRESSED);
                    setButtonStatus(_btPause, Button_status.NORMAL);

                    if (_playList.Tracks.Count > 0)
                    {
                        setMp3Info();
                        loadTrack(_playList.currect);
                        _mp3.play();

                        
                        // The index is zero-based, so the first of five tracks shows 1/5.
                        _tc.SongNumber = (this._playList.getCurrectTrackNumber + 1).ToString() + "/" + this._playList.Tracks.Count.ToString();
                        seconds = getSeconds();
                        _tc.startTimer(seconds);
                        _timLin.setTime(seconds);
                        _status = player_state.PLAYNG;
                    }
                    else
                    {
                        setButtonStatus(_btPlay, Button_status.NORMAL);
                    }
                    break;
                case player_state.PAUSED :
                    if (_mp3 != null)
                    {
                        if (_mp3.isPaused)
                        {
                            setButtonStatus(_btPlay, Button_status.PRESSED);
                            setButtonStatus(_btPause, Button_status.NORMAL);
                            _mp3.pause();
                            _tc.pauseTimer(false);
                            _status = player_state.PLAYNG;
                        }
                    }
                    break;
                case player_state.PLAYNG:
                    setButtonStatus(_btPlay, Button_status.PRESSED);
                    _tc.resetTimer();
                    break;
            }
        }
        /// <summary>
        /// Keeps Active tied to the status: PRESSED makes the button active, any other status makes
        /// it inactive.
        /// </summary>
        void setButtonStatus(WMAIOaButton butt, Button_status stat)
        {
            butt.Status = stat;
            if (stat == Button_status.PRESSED)
            {
                butt.Active = true;
            }
            else
            {
                butt.Active = false;
            }
        }
        /// <summary>
        /// Stops but keeps the stream, so a later loadTrack or closing disposes it; both Play and
        /// Pause go back to normal.
        /// </summary>
        public void stop() {
            if (_mp3 != null)
            {
                _mp3.stop();
            }
            
            _status = player_state.STOPED;
            setButtonStatus(_btPlay, Button_status.NORMAL);
            setButtonStatus(_btPause, Button_status.NORMAL);

        }
        public void setRandom(bool state)
        {
            _playList.setRandom(state);
        }
        /// <summary>
        /// Keeps the state from before stop, which always sets STOPED; only a playing track leads
        /// to play, which then runs its STOPED branch on the new track. Otherwise the new track is
        /// loaded but not started, or the counter is cleared when none is current.
        /// </summary>
        private void nextPrev(bool isNext)
        { 
            player_state s=_status;
            stop();
            if(isNext) _playList.setNext();
            else _playList.setPrev();
            if (s ==player_state.PLAYNG) {
                play();
            }
            else {
                if(_playList.currect!=null){ 
                    setMp3Info();
                    loadTrack(_playList.currect);
                }
                else {
                    this._tc.setNone();
                }
            }
        }
        public void prev() { 
            this.nextPrev(false);
        }
        public void next() { 
            this.nextPrev(true);
        }
        
        /// <summary>
        /// Copies the current track's ID3 artist and title to the counter; currect must not be
        /// null.
        /// </summary>
        public void setMp3Info()
        {
            _tc.Artist = _playList.currect.tag.Artist;
            _tc.SongName = _playList.currect.tag.Title;
        }
        /// <summary>
        /// Seeks the stream in milliseconds, so 90 seconds becomes 90000, then passes seconds and
        /// total to the counter's setTimer.
        /// </summary>
        public void setPossitionInTime(int seconds, int total) {

            _mp3.setPossition(seconds * 1000);
            this._tc.setTimer(seconds, total);
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            if (this._gc.FpsDisplay)
            {
                this._gc.FpsDisplay = false;
            }
            else {
                this._gc.FpsDisplay = true;
            }
        }

        

        private void menuItem5_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            
            addSongs(false);
           
        }

        /// <summary>
        /// dodaj pliki lub podkatalog
        /// </summary>
        /// <param name="fileOnly">true dodaj jeden plik</param>
        private void addSongs(bool fileOnly)
        {
            // FileMode true lets the dialog pick one file and false a folder; only mp3 files are
            // offered.
            WMAIO.WMAIOFileOpenDialog wod = new WMAIO.WMAIOFileOpenDialog();
            wod.addFilter("mp3");
            wod.FileMode = fileOnly;
            wod.ShowDialog();
            if (wod.Selected)
            {
                if (fileOnly)
                {
                    this._playList.addFile(wod.Target);
                }
                else
                {
                    // Takes only *.mp3 files directly in that folder, not in subfolders, in the
                    // order GetFiles returns; an empty result adds nothing.
                    this._playList.addFile(System.IO.Directory.GetFiles(wod.Target, "*.mp3"));
                }
                this._tc.SongNumber = (this._playList.getCurrectTrackNumber + 1).ToString() + "/" + this._playList.Tracks.Count.ToString();
                if (_playList.currect != null)
                {
                    setMp3Info();
                }
            }
        }

        private void menuItem6_Click(object sender, EventArgs e)
        {
            addSongs(true);
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            if (this._cpum.Visible)
            {
                this._cpum.Visible = false;
            }
            else
            {
                this._cpum.Visible = true;
            }
        }

        private void menuItem7_Click(object sender, EventArgs e)
        {
            PlaylistForm ppl = new PlaylistForm(this._playList, this);
            ppl.ShowDialog();
            ppl.Dispose();
        }

        private void menuItem8_Click(object sender, EventArgs e)
        {
            MessageBox.Show("WMAIO MP3 Player - example of use WMAIO framework.");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem5);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem4);
            this.menuItem1.MenuItems.Add(this.menuItem6);
            this.menuItem1.MenuItems.Add(this.menuItem7);
            this.menuItem1.MenuItems.Add(this.menuItem8);
            this.menuItem1.Text = "Menu";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Hide/Show FPS";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Hide/Show CPU usage";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Add dir";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Add file";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Show playlist";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "About";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Exit";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // Player
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "Player";
            this.Text = "WMAIO MP3 Player";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Player_Closing);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
