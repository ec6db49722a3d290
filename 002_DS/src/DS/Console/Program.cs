/*
 * Chooses between two modes. With two or more command-line arguments it runs an UnattendedProcess
 * without showing any window and reports its result as the process exit code. Otherwise it starts
 * the Windows Forms UI with a Controller form.
 */
using System;
using System.Windows.Forms;
using DS.Contracts;

namespace DS.Console
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Run Unattended            
            if (args.Length >= 2)
            {
                UnattendedProcess process = new UnattendedProcess(args);
                exit(process.Run());
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Controller());
        }

        private static void exit(int code)
        {
            // Setting ExitCode, rather than calling Environment.Exit, lets Main return normally;
            // the value is reported when the process ends.
            System.Environment.ExitCode = code;
        }        
    }
}
