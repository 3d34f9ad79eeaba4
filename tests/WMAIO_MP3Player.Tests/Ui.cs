using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WMAIO_MP3Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program's forms on one UI thread, as Application.Run does, and acts on them as
/// a user would: dialog buttons, menu items, touches on the drawn screen.</summary>
static class Ui
{
    static readonly Control _ui;
    public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    static Ui()
    {
        ManualResetEvent ready = new ManualResetEvent(false);
        Control c = null;
        Thread t = new Thread(() => { c = new Control(); c.CreateControl(); ready.Set(); Application.Run(); }) { IsBackground = true };
        t.Start();
        ready.WaitOne();
        _ui = c;
    }

    public static T Get<T>(Func<T> f) { return (T)_ui.Invoke(f); }
    public static void Do(Action a) { _ui.Invoke(a); }
    public static void Later(Action a) { _ui.BeginInvoke(a); }

    public static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    public static Form WaitForm(Func<Form, bool> match)
    {
        for (int i = 0; i < 200; i++)
        {
            Form f = Get(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x)));
            if (f != null) return f;
            Thread.Sleep(50);
        }
        throw new TimeoutException("no such form opened");
    }

    /// <summary>Starts the Player as Program does and answers the driver dialog with the given choice.</summary>
    public static Player Start(int driver = 0)
    {
        Player p = null;
        Later(() => { p = new Player(); p.Show(); });
        Form ds = WaitForm(f => f is Driver_select);
        Do(() => ((Button)ds.Controls["button" + (driver + 1)]).PerformClick());
        while (Get(() => p == null || !p.Visible)) Thread.Sleep(50);
        Thread.Sleep(300);
        return p;
    }

    public static MenuItem Menu(Form f, string text)
    {
        return Get(() => f.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => new[] { m }.Concat(m.MenuItems.Cast<MenuItem>())).First(m => m.Text == text));
    }

    public static void Click(MenuItem m) { Do(() => m.PerformClick()); }

    static void mouse(Form f, string on, int x, int y)
    {
        MethodInfo m = typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance);
        Do(() => m.Invoke(f, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) }));
    }
    public static void Down(Form f, int x, int y) { mouse(f, "OnMouseDown", x, y); }
    public static void MoveTo(Form f, int x, int y) { mouse(f, "OnMouseMove", x, y); }
    public static void Up(Form f, int x, int y) { mouse(f, "OnMouseUp", x, y); }
    public static void Touch(Form f, int x, int y) { Down(f, x, y); Up(f, x, y); }

    public static void Until(Func<bool> done, int ms = 5000)
    {
        for (int i = 0; i < ms / 50 && !Get(done); i++) Thread.Sleep(50);
        Assert.True(Get(done));
    }

    static Control[] all(Control c)
    {
        return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x))).ToArray();
    }

    static void press(Form f, string text)
    {
        all(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
    }

    /// <summary>Menu > Add file, then types the path into the file dialog and opens it, or cancels
    /// it when path is null.</summary>
    public static void AddFile(Player p, string path)
    {
        Later(() => Menu(p, "Add file").PerformClick());
        Form d = WaitForm(f => f.Text == "Open");
        Do(() =>
        {
            if (path == null) { press(d, "Cancel"); return; }
            all(d).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            press(d, "Open");
        });
        Until(() => !d.Visible);
        Thread.Sleep(200);
    }

    /// <summary>Menu > Add dir, then walks the folder tree down to the folder and confirms it.</summary>
    public static void AddDir(Player p, string dir)
    {
        Later(() => Menu(p, "Add dir").PerformClick());
        Form d = WaitForm(f => all(f).OfType<TreeView>().Any());
        Do(() =>
        {
            TreeView t = all(d).OfType<TreeView>().First();
            TreeNode n = child(child(t.Nodes[0], s => s == "My Computer"), s => s.StartsWith("HDD"));
            foreach (string part in dir.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) n = child(n, s => s == part);
            t.SelectedNode = n;
            press(d, "OK");
        });
        Until(() => !d.Visible);
        Thread.Sleep(200);
    }

    static TreeNode child(TreeNode n, Func<string, bool> text)
    {
        n.Expand();
        return n.Nodes.Cast<TreeNode>().First(c => text(c.Text));
    }

    /// <summary>The left edge of the seek bar's knob on the screen.</summary>
    public static int Knob(Form f)
    {
        Bitmap b = Shot(f);
        return Enumerable.Range(0, 240).First(x => b.GetPixel(x, 100).ToArgb() == Color.FromArgb(0xe0, 0xe0, 0xe0).ToArgb());
    }

    /// <summary>Drags the knob from its place by dx in steps of 14 px.</summary>
    public static void Drag(Form f, int dx)
    {
        int x = Knob(f) + 5;
        Down(f, x, 112);
        for (int i = 14; i <= dx; i += 14) MoveTo(f, x + i, 112);
        Thread.Sleep(100);
        Up(f, x + dx, 112);
        Thread.Sleep(200);
    }

    // Centres of the drawn buttons on the 240x320 screen, as Player lays them out.
    public const int Row = 279;
    public const int PrevX = 30, PlayX = 74, PauseX = 118, StopX = 162, NextX = 206, ShuffleY = 235;

    /// <summary>What the form shows now: a paint of it into a 240x320 picture.</summary>
    public static Bitmap Shot(Form f)
    {
        Thread.Sleep(100);
        Bitmap b = new Bitmap(240, 320);
        MethodInfo paint = typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance);
        Do(() => { using (Graphics g = Graphics.FromImage(b)) paint.Invoke(f, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 240, 320)) }); });
        return b;
    }

    public static int Count(Bitmap b, Rectangle r, Func<Color, bool> match)
    {
        int n = 0;
        for (int x = r.Left; x < r.Right; x++)
            for (int y = r.Top; y < r.Bottom; y++)
                if (match(b.GetPixel(x, y))) n++;
        return n;
    }
}
