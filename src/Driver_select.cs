/*
 * Modal driver picker: each button stores a code in the public driver field and closes the form, 0
 * for GDI, 1 for IImagingFactory and 2 for OpenGL, for the caller to read afterwards.
 */
using System;
using System.Windows.Forms;

namespace WMAIO_MP3Player
{
    public partial class Driver_select : Form
    {
        public int driver = 0; 
        public Driver_select()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            driver = 0;
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            driver = 1;
            Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            driver = 2;
            Close();
        }        
    }
}
