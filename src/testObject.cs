/*
 * Test sprite placed at 0,0: the constructor loads a 200x100 texture named testing from the imgs
 * folder beside the executing assembly, and draw passes that name and this object to the driver's
 * DrawSprite; it never moves and is never selected.
 */
using WMAIO.Graphic;

namespace WMAIO_MP3Player
{
    class testObject:WMAIOGraphicObject
    {
        public testObject()
        {
            this.Y = 0;
            this.X = 0;            
            this.Visible = true;
            string path=System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            WMAIOBridge.core.Driver.loadTexture("testing", path + "\\imgs\\test_200x100.png", 200, 100);
            
        }
        public override void draw()
        {
            WMAIOBridge.core.Driver.DrawSprite("testing", this);
        }
        public override void move()
        {
        }
        public override void moveDrag() { 
            
        }
        public override bool makeSelected(int x, int y){
            return false;
        }
        public override void Dispose()
        { 
            
        
        }
    }
}
