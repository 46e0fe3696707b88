/*
 * Lays out a black dialog with an icon, a message label and a row of buttons, then sizes the
 * window to fit the message. Each button carries a DialogResult, so a click ends ShowDialog with
 * that button's result. Subclasses pass their own (text, image, result) tuples to the protected
 * constructor, and Show builds the single-OK variant.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Modal message box in the style of CustomInputDialog. CustomMessageBoxOkCancel and
    /// CustomMessageBoxYesNo are the same dialog with other buttons.
    /// </summary>
    public class CustomMessageBoxOk : Form
    {
        /// <summary>
        /// Buttons are placed left to right in the order given, so the first tuple becomes the
        /// leftmost button.
        /// </summary>
        protected CustomMessageBoxOk(string message, string title, params (string Text, Image Image, DialogResult Result)[] buttons)
        {
            var iconPictureBox = new PictureBox
            {
                Size = new Size(100, 109),
                Location = new Point(20, 20),
                Image = Properties.Resources.MessageIcon,
                SizeMode = PictureBoxSizeMode.StretchImage
            };
            var textLabel = new Label
            {
                Text = message,
                AutoSize = true,
                ForeColor = Color.White,
                Location = new Point(140, 40)
            };
            Controls.Add(iconPictureBox);
            Controls.Add(textLabel);

            Text = title;
            BackColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("Segoe UI", 9.75F);
            ControlBox = false;
            // The label starts at x = 140, so 180 leaves a 40-pixel right margin. A 400-pixel
            // message gives a width of 580; anything up to 300 pixels keeps the minimum of 480.
            int width = Math.Max(480, textLabel.PreferredWidth + 180);
            // The buttons go 20 pixels below whichever ends lower, the icon or the text. For a
            // one-line message the icon bottom (20 + 109 = 129) wins, so top = 149 and the client
            // height is 198.
            int top = Math.Max(iconPictureBox.Bottom, textLabel.Top + textLabel.PreferredHeight) + 20;
            ClientSize = new Size(width, top + 49);

            // Centres the row, which is n × 100 wide plus 20 between buttons. For width 480 and
            // two buttons, x = (480 − 240 + 20) / 2 = 130, and the buttons end at 350.
            int x = (width - buttons.Length * 120 + 20) / 2;
            foreach (var (text, image, result) in buttons)
            {
                var button = new Button
                {
                    Text = text,
                    Image = image,
                    Size = new Size(100, 29),
                    Location = new Point(x, top),
                    FlatStyle = FlatStyle.Flat,
                    Cursor = Cursors.Hand,
                    DialogResult = result
                };
                button.FlatAppearance.BorderSize = 0;
                Controls.Add(button);
                x += 120;
            }
        }

        public static DialogResult Show(string message, string title, MessageBoxIcon icon)
        {
            using (var dialog = new CustomMessageBoxOk(message, title, ("OK", Properties.Resources.Button_Yes, DialogResult.OK)))
            {
                // The using block disposes the dialog once ShowDialog returns the clicked button's
                // result.
                return dialog.ShowDialog();
            }
        }
    }
}
