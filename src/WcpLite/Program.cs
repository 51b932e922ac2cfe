/*
 * Runs FrontPage as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace WcpLite
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new FrontPage());
        }
    }
}
