/*
 * Runs a SierpinskiForm in a message loop until that window closes.
 */
using System;
using System.Windows.Forms;

namespace SierpinskiTriangle
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SierpinskiForm());
        }
    }
}
