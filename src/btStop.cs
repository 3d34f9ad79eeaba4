/*
 * Stop button that calls Player.stop on click. Its normal and pressed 100x100 images are
 * registered under the short names stbNormal and stbDown rather than their file names.
 */
using WMAIO.Graphic.Objects;
using WMAIO.Graphic;
using WMAIO.WSystem;

namespace WMAIO_MP3Player
{
    class btStop : WMAIOaButton
    {
        Player _form;

        public btStop(int x, int y, int width, int height, Player form)
            : base(x, y, width, height)
        {
            _form = form;
            this.CanBeActive = false;
            this.Visible = true;
            this.Width = width;
            this.Height = height;
            
            WMAIOTextureInfo bn = new WMAIOTextureInfo();
            bn.height = 100;
            bn.width = 100;
            bn.textureName = "stbNormal";
            bn.path = WMAIOSystem.ApplicationDir + "\\imgs\\btStop_100x100_n.png";

            WMAIOTextureInfo bd = new WMAIOTextureInfo();
            bd.height = 100;
            bd.width = 100;
            bd.textureName = "stbDown";
            bd.path = WMAIOSystem.ApplicationDir + "\\imgs\\btStop_100x100_d.png";

            base.loadTextures(bn, bd);

            
        }

        public override void onClick()
        {
            _form.stop();
       
        }
    }
}
