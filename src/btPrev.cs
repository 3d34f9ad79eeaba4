/*
 * Previous-track button for the graphics core: it cannot stay active, loads only normal and down
 * textures, each registered under its file name, and a click calls Player.prev.
 */
using WMAIO.Graphic.Objects;
using WMAIO.Graphic;

namespace WMAIO_MP3Player
{
    class btPrev:WMAIOaButton
    {
        Player _form;
        public btPrev(int x, int y, int width, int height, Player form)
            : base(x, y, width, height)
        {
            _form = form;
            //inicjuj
            this.CanBeActive = false;
            this.Visible = true;
            this.Width = width;
            this.Height = height;
            WMAIOTextureInfo normalT = new WMAIOTextureInfo();
            normalT.height = 100;
            normalT.width = 100;
            normalT.textureName = "btPrev_100x100_n.png";
            normalT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir+"\\imgs\\btPrev_100x100_n.png";
            WMAIOTextureInfo downT = new WMAIOTextureInfo();
            downT.height = 100;
            downT.width = 100;
            downT.textureName = "btPrev_100x100_d.png";
            downT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir + "\\imgs\\btPrev_100x100_d.png";
            this.loadTextures(normalT, downT);
        }
        public override void onClick()
        {
            // Player.prev moves the playlist back and restarts playback only if a track was
            // playing.
            _form.prev();
        }
    }
}
