/*
 * The player's screen is checked by pixel colours and by counts of matching pixels in fixed areas
 * of the 240x320 window. The tests cover the driver choice at startup, the start-up layout, the
 * CPU graph, the menu toggles for FPS and CPU, About, Exit, and the pressed look of a held button.
 * Each test starts and closes its own player. Back matches the background colour, and FpsArea and
 * CpuArea are the regions where the frame rate and the CPU graph are drawn.
 */
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WMAIO_MP3Player;
using Xunit;

public class ScreenTests
{
    static readonly Rectangle FpsArea = new Rectangle(0, 0, 100, 18);
    static readonly Rectangle CpuArea = new Rectangle(0, 20, 240, 55);
    /// <summary>
    /// The core loads its "fps" font in yellow, so the frame-rate text is found by this test.
    /// </summary>
    static bool Yellow(Color c) { return c.R > 200 && c.G > 200 && c.B < 100; }
    static bool Back(Color c) { return c.ToArgb() == Color.FromArgb(0x10, 0x20, 0x40).ToArgb(); }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void Start_shows_the_drivers_then_draws_the_whole_screen(int driver)
    {
        Player p = null;
        Ui.Later(() => { p = new Player(); p.Show(); });
        Form ds = Ui.WaitForm(f => f is Driver_select);
        // The driver buttons are read from top to bottom; button1 to button3 match drivers 0 to 2.
        Assert.Equal(new[] { "GDI", "IImagingFactory", "OpenGL" }, Ui.Get(() => ds.Controls.Cast<Control>().OrderBy(c => c.Top).Select(c => c.Text).ToArray()));
        Ui.Do(() => ((Button)ds.Controls["button" + (driver + 1)]).PerformClick());
        while (Ui.Get(() => p == null || !p.Visible)) Thread.Sleep(50);
        // The core updates its frame count only once per second, so this wait lets a real FPS
        // value and full frames get drawn.
        Thread.Sleep(1500);

        Assert.Equal(new Size(240, 320), Ui.Get(() => p.ClientSize));
        timeCounter tc = Ui.Field<timeCounter>(p, "_tc");
        // Before any file is added, both times read 00:00, artist and title read none, and the
        // count reads 0/0.
        Assert.Equal(new[] { "00:00", "none", "none", "0/0", "00:00" },
            new[] { Ui.Field<string>(tc, "_time"), tc.Artist, tc.SongName, tc.SongNumber, Ui.Field<string>(tc, "_totalTime") });
        Bitmap b = Ui.Shot(p);
        Assert.True(Back(b.GetPixel(120, 150)));
        // The five buttons in a row, Shuffle above Next, the seek knob at the start of its bar.
        Assert.Equal(Color.FromArgb(0x2a, 0x4a, 0x7a), b.GetPixel(Ui.PrevX, Ui.Row));
        Assert.Equal(Color.FromArgb(0x2a, 0x7a, 0x2a), b.GetPixel(Ui.PlayX, Ui.Row));
        Assert.Equal(Color.FromArgb(0x7a, 0x6a, 0x2a), b.GetPixel(Ui.PauseX, Ui.Row));
        Assert.Equal(Color.FromArgb(0x7a, 0x2a, 0x2a), b.GetPixel(Ui.StopX, Ui.Row));
        Assert.Equal(Color.FromArgb(0x2a, 0x4a, 0x7a), b.GetPixel(Ui.NextX, Ui.Row));
        Assert.Equal(Color.FromArgb(0x6a, 0x2a, 0x7a), b.GetPixel(Ui.NextX, Ui.ShuffleY));
        Assert.Equal(Color.FromArgb(0xe0, 0xe0, 0xe0), b.GetPixel(20, 110));
        Assert.Equal(Color.FromArgb(0x90, 0x90, 0x90), b.GetPixel(120, 110));
        // Counter text, CPU graph and text, and the frame rate are drawn.
        Assert.True(Ui.Count(b, new Rectangle(10, 160, 150, 60), c => c.R > 200 && c.B > 200) > 100);
        Assert.True(Ui.Count(b, CpuArea, c => !Back(c)) > 50);
        Assert.True(Ui.Count(b, FpsArea, Yellow) > 20);
        Ui.Do(p.Close);
    }

    [Fact]
    public void Cpu_graph_follows_the_load()
    {
        Player p = Ui.Start();
        // newest is the graph's rightmost 40 pixels, where the latest load is drawn.
        Rectangle newest = new Rectangle(200, 35, 40, 40);
        bool red = false;
        // Two threads spin for 2.5 s and the screen is sampled at 2 s, while the load is still
        // high.
        ThreadStart burn = () => { var w = System.Diagnostics.Stopwatch.StartNew(); while (w.ElapsedMilliseconds < 2500) { } };
        Thread a = new Thread(burn), c = new Thread(burn);
        a.Start(); c.Start();
        Thread.Sleep(2000);
        red = Ui.Count(Ui.Shot(p), newest, x => x.R > 150 && x.G < 100) > 0;
        a.Join(); c.Join();
        // The assert waits until both threads have joined, so a failing test does not leave them
        // spinning.
        Assert.True(red);
        Ui.Do(p.Close);
    }

    [Fact]
    public void Menu_hides_and_shows_fps_and_cpu_usage()
    {
        Player p = Ui.Start();
        Ui.Click(Ui.Menu(p, "Hide/Show FPS"));
        Assert.Equal(0, Ui.Count(Ui.Shot(p), FpsArea, Yellow));
        Ui.Click(Ui.Menu(p, "Hide/Show FPS"));
        Assert.True(Ui.Count(Ui.Shot(p), FpsArea, Yellow) > 20);

        Ui.Click(Ui.Menu(p, "Hide/Show CPU usage"));
        // With the CPU display hidden, its area is all background.
        Assert.Equal(0, Ui.Count(Ui.Shot(p), CpuArea, c => !Back(c)));
        Ui.Click(Ui.Menu(p, "Hide/Show CPU usage"));
        Assert.True(Ui.Count(Ui.Shot(p), CpuArea, c => !Back(c)) > 50);
        Ui.Do(p.Close);
    }

    [Fact]
    public void About_shows_a_message_box()
    {
        Player p = Ui.Start();
        Ui.Later(() => Ui.Menu(p, "About").PerformClick());
        Form box = Ui.WaitForm(f => f.GetType().Name.Contains("MessageBox"));
        Assert.Contains("WMAIO MP3 Player", Ui.Get(() => Ui.Field<string>(box, "msgbox_text")));
        Ui.Do(box.Close);
        Ui.Do(p.Close);
    }

    [Fact]
    public void Exit_closes_the_window_and_ends_the_player_threads()
    {
        Player p = Ui.Start();
        Ui.Click(Ui.Menu(p, "Exit"));
        Thread.Sleep(300);
        Assert.True(Ui.Get(() => p.IsDisposed));
        // Exit also ends the CPU mapper's thread.
        Assert.False(Ui.Field<Thread>(Ui.Field<CpuMapper>(p, "_cpum"), "_thread").IsAlive);
    }

    [Fact]
    public void A_drawn_button_shows_its_pressed_look_while_held()
    {
        Player p = Ui.Start();
        Ui.Down(p, Ui.StopX, Ui.Row);
        // While held, Stop shows its darker pressed colour; once released, it is back to its
        // normal red.
        Assert.Equal(Color.FromArgb(0x49, 0x19, 0x19), Ui.Shot(p).GetPixel(Ui.StopX, Ui.Row));
        Ui.Up(p, Ui.StopX, Ui.Row);
        Assert.Equal(Color.FromArgb(0x7a, 0x2a, 0x2a), Ui.Shot(p).GetPixel(Ui.StopX, Ui.Row));
        Ui.Do(p.Close);
    }
}
