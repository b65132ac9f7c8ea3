using System;
using System.Windows.Forms;
namespace Texteditor
{
    static class Program
    {
        /// <summary>
        /// Startet den Bitmap Designer, auf Wunsch mit einer Bitmap
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Globals.Path = args[0];
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form10());
        }
    }
}
