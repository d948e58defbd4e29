/*
 * Starts the client: turns on visual styles and GDI text rendering for new controls, then runs the
 * message loop until the loading window closes.
 */
using System;
using System.Windows.Forms;
using Interface.Views;

namespace Interface
{
    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new LoadWindow() );
        }
    }
}
