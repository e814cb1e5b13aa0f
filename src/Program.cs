/*
 * Runs an UpdaterForm on the Windows Forms message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace MessagesUpdater
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new UpdaterForm());
        }
    }
}
