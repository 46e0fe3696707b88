/*
 * Shows a small dialog with one text box and Delete and Cancel buttons. Delete compares the typed
 * text with ExpectedUserName. On a mismatch it shows a message and keeps the window open for
 * another try. On a match it closes the window and raises DeleteConfirmed. Cancel raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Second confirmation before an account is deleted: DeleteConfirmed is raised only when the
    /// user types the expected user name.
    /// </summary>
    public class DoubleConfirmation : Form
    {
        private readonly TextBox userNameTextBox = new TextBox { Location = new Point(20, 50), Width = 260 };

        /// <summary>
        /// Must be set before Delete is clicked. While it is null, nothing typed can match, because
        /// a text box's Text is never null.
        /// </summary>
        public string ExpectedUserName { get; set; }

        public event EventHandler DeleteConfirmed;

        public DoubleConfirmation()
        {
            var label = new Label { Text = "Type your user name to delete all your data:", AutoSize = true, ForeColor = Color.White, Location = new Point(20, 20) };
            var confirmButton = new Button { Text = "Delete", Location = new Point(20, 90), Size = new Size(100, 29), BackColor = Color.White };
            // When the form is shown with ShowDialog, this DialogResult closes it without raising
            // DeleteConfirmed.
            var cancelButton = new Button { Text = "Cancel", Location = new Point(180, 90), Size = new Size(100, 29), BackColor = Color.White, DialogResult = DialogResult.Cancel };
            confirmButton.Click += ConfirmButton_Click;
            Controls.AddRange(new Control[] { label, userNameTextBox, confirmButton, cancelButton });
            Text = "Delete Account";
            BackColor = Color.Black;
            ClientSize = new Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void ConfirmButton_Click(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive, so typing "ann" for "Ann" fails.
            if (userNameTextBox.Text != ExpectedUserName)
            {
                CustomMessageBox.Show("The name does not match your user name.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            // Close runs before the event is raised, so handlers run while the dialog is already
            // closing.
            Close();
            DeleteConfirmed?.Invoke(this, EventArgs.Empty);
        }
    }
}
