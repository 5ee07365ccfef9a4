/*
 * Turns on visual styles, then runs the wg_client form's message loop on the single-threaded
 * apartment thread that Windows Forms needs.
 */
using System;
using System.Windows.Forms;

namespace WorldGate
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new wg_client());
        }
    }
}
