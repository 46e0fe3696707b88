/*
 * Asks the user to pick a founder action for a named item and returns that choice. The form holds
 * a label, one radio option, and OK and Cancel buttons. SelectedAction starts at None and becomes
 * DowngradeToAdmin only when OK is clicked with the radio checked. ShowFounderActions returns None
 * for any result other than OK.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dorrorel
{
    public class CustomMessageBoxFounder : Form
    {
        private Label messageLabel;
        private RadioButton radioDowngradeToAdmin;
        private Button okButton;
        private Button cancelButton;
        public FounderActionChoice SelectedAction { get; private set; }

        public enum FounderActionChoice
        {
            None,
            DowngradeToAdmin
        }

        /// <summary>
        /// InitializeComponent must run first, because the later steps use the controls it creates
        /// and the fixed 300-wide client size.
        /// </summary>
        public CustomMessageBoxFounder(string itemName)
        {
            InitializeComponent();
            SelectedAction = FounderActionChoice.None;
            messageLabel.Text = $"Founder Actions for {itemName}:";
            ConfigureEvents();
            CenterButtonsHorizontally(okButton, cancelButton);
        }

        private void ConfigureEvents()
        {
            okButton.Click += (sender, e) => OnButtonClicked(DialogResult.OK);
            cancelButton.Click += (sender, e) => OnButtonClicked(DialogResult.Cancel);
        }

        /// <summary>
        /// Cancel leaves SelectedAction untouched, so it keeps its initial None.
        /// </summary>
        private void OnButtonClicked(DialogResult result)
        {
            if (result == DialogResult.OK)
            {
                if (radioDowngradeToAdmin.Checked)
                    SelectedAction = FounderActionChoice.DowngradeToAdmin;
            }
            this.DialogResult = result;
            this.Close();
        }

        private void CenterButtonsHorizontally(params Button[] buttons)
        {
            int totalButtonWidth = buttons.Sum(b => b.Width);
            int spacing = 20; // Space between each button
            int totalWidth = (buttons.Length - 1) * spacing + totalButtonWidth;
            int startX = (ClientSize.Width - totalWidth) / 2;
            // The row goes below the lower of the label and the radio: max(10+30+20, 50+30+20) =
            // 100. With two 75-wide buttons, startX is (300 - 170) / 2 = 65.
            int controlTop = Math.Max(messageLabel.Bottom + 20, radioDowngradeToAdmin.Bottom + 20);

            int currentX = startX;
            foreach (var button in buttons)
            {
                button.Location = new Point(currentX, controlTop);
                currentX += button.Width + spacing;
            }
        }





        public static FounderActionChoice ShowFounderActions(string itemName)
        {
            using (var dialog = new CustomMessageBoxFounder(itemName))
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedAction : FounderActionChoice.None;
            }
        }

        private void InitializeComponent()
        {
            ClientSize = new Size(300, 200);
            Text = "Founder Actions";

            messageLabel = new Label
            {
                Location = new Point(10, 10),
                Size = new Size(280, 30),
                TextAlign = ContentAlignment.MiddleCenter
            };

            radioDowngradeToAdmin = new RadioButton
            {
                Text = "Downgrade to Admin",
                Location = new Point(10, 50),
                Size = new Size(200, 30)
            };

            okButton = new Button
            {
                Text = "OK",
                Size = new Size(75, 30)
            };

            cancelButton = new Button
            {
                Text = "Cancel",
                Size = new Size(75, 30)
            };

            Controls.Add(messageLabel);
            Controls.Add(radioDowngradeToAdmin);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
        }


    }
}
