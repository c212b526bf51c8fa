/*
 * Starts the application: it enables visual styles, makes controls default to GDI text rendering,
 * and runs FormMain until it closes.
 */
using System;
using System.Windows.Forms;

namespace EmgEyeBLE
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
