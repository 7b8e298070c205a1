/*
 * Shows a modal dialog that asks how the client should behave when its main window closes. It
 * offers three custom-drawn cards, each mapped to a ClientCloseAction value, plus a "remember"
 * checkbox. Clicking a card stores its action in SelectedAction, sets DialogResult to OK and
 * closes the dialog. If the dialog is closed any other way, DialogResult is not OK and
 * SelectedAction keeps its default enum value. Callers read SelectedAction and RememberChoice
 * after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RemoteGPTClientCore;

namespace RemoteGPTClientGUI
{
    sealed class CloseActionDialog : Form
    {
        public ClientCloseAction SelectedAction { get; private set; }
        /// <summary>
        /// Reads the checkbox directly rather than a saved copy, so it shows whatever was ticked
        /// when a card was clicked.
        /// </summary>
        public bool RememberChoice { get { return rememberBox.Checked; } }
        readonly CheckBox rememberBox = new CheckBox();

        public CloseActionDialog()
        {
            Text = "关闭帧境 | Fira 客户端";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false; MinimizeBox = false; ShowInTaskbar = false;
            ClientSize = new Size(560, 250); Font = new Font("Microsoft YaHei UI", 9F);
            Label title = new Label
            {
                Text = "关闭窗口后，你希望桌面 Image Gen 怎样运行？",
                Font = new Font("Microsoft YaHei UI", 12F, FontStyle.Bold), AutoSize = true,
                Location = new Point(22, 20)
            };
            Controls.Add(title);
            Label subtitle = new Label
            {
                Text = "暂停或完全退出后都不会领取新任务；已经开始的任务会继续完成。",
                AutoSize = true, ForeColor = Color.DimGray, Location = new Point(24, 58)
            };
            Controls.Add(subtitle);
            // Cards are 160 wide at x 22, 200 and 378, so the last one ends at 538 and leaves the
            // same 22-pixel margin as the left side of the 560-wide client area.
            AddChoiceButton("隐藏到托盘", "后台继续接收新任务", ClientCloseAction.HideToTray, 22);
            AddChoiceButton("暂停并退出", "保持登录，不接收新任务", ClientCloseAction.PauseAndExit, 200);
            AddChoiceButton("完全退出", "停止后台连接并立即离线", ClientCloseAction.FullyExit, 378);
            rememberBox.Text = "记住本次选择";
            rememberBox.AutoSize = true;
            rememberBox.Location = new Point(24, 210);
            Controls.Add(rememberBox);
        }

        /// <summary>
        /// Places one card in the row at y 96; with height 94 it ends at 190, above the checkbox at
        /// y 210.
        /// </summary>
        private void AddChoiceButton(string title, string detail, ClientCloseAction action, int left)
        {
            ChoiceCardButton button = new ChoiceCardButton();
            button.TitleText = title;
            button.DetailText = detail;
            button.Size = new Size(160, 94);
            button.Location = new Point(left, 96);
            button.TextAlign = ContentAlignment.MiddleCenter;
            // The lambda captures this call's action, so each card reports its own value, and
            // SelectedAction is set before DialogResult so it is ready when ShowDialog returns.
            button.Click += (sender, eventArgs) => { SelectedAction = action; DialogResult = DialogResult.OK; Close(); };
            Controls.Add(button);
        }

        /// <summary>
        /// A button that paints its whole surface itself: a rounded card with a bold title and a
        /// wrapped grey detail line, highlighted while the pointer is over it.
        /// </summary>
        sealed class ChoiceCardButton : Button
        {
            bool pointerOver;

            public string TitleText { get; set; }
            public string DetailText { get; set; }

            public ChoiceCardButton()
            {
                // UserPaint hands all drawing to OnPaint, double buffering avoids flicker on hover
                // repaints, and a flat style with a zero border stops the default frame from
                // showing.
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                FlatStyle = FlatStyle.Flat;
                FlatAppearance.BorderSize = 0;
                Cursor = Cursors.Hand;
            }

            /// <summary>
            /// Invalidate forces a repaint so the hover fill and blue border appear at once.
            /// </summary>
            protected override void OnMouseEnter(EventArgs eventArgs) { pointerOver = true; Invalidate(); base.OnMouseEnter(eventArgs); }

            protected override void OnMouseLeave(EventArgs eventArgs) { pointerOver = false; Invalidate(); base.OnMouseLeave(eventArgs); }

            protected override void OnPaint(PaintEventArgs eventArgs)
            {
                eventArgs.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Clearing to the parent's colour makes the corners outside the rounded path blend
                // into the dialog.
                eventArgs.Graphics.Clear(Parent == null ? Color.White : Parent.BackColor);
                // For a 160x94 card this gives a rectangle from (1,1) to (158,92), which keeps the
                // 1-pixel border inside the control's bounds.
                Rectangle surface = new Rectangle(1, 1, Width - 3, Height - 3);
                using (System.Drawing.Drawing2D.GraphicsPath path = CreatePath(surface, 11))
                using (SolidBrush fill = new SolidBrush(pointerOver ? Color.FromArgb(248, 250, 252) : Color.White))
                using (Pen border = new Pen(pointerOver ? Color.FromArgb(21, 94, 239) : Color.FromArgb(208, 213, 221)))
                {
                    eventArgs.Graphics.FillPath(fill, path); eventArgs.Graphics.DrawPath(border, path);
                }
                using (Font title = new Font("Microsoft YaHei UI", 9.5f, FontStyle.Bold))
                using (Font detail = new Font("Microsoft YaHei UI", 8.5f))
                {
                    // Null texts draw as empty; the detail row uses WordBreak to wrap within its
                    // 26-pixel height.
                    TextRenderer.DrawText(eventArgs.Graphics, TitleText ?? String.Empty, title, new Rectangle(8, 19, Width - 16, 24),
                        Color.FromArgb(16, 24, 40), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                    TextRenderer.DrawText(eventArgs.Graphics, DetailText ?? String.Empty, detail, new Rectangle(8, 49, Width - 16, 26),
                        Color.FromArgb(102, 112, 133), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
                }
            }

            /// <summary>
            /// Adds four quarter arcs clockwise, starting at the top-left corner at 180 degrees.
            /// CloseFigure then joins them with straight edges; a radius of 11 gives 22-pixel
            /// corner arcs.
            /// </summary>
            private static System.Drawing.Drawing2D.GraphicsPath CreatePath(Rectangle rect, int radius)
            {
                int diameter = radius * 2;
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddArc(rect.Left, rect.Top, diameter, diameter, 180, 90);
                path.AddArc(rect.Right - diameter, rect.Top, diameter, diameter, 270, 90);
                path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
                path.AddArc(rect.Left, rect.Bottom - diameter, diameter, diameter, 90, 90);
                path.CloseFigure();
                return path;
            }
        }
    }
}
