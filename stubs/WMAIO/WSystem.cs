// Stand-in for the WMAIO framework's system helpers (the real framework can't be had): the
// program's folder, the CPU load read from /proc/stat, and the file and folder dialogs.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace WMAIO.WSystem
{
    public static class WMAIOSystem
    {
        static volatile bool _monitor;

        /// <summary>The folder of the running program.</summary>
        public static string ApplicationDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        /// <summary>The CPU load of the last half second, 0 to 100.</summary>
        public static float cpuUssage { get; private set; }

        public static void cpuUsageStartMonitor()
        {
            _monitor = true;
            new Thread(measure) { IsBackground = true }.Start();
        }

        public static void cpuUsageStopMonitor()
        {
            _monitor = false;
        }

        static void measure()
        {
            long[] before = readCpu();
            while (_monitor)
            {
                Thread.Sleep(500);
                long[] now = readCpu();
                long total = now[0] - before[0];
                long idle = now[1] - before[1];
                if (total > 0) cpuUssage = Math.Max(0, Math.Min(100, 100f * (total - idle) / total));
                before = now;
            }
        }

        /// <summary>All and idle (with I/O wait) jiffies of all processors, from /proc/stat.</summary>
        static long[] readCpu()
        {
            long[] v = File.ReadLines("/proc/stat").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Skip(1).Take(8).Select(long.Parse).ToArray();
            return new[] { v.Sum(), v[3] + v[4] };
        }
    }
}

namespace WMAIO
{
    public class WMAIOFileOpenDialog
    {
        string _filter = "";

        /// <summary>True: one file; false: a folder.</summary>
        public bool FileMode { get; set; }
        public bool Selected { get; private set; }
        public string Target { get; private set; }

        public void addFilter(string ext)
        {
            _filter = ext + " files|*." + ext;
        }

        public void ShowDialog()
        {
            if (FileMode)
            {
                using (OpenFileDialog d = new OpenFileDialog { Filter = _filter })
                {
                    Selected = d.ShowDialog() == DialogResult.OK;
                    Target = d.FileName;
                }
            }
            else
            {
                using (FolderBrowserDialog d = new FolderBrowserDialog())
                {
                    Selected = d.ShowDialog() == DialogResult.OK;
                    Target = d.SelectedPath;
                }
            }
        }
    }
}
