// Stand-in for the FMOD sound library and the sound device, which this machine has not: the
// stream's length and tags are read from the file with TagLibSharp, and its position is a clock.
using System;
using System.Diagnostics;

namespace WMAIO.Audio
{
    public class MP3ID3Tag
    {
        public string Artist;
        public string Title;
    }

    public class WMAIOAudioStream
    {
        readonly int _length;
        readonly Stopwatch _clock = new Stopwatch();
        int _start;

        public bool isPaused { get; private set; }

        public WMAIOAudioStream(string path)
        {
            using (TagLib.File f = TagLib.File.Create(path))
            {
                _length = (int)f.Properties.Duration.TotalMilliseconds;
            }
        }

        public static MP3ID3Tag getID3Tag(string path)
        {
            using (TagLib.File f = TagLib.File.Create(path))
            {
                return new MP3ID3Tag { Artist = f.Tag.FirstPerformer ?? "", Title = f.Tag.Title ?? "" };
            }
        }

        /// <summary>No sound device is opened, so there is nothing to turn off.</summary>
        public static void turnOffFmod() { }

        /// <summary>The length in milliseconds.</summary>
        public int getLength()
        {
            return _length;
        }

        public void play()
        {
            isPaused = false;
            _clock.Start();
        }

        /// <summary>Pauses a playing stream, resumes a paused one.</summary>
        public void pause()
        {
            isPaused = !isPaused;
            if (isPaused) _clock.Stop();
            else _clock.Start();
        }

        public void stop()
        {
            isPaused = false;
            _clock.Reset();
            _start = 0;
        }

        /// <summary>The position in milliseconds.</summary>
        public int getPossition()
        {
            return (int)Math.Min(_length, _start + _clock.ElapsedMilliseconds);
        }

        public void setPossition(int ms)
        {
            _start = Math.Min(_length, ms);
            if (_clock.IsRunning) _clock.Restart();
            else _clock.Reset();
        }

        public void Dispose()
        {
            stop();
        }
    }
}
