/*
 * Entry point: sets TLS 1.2 for outgoing requests, enables visual styles, then runs MainForm until
 * it closes.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace RemoteGPTClientGUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
