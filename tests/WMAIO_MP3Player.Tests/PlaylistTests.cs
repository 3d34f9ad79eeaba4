/*
 * PlaylistTests starts a Player loaded with the data folder's three files and checks the playlist
 * window opened from the menu: its rows, playing a row, deleting rows and closing. The array t
 * keeps the list's order from before each test, so rows and counters can be compared by index.
 * PlayListRuleTests checks playList on its own, with no window: wrapping, shuffle and deletion of
 * the current track.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WMAIO_MP3Player;
using Xunit;

public class PlaylistTests : IDisposable
{
    readonly Player p;
    readonly timeCounter tc;
    readonly playList list;
    readonly track[] t;

    public PlaylistTests()
    {
        p = Ui.Start();
        tc = Ui.Field<timeCounter>(p, "_tc");
        list = Ui.Field<playList>(p, "_playList");
        Ui.AddDir(p, Ui.Data);
        t = list.Tracks.ToArray();
    }

    public void Dispose()
    {
        // A test may already have closed the list window; FirstOrDefault then gives null and only
        // the player is closed.
        Form box = Ui.Get(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is PlaylistForm));
        if (box != null) Ui.Do(box.Close);
        Ui.Do(p.Close);
    }

    /// <summary>Menu > Show playlist, as the user opens it.</summary>
    Form Show()
    {
        Ui.Later(() => Ui.Menu(p, "Show playlist").PerformClick());
        return Ui.WaitForm(f => f is PlaylistForm);
    }

    /// <summary>
    /// The rows are read from the control named listBox1.
    /// </summary>
    static ListBox Rows(Form f) { return (ListBox)f.Controls["listBox1"]; }

    [Fact]
    public void Show_lists_the_tracks_in_order_with_the_current_one_marked()
    {
        Ui.Touch(p, Ui.NextX, Ui.Row);
        Form f = Show();
        // Each row reads "k+1. Artist Title", and the current track gets a leading '*'. After one
        // Next the second row is current, so it reads "*2. ...".
        string row(int k) { return (k + 1) + ". " + t[k].tag.Artist + " " + t[k].tag.Title; }
        Assert.Equal(new[] { row(0), "*" + row(1), row(2) }, Ui.Get(() => Rows(f).Items.Cast<string>().ToArray()));
    }

    [Fact]
    public void Play_selected_plays_the_chosen_track_and_closes()
    {
        Form f = Show();
        Ui.Do(() => Rows(f).SelectedIndex = 2);
        Ui.Click(Ui.Menu(f, "Play selected"));
        // Playing a row closes the window; the track becomes 3/3 and its stream then advances.
        Ui.Until(() => !f.Visible);
        Assert.Equal(new[] { t[2].tag.Artist, t[2].tag.Title, "3/3" }, new[] { tc.Artist, tc.SongName, tc.SongNumber });
        Ui.Until(() => Ui.Field<WMAIO.Audio.WMAIOAudioStream>(p, "_mp3").getPossition() > 200);
    }

    [Fact]
    public void Delete_selected_removes_another_track_refuses_the_current_and_ignores_no_choice()
    {
        Form f = Show();
        // With no row chosen, Delete selected removes nothing.
        Ui.Click(Ui.Menu(f, "Delete selected"));
        Assert.Equal(3, list.Tracks.Count);

        // Row 0 is the current track, since nothing has moved, so deleting it brings a message box
        // and the list keeps all three tracks.
        Ui.Do(() => Rows(f).SelectedIndex = 0);
        Ui.Later(() => Ui.Menu(f, "Delete selected").PerformClick());
        Form box = Ui.WaitForm(x => x.GetType().Name.Contains("MessageBox"));
        Assert.Equal("Cannot delete currect song.", Ui.Get(() => Ui.Field<string>(box, "msgbox_text")));
        Ui.Do(box.Close);
        Assert.Equal(3, list.Tracks.Count);

        Ui.Do(() => Rows(f).SelectedIndex = 1);
        Ui.Click(Ui.Menu(f, "Delete selected"));
        // Deleting row 1 keeps the other tracks in their order and removes one row from the
        // window; the player then counts 1/2.
        Assert.Equal(new[] { t[0], t[2] }, list.Tracks);
        Assert.Equal(2, Ui.Get(() => Rows(f).Items.Count));
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Assert.Equal("1/2", tc.SongNumber);
    }

    [Fact]
    public void Close_leaves_the_player_as_it_was()
    {
        Ui.Touch(p, Ui.PlayX, Ui.Row);
        Form f = Show();
        // Closing the window leaves the first track playing as before; the counter still shows 1/3
        // and the position keeps growing.
        Ui.Click(Ui.Menu(f, "Close"));
        Ui.Until(() => !f.Visible);
        Ui.Until(() => Ui.Field<WMAIO.Audio.WMAIOAudioStream>(p, "_mp3").getPossition() > 200);
        Assert.Equal(new[] { t[0].tag.Artist, "1/3" }, new[] { tc.Artist, tc.SongNumber });
    }
}

public class PlayListRuleTests
{
    /// <summary>
    /// The three files are added in this order, and the first one is current.
    /// </summary>
    static playList Three()
    {
        playList l = new playList();
        l.addFile(new[] { "one.mp3", "two.mp3", "three.mp3" }.Select(n => Path.Combine(Ui.Data, n)).ToArray());
        return l;
    }

    [Fact]
    public void Next_and_prev_wrap_at_both_ends()
    {
        playList l = Three();
        // Prev from index 0 wraps to 2, and Next from 2 wraps back to 0.
        l.setPrev();
        Assert.Equal(2, l.getCurrectTrackNumber);
        l.setNext();
        Assert.Equal(0, l.getCurrectTrackNumber);
    }

    [Fact]
    public void Shuffle_never_repeats_the_current_track_and_one_track_stays()
    {
        playList l = Three();
        l.setRandom(true);
        for (int i = 0; i < 20; i++)
        {
            int before = l.getCurrectTrackNumber;
            l.setNext();
            // While shuffle is on, Next never stays on the current track when there are others to
            // pick.
            Assert.NotEqual(before, l.getCurrectTrackNumber);
        }
        playList one = new playList();
        one.addFile(Path.Combine(Ui.Data, "one.mp3"));
        one.setRandom(true);
        // With a single track, shuffle can only stay on it.
        one.setNext();
        Assert.Equal("Alpha", one.currect.tag.Artist);
    }

    [Fact]
    public void Deleting_the_current_track_moves_on_or_clears_an_emptied_list()
    {
        playList l = Three();
        track first = l.currect;
        // Deleting the current track makes the next one, Second, current; once the last track is
        // gone, currect is null.
        l.delete(first);
        Assert.Equal("Second", l.currect.tag.Title);
        l.delete(l.Tracks.First());
        l.delete(l.Tracks.First());
        Assert.Null(l.currect);

        playList two = Three();
        two.setRandom(true);
        // After the third track is deleted, only First and Second remain; deleting First, the
        // current one, must leave Second current even with shuffle on.
        two.delete(two.Tracks.Last());
        two.delete(two.currect);
        Assert.Equal("Second", two.currect.tag.Title);
    }
}
