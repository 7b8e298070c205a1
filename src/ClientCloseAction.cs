using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace RemoteGPTClientGUI
{
    internal enum ClientCloseAction
    {
        None = 0,
        HideToTray = 1,
        PauseAndExit = 2,
        FullyExit = 3
    }
}
