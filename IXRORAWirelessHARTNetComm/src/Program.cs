using System;
using System.Windows.Forms;
using IXRORA.WirelessHARTNetComm.UI.Forms;

namespace IXRORA.WirelessHARTNetComm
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
            Application.Run(new MainForm());
        }
    }
}
