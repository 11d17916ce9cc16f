using System;
using System.Windows.Forms;
using log4net.Config;

namespace quariTra
{
    static class Program
    {
        /// <summary>
        /// The start: Form1's logger writes to the console.
        /// </summary>
        [STAThread]
        static void Main()
        {
            BasicConfigurator.Configure();
            Application.Run(new Form1());
        }
    }
}
