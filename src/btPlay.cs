/*
 * Play button drawn by the graphics core: it can stay active, loads normal, down and active
 * 100x100 textures from the imgs folder under the application directory, and a click calls
 * Player.play, which sets its pressed look through setButtonStatus.
 */
using WMAIO.Graphic.Objects;
using WMAIO.Graphic;

namespace WMAIO_MP3Player
{
    class btPlay:WMAIOaButton
    {
        Player _form;
        public btPlay(int x, int y, int width, int height, Player form):base(x,y,width,height)
        {
            _form = form;
            //inicjuj
            this.CanBeActive = true;
            this.Visible = true;
            this.Width = width;
            this.Height = height;
            WMAIOTextureInfo normalT = new WMAIOTextureInfo();
            normalT.height = 100;
            normalT.width = 100;
            normalT.textureName = "plbNormal";
            normalT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir+"\\imgs\\btPlay_100x100_n.png";
            WMAIOTextureInfo downT = new WMAIOTextureInfo();
            downT.height = 100;
            downT.width = 100;
            downT.textureName = "plbDown";
            downT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir + "\\imgs\\btPlay_100x100_d.png";
            WMAIOTextureInfo activeT = new WMAIOTextureInfo();
            activeT.height = 100;
            activeT.width = 100;
            activeT.textureName = "plbActive";
            activeT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir + "\\imgs\\btPlay_100x100_a.png";
            this.loadTextures(normalT, downT, activeT);
        }
        /// <summary>
        /// Only forwards the click; Player.play decides whether to start, resume or reset the
        /// counter.
        /// </summary>
        public override void onClick()
        {
            _form.play();
        }
    }
}
