/*
 * Pairs an MP3 file path with its ID3 tag, read once by the path constructor; the empty
 * constructor leaves both null.
 */
using WMAIO.Audio;

namespace WMAIO_MP3Player
{
    public class track
    {
        
        public string path;
        public MP3ID3Tag tag;
        
        public track() { 
            
        }
        public track(string filePath) {
            this.path = filePath;
            this.tag=WMAIOAudioStream.getID3Tag(filePath);
        }
    }
}
