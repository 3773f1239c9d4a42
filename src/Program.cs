using System;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE
{
    static class Program
    {
        /// <summary>
        /// Runs the screen named by the first argument, PROCESSESTIMATE when none is given.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string screen = args.Length > 0 ? args[0].ToUpper() : "PROCESSESTIMATE";
            Application.Run((Form)Activator.CreateInstance(Type.GetType("ESTIMATE_SOFTWARE." + screen, true)));
        }
    }
}
