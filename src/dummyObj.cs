/*
 * Graphics object that draws nothing, never moves or drags, always refuses selection and releases
 * nothing on Dispose.
 */
using WMAIO.Graphic;

namespace WMAIO_MP3Player
{
    class dummyObj:WMAIOGraphicObject
    {
        public override void draw()
        {
        }
        public override void move() { 
            
        }
        public override void moveDrag() {
            
        }
        public override bool makeSelected(int x, int y)
        {
            return false;
        }
        public override void Dispose() { 
        
        
        }
    }
}
