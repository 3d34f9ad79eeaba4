// Stand-in for the WMAIO framework's graphic core (the real framework can't be had): the objects'
// contract, the screen, points and the loop that moves, draws and shows them on the form.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WMAIO.Graphic.Drivers;

namespace WMAIO.Graphic
{
    public abstract class WMAIOGraphicObject
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Visible { get; set; }
        public bool Selectable { get; set; } = true;
        public bool Dragable { get; set; }
        public bool Dragging { get; internal set; }

        public abstract void draw();
        public abstract void move();
        public abstract void moveDrag();
        public abstract bool makeSelected(int x, int y);
        public abstract void Dispose();

        /// <summary>Called by the core when the touch that selected this object is lifted.</summary>
        internal virtual void release() { }
    }

    public class WMAIOScreenSetting
    {
        /// <summary>The 240x320 portrait screen.</summary>
        public static readonly WMAIOScreenSetting STANDARD_4_3 = new WMAIOScreenSetting(240, 320);

        public int width;
        public int height;

        public WMAIOScreenSetting(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class WMAIOBridge
    {
        public static WMAIOScreenSetting Screen;
        public static WMAIOGraphicCore core;
    }

    public class WMAIOColor
    {
        public Color SysColor;
        public byte Alpha;

        public float AlphaFloat
        {
            get { return Alpha / 255f; }
            set { Alpha = (byte)(value * 255); }
        }
    }

    public class WMAIOPoint
    {
        public int x;
        public int y;
        public WMAIOColor color;

        public WMAIOPoint() : this(0, 0, Color.White) { }

        public WMAIOPoint(int x, int y, Color color)
        {
            this.x = x;
            this.y = y;
            this.color = new WMAIOColor { SysColor = color, Alpha = color.A };
        }
    }

    public enum WMAIOPrimitives
    {
        /// <summary>A line through the points in order.</summary>
        LineB
    }

    public class WMAIOTextureInfo
    {
        public int width;
        public int height;
        public string textureName;
        public string path;
    }

    public static class WMAIOMouse
    {
        /// <summary>How far the touch moved since the last mouse event.</summary>
        public static WMAIOPoint MoveDifference = new WMAIOPoint();
        internal static WMAIOGraphicObject dragged;

        public static void startDrag(WMAIOGraphicObject obj)
        {
            dragged = obj;
            obj.Dragging = true;
        }

        internal static void endDrag()
        {
            if (dragged != null) dragged.Dragging = false;
            dragged = null;
        }
    }

    public class WMAIOGraphicCore
    {
        readonly List<WMAIOGraphicObject> _objects = new List<WMAIOGraphicObject>();
        readonly Form _form;
        Thread _thread;
        volatile bool _run;
        WMAIOGraphicObject _selected;
        Point _last;
        int _fps;

        public WMAIOGraphicDriver Driver { get; private set; }
        public bool FpsDisplay { get; set; }

        public WMAIOGraphicCore(WMAIOGraphicDriver driver)
        {
            Driver = driver;
            WMAIOBridge.core = this;
            driver.loadFont("fps", 12, FontFamily.GenericSansSerif, FontStyle.Bold, Color.Yellow, 1f);
            _form = driver.Form;
            _form.Paint += (s, e) => driver.Show(e.Graphics);
            _form.MouseDown += onMouseDown;
            _form.MouseMove += onMouseMove;
            _form.MouseUp += onMouseUp;
            _form.FormClosed += onClosed;
        }

        public void addObject(WMAIOGraphicObject obj)
        {
            _objects.Add(obj);
        }

        public void StartDraw()
        {
            _run = true;
            _thread = new Thread(loop) { IsBackground = true };
            _thread.Start();
        }

        void loop()
        {
            Stopwatch second = Stopwatch.StartNew();
            int frames = 0;
            while (_run)
            {
                lock (Driver)
                {
                    foreach (WMAIOGraphicObject obj in _objects)
                    {
                        if (!obj.Visible) continue;
                        obj.move();
                        obj.draw();
                    }
                    if (FpsDisplay) Driver.DrawText("fps", "FPS: " + _fps, 2, 2);
                }
                frames++;
                if (second.ElapsedMilliseconds >= 1000)
                {
                    _fps = frames;
                    frames = 0;
                    second.Restart();
                }
                try
                {
                    if (!_run) break;
                    // The form is shown after the core starts: frames before that stay in the buffer.
                    if (_form.IsHandleCreated) _form.Invoke((MethodInvoker)delegate { _form.Invalidate(); _form.Update(); });
                }
                catch (ObjectDisposedException) { break; }
                catch (InvalidOperationException) { break; }
                Thread.Sleep(15);
            }
        }

        void onMouseDown(object sender, MouseEventArgs e)
        {
            _last = e.Location;
            for (int i = _objects.Count - 1; i >= 0; i--)
            {
                WMAIOGraphicObject obj = _objects[i];
                if (obj.Visible && obj.Selectable && obj.makeSelected(e.X, e.Y))
                {
                    _selected = obj;
                    return;
                }
            }
        }

        void onMouseMove(object sender, MouseEventArgs e)
        {
            WMAIOMouse.MoveDifference.x = e.X - _last.X;
            WMAIOMouse.MoveDifference.y = e.Y - _last.Y;
            _last = e.Location;
            if (WMAIOMouse.dragged != null) WMAIOMouse.dragged.moveDrag();
        }

        void onMouseUp(object sender, MouseEventArgs e)
        {
            WMAIOMouse.endDrag();
            if (_selected != null) _selected.release();
            _selected = null;
        }

        void onClosed(object sender, FormClosedEventArgs e)
        {
            _run = false;
            foreach (WMAIOGraphicObject obj in _objects) obj.Dispose();
        }
    }
}
