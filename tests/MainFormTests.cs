/*
 * UI tests that close a MainForm, answer its close dialog by working its controls, and then check
 * visibility, disposal and the saved choice. CloseAnswering drives one close and reports whether
 * the dialog appeared, while Choose builds the answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RemoteGPTClientCore;
using Xunit;

namespace RemoteGPTClientGUI.Tests
{
    public sealed class MainFormTests
    {
        public MainFormTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "RemoteGPTClientGUI.Tests"));
            // Writes default settings before each test, so no earlier remembered choice skips the
            // dialog.
            new ClientSettings().Save();
        }

        static bool CloseAnswering(MainForm form, Action<CloseActionDialog> answer)
        {
            bool asked = false;
            // A Windows Forms timer ticks on the UI thread, so it fires inside the dialog's modal
            // message loop while Close is still blocked in OnFormClosing.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, eventArgs) =>
            {
                CloseActionDialog dialog = Application.OpenForms.OfType<CloseActionDialog>().FirstOrDefault();
                if (dialog != null)
                {
                    timer.Stop();
                    asked = true;
                    answer(dialog);
                }
            };
            form.Show();
            timer.Start();
            // Returns only after OnFormClosing finishes; if no dialog opened, the timer never
            // ticked and asked stays false.
            form.Close();
            timer.Dispose();
            return asked;
        }

        static Action<CloseActionDialog> Choose(int button, bool remember)
        {
            return dialog =>
            {
                // Single throws unless the dialog has exactly one check box. Button indices follow
                // control order, and the tests expect index 0 to hide to the tray and index 2 to
                // exit fully.
                dialog.Controls.OfType<CheckBox>().Single().Checked = remember;
                dialog.Controls.OfType<Button>().ElementAt(button).PerformClick();
            };
        }

        [Fact]
        public void RememberedChoiceEndsTheFormAndClosesTheNextWithoutAsking()
        {
            MainForm first = new MainForm();
            Assert.True(CloseAnswering(first, Choose(2, true)));
            Assert.True(first.IsDisposed);
            Assert.Equal(ClientCloseAction.FullyExit, ClientSettings.Load().CloseAction);
            MainForm second = new MainForm();
            Assert.False(CloseAnswering(second, dialog => dialog.Close()));
            Assert.True(second.IsDisposed);
        }

        [Fact]
        public void HideToTrayHidesWithoutDisposingUntilTheTrayQuits()
        {
            MainForm form = new MainForm();
            Assert.True(CloseAnswering(form, Choose(0, true)));
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            Assert.True(form.trayIcon.Visible);
            form.trayIcon.ContextMenuStrip.Items[0].PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void DismissedDialogLeavesTheWindowOpenAndSavesNothing()
        {
            MainForm form = new MainForm();
            Assert.True(CloseAnswering(form, dialog => dialog.Close()));
            Assert.True(form.Visible);
            Assert.Equal(ClientCloseAction.None, ClientSettings.Load().CloseAction);
            form.Dispose();
        }
    }
}
