// Stand-ins for the WMAIO framework's graphic drivers (the real framework can't be had). The GDI
// driver draws with System.Drawing into a back buffer of the screen's size that the core shows on
// the form; the device's imaging and OpenGL ES renderers, which no host here has, draw through it.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WMAIO.Graphic.Drivers
{
    public class WMAIOFontInfo
    {
        /// <summary>The font's height in pixels.</summary>
        public int tmHeight;
    }

    public abstract class WMAIOGraphicDriver
    {
        internal Form Form;

        protected WMAIOGraphicDriver(Form form, WMAIOScreenSetting screen)
        {
            Form = form;
            WMAIOBridge.Screen = screen;
            form.ClientSize = new Size(screen.width, screen.height);
        }

        public abstract void loadFont(string name, int size, FontFamily family, FontStyle style, Color color, float alpha);
        public abstract WMAIOFontInfo getFontInfo(string name);
        public abstract int getStringWidth(string font, string text);
        public abstract void DrawText(string font, string text, int x, int y);
        public abstract void loadTexture(string name, string path, int width, int height);
        public abstract void DrawSprite(string name, WMAIOGraphicObject obj);
        public abstract void DrawLine(WMAIOPoint[] points, WMAIOPrimitives type);

        /// <summary>Shows the last frame on the form.</summary>
        internal abstract void Show(Graphics target);
    }

    public class WMAIODriverGDI : WMAIOGraphicDriver
    {
        readonly Bitmap _buffer;
        readonly Graphics _g;
        readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
        readonly Dictionary<string, Brush> _brushes = new Dictionary<string, Brush>();
        readonly Dictionary<string, Bitmap> _textures = new Dictionary<string, Bitmap>();

        public WMAIODriverGDI(Form form, WMAIOScreenSetting screen) : base(form, screen)
        {
            _buffer = new Bitmap(screen.width, screen.height);
            _g = Graphics.FromImage(_buffer);
        }

        public override void loadFont(string name, int size, FontFamily family, FontStyle style, Color color, float alpha)
        {
            _fonts[name] = new Font(family, size, style, GraphicsUnit.Pixel);
            _brushes[name] = new SolidBrush(Color.FromArgb((int)(alpha * 255), color));
        }

        public override WMAIOFontInfo getFontInfo(string name)
        {
            return new WMAIOFontInfo { tmHeight = _fonts[name].Height };
        }

        public override int getStringWidth(string font, string text)
        {
            return (int)System.Math.Ceiling(_g.MeasureString(text, _fonts[font]).Width);
        }

        public override void DrawText(string font, string text, int x, int y)
        {
            _g.DrawString(text, _fonts[font], _brushes[font], x, y);
        }

        public override void loadTexture(string name, string path, int width, int height)
        {
            // Paths are built with '\\'; Image.FromFile would not map them, so read through a stream.
            using (Stream s = File.OpenRead(path.Replace('\\', Path.DirectorySeparatorChar)))
            using (Image img = Image.FromStream(s))
            {
                _textures[name] = new Bitmap(img, width, height);
            }
        }

        public override void DrawSprite(string name, WMAIOGraphicObject obj)
        {
            _g.DrawImage(_textures[name], obj.X, obj.Y, obj.Width, obj.Height);
        }

        public override void DrawLine(WMAIOPoint[] points, WMAIOPrimitives type)
        {
            for (int i = 0; i + 1 < points.Length; i++)
            {
                drawSegment(points[i], points[i + 1]);
            }
        }

        /// <summary>A line from a to b in a's colour and alpha.</summary>
        protected void drawSegment(WMAIOPoint a, WMAIOPoint b)
        {
            using (Pen pen = new Pen(Color.FromArgb(a.color.Alpha, a.color.SysColor)))
            {
                _g.DrawLine(pen, a.x, a.y, b.x, b.y);
            }
        }

        internal override void Show(Graphics target)
        {
            lock (this)
            {
                target.DrawImageUnscaled(_buffer, 0, 0);
            }
        }
    }

    /// <summary>Stand-in for the device's imaging-factory renderer: draws through GDI.</summary>
    public class WMAIODriverIIMGFCTR : WMAIODriverGDI
    {
        public WMAIODriverIIMGFCTR(Form form, WMAIOScreenSetting screen) : base(form, screen) { }
    }

    /// <summary>Stand-in for the OpenGL ES renderer: draws through GDI, a line as separate segments
    /// between pairs of points.</summary>
    public class WMAIODriverOpenGL : WMAIODriverGDI
    {
        public WMAIODriverOpenGL(Form form, WMAIOScreenSetting screen) : base(form, screen) { }

        public override void DrawLine(WMAIOPoint[] points, WMAIOPrimitives type)
        {
            for (int i = 0; i + 1 < points.Length; i += 2)
            {
                drawSegment(points[i], points[i + 1]);
            }
        }
    }
}
