/*
 * Lists a playList's tracks and marks the current one with an asterisk. The user can jump to the
 * selected track through the Player or delete any track except the current one. List-box indices
 * are used directly as track indices, so the displayed order must follow _list.Tracks.
 */
using System;
using System.Linq;
using System.Windows.Forms;


namespace WMAIO_MP3Player
{
    public partial class PlaylistForm : Form
    {
        playList _list;
        Player _form;
              

        public PlaylistForm(playList list, Player form)
        {
            InitializeComponent();
            _list = list;
            _form = form;
            reloadList();            
        }
      

        /// <summary>
        /// Rebuilds all entries in the form "*3. Artist Title". The current track is matched by
        /// path, so every entry sharing its path gets the star.
        /// </summary>
        private void reloadList()
        {
            listBox1.Items.Clear();
            int index = 1;
            foreach (track item in _list.Tracks)
            {
                string mark;
                if (item.path == _list.currect.path)
                    mark = "*";
                else
                    mark = "";

                listBox1.Items.Add(mark + index.ToString() + ". " + item.tag.Artist + " " + item.tag.Title);
                index++;
            }
        }
        private void menuItem1_Click(object sender, EventArgs e)
        {
            
        }



        private void menuItem2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            listBox1.Items.RemoveAt(listBox1.SelectedIndex);
            reloadList();
        }

        /// <summary>
        /// The player is stopped before the index changes and played after, so playback restarts on
        /// the chosen track.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            _form.stop();

            _list.setTrackIndex(listBox1.SelectedIndex);

            _form.play();

            Close();
        }

        /// <summary>
        /// Handler wired to "Delete selected". It returns when nothing is selected and refuses the
        /// playing track, compared by path, before deleting and redrawing.
        /// </summary>
        private void menuItem4_Click_1(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
                return;

            track selectedTrack = _list.Tracks.ElementAt(listBox1.SelectedIndex);

            if (_list.currect.path == selectedTrack.path)
            {
                MessageBox.Show("Cannot delete currect song.");
                return;
            }

            _list.delete(selectedTrack);
            reloadList();
        }
    }
}
