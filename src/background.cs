/*
 * Full-screen backdrop that loads pozadiemp3.png from the imgs folder once as a 240x320 texture,
 * draws it at the screen's size every frame, and never reacts to input or selection.
 */
using WMAIO.Graphic;
using WMAIO.WSystem;

namespace WMAIO_MP3Player
{
    public class background : WMAIOGraphicObject
    {
        string _texName = "pozadie";
        public background()
        {
            base.X = 0;
            base.Y = 0;
            base.Visible = true;
            base.Width = WMAIOBridge.Screen.width;
            base.Height = WMAIOBridge.Screen.height;
            string texPath = WMAIOSystem.ApplicationDir + "\\imgs\\pozadiemp3.png" ;
            WMAIOBridge.core.Driver.loadTexture(_texName, texPath, 240, 320);
        }

        public override void draw()
        {
           WMAIOBridge.core.Driver.DrawSprite(_texName,this);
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
            
        }
    }
}
