/*
 * Random-order toggle for the graphics core: it can stay active, loads normal, down and active
 * textures, and on click passes its Active flag to Player.setRandom, which switches the playlist
 * between in-order and random track picks.
 */
using WMAIO.Graphic.Objects;
using WMAIO.Graphic;

namespace WMAIO_MP3Player
{
    public class btRadnom:WMAIOaButton
    {
        Player _form;
        public btRadnom(int x, int y, int width, int height, Player form)
            : base(x, y, width, height)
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
            normalT.textureName = "btRan_100x100_n.png";
            normalT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir+"\\imgs\\btRan_100x100_n.png";
            WMAIOTextureInfo downT = new WMAIOTextureInfo();
            downT.height = 100;
            downT.width = 100;
            downT.textureName = "btRan_100x100_d.png";
            downT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir + "\\imgs\\btRan_100x100_d.png";
            WMAIOTextureInfo activeT = new WMAIOTextureInfo();
            activeT.height = 100;
            activeT.width = 100;
            activeT.textureName = "btRan_100x100_a.png";
            activeT.path = WMAIO.WSystem.WMAIOSystem.ApplicationDir + "\\imgs\\btRan_100x100_a.png";
            this.loadTextures(normalT, downT, activeT);
        }
        public override void onClick()
        {
            // Player never sets this button's status, so random mode follows whatever Active holds
            // when the click arrives.
            _form.setRandom(this.Active);
        }

    }
}
