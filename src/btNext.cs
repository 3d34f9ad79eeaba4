/*
 * Skip-forward button that loads a normal and a pressed 100x100 image from the imgs folder and
 * calls Player.next on click. CanBeActive is false and only two textures are supplied. The
 * textures are registered under their file names.
 */
using WMAIO.Graphic.Objects;
using WMAIO.Graphic;
using WMAIO.WSystem;

namespace WMAIO_MP3Player
{
    class btNext : WMAIOaButton
    {
        Player _form;
        public btNext(int x, int y, int width, int height, Player form)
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
            bn.textureName = "btNext_100x100_n.png";
            bn.path = WMAIOSystem.ApplicationDir + "\\imgs\\btNext_100x100_n.png";

            WMAIOTextureInfo bd = new WMAIOTextureInfo();
            bd.height = 100;
            bd.width = 100;
            bd.textureName = "btNext_100x100_d.png";
            bd.path = WMAIOSystem.ApplicationDir + "\\imgs\\btNext_100x100_d.png";

            base.loadTextures(bn, bd);
        }

        public override void onClick()
        {

            _form.next();
        }
    }
}
