/*
 * Starts the Windows Forms application with visual styles and runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace Settlement10x
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点: 建筑变形分析系统的主窗口(MDI)。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must be called before any form is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
