/*
 * Starts the Windows Forms application with visual styles on and runs the Linkage_data form until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace BelriVio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Linkage_data());
        }
    }
}
