/*
 * Pause button that calls Player.pause on click. Unlike the next and stop buttons, it sets
 * CanBeActive to true.
 */
using WMAIO.Graphic.Objects;
using WMAIO.Graphic;
using WMAIO.WSystem;

namespace WMAIO_MP3Player
{
    public class btPause : WMAIOaButton
    {
        Player _form;
        public btPause(int x, int y, int width, int height, Player form)
            : base(x, y, width, height)
        {
            _form = form;
            this.CanBeActive = true;
            this.Visible = true;
            this.Width = width;
            this.Height = height; 
            
            WMAIOTextureInfo bn = new WMAIOTextureInfo();
            bn.height = 100;
            bn.width = 100;
            bn.textureName = "btPause_100x100_n.png";
            bn.path = WMAIOSystem.ApplicationDir + "\\imgs\\btPause_100x100_n.png";

            WMAIOTextureInfo bd = new WMAIOTextureInfo();
            bd.height = 100;
            bd.width = 100;
            bd.textureName = "btPause_100x100_d.png";
            bd.path = WMAIOSystem.ApplicationDir + "\\imgs\\btPause_100x100_d.png";

            // A third texture with file suffix _a goes to loadTextures alongside the normal (_n)
            // and pressed (_d) images. This is the only button here that passes three.
            WMAIOTextureInfo ba = new WMAIOTextureInfo();
            ba.height = 100;
            ba.width = 100;
            ba.textureName = "btPause_100x100_a.png";
            ba.path = WMAIOSystem.ApplicationDir + "\\imgs\\btPause_100x100_a.png";

            base.loadTextures(bn, bd,ba);
        }

        public override void onClick()
        {
            _form.pause();
           
        }
    }
}
