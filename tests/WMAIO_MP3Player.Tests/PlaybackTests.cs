/*
 * Each test drives a freshly started Player through its drawn buttons and its menu, then checks
 * three things: the audio stream's position, the strings held by the time counter and the colours
 * of screen pixels. Dispose closes the window afterwards, so no state carries from one test to the
 * next. The Stream and List properties are looked up again on every access, so a stream replaced
 * by a track change or by Stop is the one that gets read. PlayLook and PauseLook are the buttons'
 * normal colours, and ActiveLook is asserted when a button is on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using WMAIO.Audio;
using WMAIO_MP3Player;
using Xunit;

public class PlaybackTests : IDisposable
{
    static readonly Color ActiveLook = Color.FromArgb(0xe0, 0xc0, 0x00);
    static readonly Color PlayLook = Color.FromArgb(0x2a, 0x7a, 0x2a), PauseLook = Color.FromArgb(0x7a, 0x6a, 0x2a);
    readonly Player p;
    readonly timeCounter tc;

    public PlaybackTests()
    {
        p = Ui.Start();
        tc = Ui.Field<timeCounter>(p, "_tc");
    }

    public void Dispose()
    {
        // The Exit test closes the player itself, so the window is closed here only if it is not
        // yet disposed; calling Close on a disposed form throws.
        if (!Ui.Get(() => p.IsDisposed)) Ui.Do(p.Close);
    }

    WMAIOAudioStream Stream { get { return Ui.Field<WMAIOAudioStream>(p, "_mp3"); } }
    playList List { get { return Ui.Field<playList>(p, "_playList"); } }
    Color Look(int x, int y) { return Ui.Shot(p).GetPixel(x, y); }
    string Time() { return Ui.Field<string>(tc, "_time"); }

    [Fact]
    public void Add_file_shows_the_tags_and_cancel_adds_nothing()
    {
        // The null path is the cancel case from the test's name: the list stays empty, and the
        // counter shows 0/0, the count for zero tracks.
        Ui.AddFile(p, null);
        Assert.Empty(List.Tracks);
        Assert.Equal("0/0", tc.SongNumber);

        Ui.AddFile(p, Path.Combine(Ui.Data, "one.mp3"));
        // one.mp3 carries artist Alpha and title First, and 1/1 means the first track of one.
        Assert.Equal(new[] { "Alpha", "First", "1/1" }, new[] { tc.Artist, tc.SongName, tc.SongNumber });
    }

    [Fact]
    public void Add_dir_adds_every_mp3_and_a_folder_without_any_adds_nothing()
    {
        // The imgs folder beside the test binaries holds no mp3 file, so nothing is added.
        Ui.AddDir(p, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "imgs"));
        Assert.Empty(List.Tracks);

        Ui.AddDir(p, Ui.Data);
        // The titles are sorted before comparing, so the order in which the folder lists its files
        // does not matter; the counter still shows the list's first track as 1/3.
        Assert.Equal(new[] { "First", "Second", "Third" }, List.Tracks.Select(t => t.tag.Title).OrderBy(t => t));
        track first = List.Tracks.First();
        Assert.Equal(new[] { first.tag.Artist, first.tag.Title, "1/3" }, new[] { tc.Artist, tc.SongName, tc.SongNumber });
    }

    [Fact]
    public void Play_counts_up_to_the_length_read_from_the_file()
    {
        // With an empty list, Play keeps its normal look and no stream is created.
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Assert.Equal(PlayLook, Look(Ui.PlayX, Ui.Row));
        Assert.Null(Stream);

        Ui.AddFile(p, Path.Combine(Ui.Data, "one.mp3"));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Assert.Equal(ActiveLook, Look(Ui.PlayX, Ui.Row));
        // The total time 00:20 is the length read from one.mp3, shown as minutes and seconds.
        Assert.Equal("00:20", Ui.Field<string>(tc, "_totalTime"));
        // Each step gets 1.5 s, so the counter must tick about once a second.
        Ui.Until(() => Time() == "00:01", 1500);
        Ui.Until(() => Time() == "00:02", 1500);
    }

    [Fact]
    public void Pause_holds_the_counter_and_the_knob_and_pause_or_play_resumes()
    {
        Ui.AddFile(p, Path.Combine(Ui.Data, "one.mp3"));
        // With one track, Next stays on that track and nothing plays, so Pause pressed now leaves
        // its normal look unchanged.
        Ui.Touch(p, Ui.NextX, Ui.Row);
        Ui.Touch(p, Ui.PauseX, Ui.Row);
        Assert.Equal(PauseLook, Look(Ui.PauseX, Ui.Row));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Ui.Until(() => Time() == "00:02", 3000);
        Ui.Touch(p, Ui.PauseX, Ui.Row);
        // The knob, the stream position and the counter are recorded at the moment of the pause;
        // all three must still match 1.5 s later.
        int knob = Ui.Knob(p), at = Stream.getPossition();
        Thread.Sleep(1500);
        Assert.Equal("00:02", Time());
        Assert.Equal(knob, Ui.Knob(p));
        Assert.Equal(at, Stream.getPossition());
        Assert.Equal(ActiveLook, Look(Ui.PauseX, Ui.Row));
        Assert.Equal(PlayLook, Look(Ui.PlayX, Ui.Row));

        Ui.Touch(p, Ui.PauseX, Ui.Row);
        Ui.Until(() => Time() == "00:03", 1500);
        Ui.Touch(p, Ui.PauseX, Ui.Row);
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Ui.Until(() => Time() == "00:04", 1500);
        Assert.Equal(PauseLook, Look(Ui.PauseX, Ui.Row));
    }

    [Fact]
    public void Stop_shows_zero_and_play_starts_from_the_beginning()
    {
        Ui.AddFile(p, Path.Combine(Ui.Data, "one.mp3"));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Ui.Until(() => Time() == "00:02", 3000);
        Ui.Touch(p, Ui.StopX, Ui.Row);
        // The counter is polled, so reading 00:00 may take up to 1.5 s after Stop.
        Ui.Until(() => Time() == "00:00", 1500);
        Assert.Equal(PlayLook, Look(Ui.PlayX, Ui.Row));
        Assert.Equal(PauseLook, Look(Ui.PauseX, Ui.Row));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        // The range of 0–500 ms allows for the time that passes between the touch and the read,
        // and shows that playback restarted from the beginning.
        Assert.InRange(Stream.getPossition(), 0, 500);
    }

    [Fact]
    public void Next_and_prev_wrap_and_keep_playing_only_when_playing()
    {
        Ui.AddDir(p, Ui.Data);
        track[] t = List.Tracks.ToArray();
        // Prev from the first track wraps to the last one, t[2].
        Ui.Touch(p, Ui.PrevX, Ui.Row);
        Assert.Equal(new[] { t[2].tag.Artist, t[2].tag.Title }, new[] { tc.Artist, tc.SongName });
        Thread.Sleep(300);
        // After 300 ms the position is still 0, so Prev while stopped starts no playback.
        Assert.Equal(0, Stream.getPossition());

        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Assert.Equal("3/3", tc.SongNumber);
        // Next from 3/3 wraps to 1/3.
        Ui.Touch(p, Ui.NextX, Ui.Row);
        Assert.Equal(new[] { t[0].tag.Artist, t[0].tag.Title, "1/3" }, new[] { tc.Artist, tc.SongName, tc.SongNumber });
        // While playing, the new track's stream moves on after Next.
        Ui.Until(() => Stream.getPossition() > 200);
        Ui.Touch(p, Ui.NextX, Ui.Row);
        Assert.Equal(new[] { t[1].tag.Artist, "2/3" }, new[] { tc.Artist, tc.SongNumber });
    }

    [Fact]
    public void Shuffle_toggles_and_picks_other_tracks_at_random_while_on()
    {
        Ui.AddDir(p, Ui.Data);
        Func<int> index = () => List.getCurrectTrackNumber;
        // The touch at Next's x and ShuffleY hits the Shuffle button, which sits above Next.
        Ui.Touch(p, Ui.NextX, Ui.ShuffleY);
        Assert.Equal(ActiveLook, Look(Ui.NextX, Ui.ShuffleY));
        int inOrder = 0;
        for (int i = 0; i < 20; i++)
        {
            int before = index();
            Ui.Touch(p, Ui.NextX, Ui.Row);
            Assert.NotEqual(before, index());
            // With three tracks, a shuffle pick is one of the two others. If picks were in order,
            // all 20 would be; so the range 1–19 fails only when every pick, or none, is the
            // in-order one, a chance of about 2 × (1/2)^20.
            if (index() == (before + 1) % 3) inOrder++;
        }
        Assert.InRange(inOrder, 1, 19);

        Ui.Touch(p, Ui.NextX, Ui.ShuffleY);
        // Switched off, Shuffle is back to the colour asserted as its normal look in ScreenTests.
        Assert.Equal(Color.FromArgb(0x6a, 0x2a, 0x7a), Look(Ui.NextX, Ui.ShuffleY));
        int from = index();
        Ui.Touch(p, Ui.NextX, Ui.Row);
        Ui.Touch(p, Ui.PrevX, Ui.Row);
        Ui.Touch(p, Ui.PrevX, Ui.Row);
        // Next, Prev, Prev moves from +1 to 0 to −1, and −1 ≡ +2 (mod 3); for example, from = 0
        // gives 1, 0, 2.
        Assert.Equal((from + 2) % 3, index());
    }

    [Fact]
    public void Dragging_the_knob_seeks_while_playing_and_goes_back_while_stopped()
    {
        Ui.AddFile(p, Path.Combine(Ui.Data, "one.mp3"));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Ui.Drag(p, 98);
        // The knob's x maps back to seconds of the 20 s track: (x − 10) / 196 × 20. For example, x
        // = 108 gives 98 / 196 × 20 = 10.
        int second = (int)((Ui.Knob(p) - 10) / 196.0 * 20);
        Assert.InRange(Stream.getPossition() / 1000, second - 1, second + 1);
        Assert.InRange(tc.getSecPos, second - 1, second + 1);
        // At least 9 s shows the drag moved the knob about halfway along the bar, not just a
        // little.
        Assert.True(second >= 9);

        Ui.Touch(p, Ui.StopX, Ui.Row);
        // After Stop the knob returns to x = 10, the value that maps to 0 s above.
        Ui.Until(() => Ui.Knob(p) == 10, 2000);
        Ui.Drag(p, 98);
        // A drag while stopped moves neither the knob nor the position.
        Assert.Equal(10, Ui.Knob(p));
        Assert.Equal(0, Stream.getPossition());
    }

    [Fact]
    public void The_next_track_starts_at_the_end_of_one()
    {
        Ui.AddFile(p, Path.Combine(Ui.Data, "two.mp3"));
        Ui.AddFile(p, Path.Combine(Ui.Data, "three.mp3"));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Assert.Equal("1/2", tc.SongNumber);
        // The 5 s wait limits how long the first track may run before the counter shows the
        // second.
        Ui.Until(() => tc.SongNumber == "2/2", 5000);
        Assert.Equal("Gamma", tc.Artist);
        Ui.Until(() => Stream.getPossition() > 200);
    }

    [Fact]
    public void Exit_while_playing_stops_the_stream_and_the_counter()
    {
        Ui.AddFile(p, Path.Combine(Ui.Data, "one.mp3"));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Ui.Until(() => Stream.getPossition() > 200);
        // The stream is kept before Exit, so that this same object is checked once the player is
        // gone.
        WMAIOAudioStream s = Stream;
        Ui.Click(Ui.Menu(p, "Exit"));
        // Exit stops the stream, and its position reads 0 straight away.
        Assert.Equal(0, s.getPossition());
        Thread.Sleep(300);
        // The counter's timer thread has ended within 300 ms.
        Assert.False(Ui.Field<Thread>(tc, "_timer").IsAlive);
    }
}
