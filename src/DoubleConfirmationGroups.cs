/*
 * Collects a group name and a founder name, and reports the outcome through DeleteConfirmed. Every
 * Delete click closes the window and raises the event, whatever was typed. The event arguments
 * carry true only when both entries match ExpectedGroupName and Founder. Cancel raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Second confirmation before a group is deleted: the user types the group name and the
    /// founder's name, and DeleteConfirmed tells whether both match.
    /// </summary>
    public class DoubleConfirmationGroups : Form
    {
        private readonly TextBox groupNameTextBox = new TextBox { Location = new Point(20, 45), Width = 260 };
        private readonly TextBox founderTextBox = new TextBox { Location = new Point(20, 105), Width = 260 };

        public string ExpectedGroupName { get; set; }
        /// <summary>
        /// Compared with the second text box. While it is null, that check always fails.
        /// </summary>
        public string Founder { get; set; }

        /// <summary>
        /// Raised once for each Delete click. The outcome is in IsConfirmed, not in whether the
        /// event fired.
        /// </summary>
        public event EventHandler<DeleteConfirmedEventArgs> DeleteConfirmed;

        public class DeleteConfirmedEventArgs : EventArgs
        {
            public bool IsConfirmed { get; set; }
        }

        public DoubleConfirmationGroups()
        {
            var groupLabel = new Label { Text = "Type the name of the group:", AutoSize = true, ForeColor = Color.White, Location = new Point(20, 20) };
            var founderLabel = new Label { Text = "Type the name of its founder:", AutoSize = true, ForeColor = Color.White, Location = new Point(20, 80) };
            var confirmButton = new Button { Text = "Delete", Location = new Point(20, 145), Size = new Size(100, 29), BackColor = Color.White };
            var cancelButton = new Button { Text = "Cancel", Location = new Point(180, 145), Size = new Size(100, 29), BackColor = Color.White, DialogResult = DialogResult.Cancel };
            confirmButton.Click += ConfirmButton_Click;
            Controls.AddRange(new Control[] { groupLabel, groupNameTextBox, founderLabel, founderTextBox, confirmButton, cancelButton });
            Text = "Delete Group";
            BackColor = Color.Black;
            ClientSize = new Size(300, 195);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void ConfirmButton_Click(object sender, EventArgs e)
        {
            // Both checks are exact and case-sensitive. Typing "chess" for a group named "Chess",
            // or adding a trailing space, gives false.
            bool isConfirmed = groupNameTextBox.Text == ExpectedGroupName && founderTextBox.Text == Founder;
            // The window closes even on a mismatch, so handlers must check IsConfirmed before they
            // delete anything. A retry needs a new dialog.
            Close();
            DeleteConfirmed?.Invoke(this, new DeleteConfirmedEventArgs { IsConfirmed = isConfirmed });
        }
    }
}
