// Stand-in for the WMAIO framework's drawn button (the real framework can't be had).
using WMAIO.Graphic;
using WMAIO.UI;

namespace WMAIO.UI
{
    public enum Button_status { NORMAL, PRESSED }
}

namespace WMAIO.Graphic.Objects
{
    public class WMAIOaButton : WMAIOGraphicObject
    {
        string _normal;
        string _down;
        string _active;

        public bool CanBeActive { get; set; }
        public Button_status Status { get; set; }
        public bool Active { get; set; }

        public WMAIOaButton(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public void loadTextures(WMAIOTextureInfo normal, WMAIOTextureInfo down, WMAIOTextureInfo active = null)
        {
            _normal = load(normal);
            _down = load(down);
            if (active != null) _active = load(active);
        }

        static string load(WMAIOTextureInfo t)
        {
            WMAIOBridge.core.Driver.loadTexture(t.textureName, t.path, t.width, t.height);
            return t.textureName;
        }

        public virtual void onClick() { }

        public override void draw()
        {
            string tex = _normal;
            if (Active && _active != null) tex = _active;
            else if (Status == Button_status.PRESSED) tex = _down;
            WMAIOBridge.core.Driver.DrawSprite(tex, this);
        }

        public override void move() { }

        public override void moveDrag() { }

        public override bool makeSelected(int x, int y)
        {
            if (x < X || x >= X + Width || y < Y || y >= Y + Height) return false;
            Status = Button_status.PRESSED;
            return true;
        }

        internal override void release()
        {
            Status = Button_status.NORMAL;
            if (CanBeActive) Active = !Active;
            onClick();
        }

        public override void Dispose() { }
    }
}
