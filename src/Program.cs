using System;
using System.Windows.Forms;

namespace DelayedSMSSender_CF2
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Run blocks until the main form closes or Application.Exit is called, and pending
            // timers stop with it.
            Application.Run(new MainForm());
        }
    }
}
