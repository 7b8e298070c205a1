/*
 * Main window that asks, through a dialog, whether a user close should hide it to the tray or end
 * it, and can remember the answer in ClientSettings. The tray icon's exit item sets a flag, so the
 * Close that follows skips the question and really closes.
 */
using System.Drawing;
using System.Windows.Forms;
using RemoteGPTClientCore;

namespace RemoteGPTClientGUI
{
    sealed class MainForm : Form
    {
        readonly ClientSettings settings = ClientSettings.Load();
        internal readonly NotifyIcon trayIcon = new NotifyIcon { Icon = SystemIcons.Application, ContextMenuStrip = new ContextMenuStrip() };
        /// <summary>
        /// Set only by the tray exit item, so that OnFormClosing lets the close through.
        /// </summary>
        bool exiting;

        public MainForm()
        {
            Text = "帧境 | Fira 客户端";
            trayIcon.Text = Text;
            trayIcon.DoubleClick += (sender, eventArgs) => Show();
            trayIcon.ContextMenuStrip.Items.Add("退出", null, (sender, eventArgs) => { exiting = true; Close(); });
            FormClosed += (sender, eventArgs) => trayIcon.Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs eventArgs)
        {
            base.OnFormClosing(eventArgs);
            // Closes the user did not start, such as a system shutdown, are never intercepted.
            if (exiting || eventArgs.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            ClientCloseAction action = settings.CloseAction;
            if (action == ClientCloseAction.None)
            {
                using (CloseActionDialog dialog = new CloseActionDialog())
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        // Dismissing the dialog keeps the window open and saves nothing.
                        eventArgs.Cancel = true;
                        return;
                    }
                    action = dialog.SelectedAction;
                    if (dialog.RememberChoice)
                    {
                        settings.CloseAction = action;
                        settings.Save();
                    }
                }
            }
            // Any other action lets the close go ahead.
            if (action == ClientCloseAction.HideToTray)
            {
                eventArgs.Cancel = true;
                Hide();
                trayIcon.Visible = true;
            }
        }
    }
}
