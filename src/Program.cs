using System;
using System.Windows.Forms;

namespace WMAIO_MP3Player
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Runs the Player form as the main message loop.
            Application.Run(new Player());
        }
    }
}
