/*
 * Starts the program with visual styles and GDI-based text rendering, then runs Form1's message
 * loop until the form closes.
 */
using System;
using System.Windows.Forms;

namespace PSoC1term
{
    static class Program
    {
        /// <summary>
        /// このアプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
