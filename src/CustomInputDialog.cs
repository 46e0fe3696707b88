/*
 * Shows a modal prompt with an icon, a text box and image-only OK and Cancel buttons, and returns
 * the typed text. Show builds the form, blocks in ShowDialog until a button click sets
 * DialogResult and closes it, then reads inputResult before the using block disposes the form.
 * Layout has a fixed order: the client size is computed before CenterButtonsHorizontally runs,
 * because the button positions are derived from that width.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Linq;

namespace Dorrorel
{
    public class CustomInputDialog : Form
    {
        private Label textLabel;
        private TextBox inputBox;
        private Button okButton;
        private Button cancelButton;
        private PictureBox iconPictureBox;

        /// <summary>
        /// Set only by the OK click, so it stays null after a Cancel.
        /// </summary>
        private string inputResult;

        public CustomInputDialog(string prompt)
        {
            InitializeComponent(prompt);
        }

        /// <summary>
        /// The icon, label and text box sit at fixed coordinates, and the form size is derived from
        /// them.
        /// </summary>
        private void InitializeComponent(string prompt)
        {
            // Create and position the icon
            iconPictureBox = new PictureBox();
            iconPictureBox.Size = new Size(100, 109);
            iconPictureBox.Location = new Point(20, 20);
            iconPictureBox.Image = Properties.Resources.MessageIcon;
            iconPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.Controls.Add(iconPictureBox);

            // Create and position the text label
            textLabel = new Label();
            textLabel.Text = prompt;
            textLabel.AutoSize = true;
            textLabel.ForeColor = Color.White;
            textLabel.Location = new Point(140, 40);
            this.Controls.Add(textLabel);

            // Create and position the input box
            inputBox = new TextBox();
            inputBox.Width = 200;
            inputBox.Location = new Point(140, 80);
            this.Controls.Add(inputBox);

            // Adjust the size of the dialog based on content
            int width = iconPictureBox.Width + 140 + inputBox.Width + 40;
            int height = Math.Max(iconPictureBox.Height + 150, inputBox.Bottom + 100);
            this.ClientSize = new Size(width, height);
            this.Text = "Input Dialog";
            this.BackColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Font = new Font("Segoe UI", 9.75F);
            this.ControlBox = false;

            // Create and position the buttons
            okButton = new Button();
            SetupCustomButton(okButton, Properties.Resources.Button_Yes);
            cancelButton = new Button();
            SetupCustomButton(cancelButton, Properties.Resources.Button_Cancel);

            CenterButtonsHorizontally(okButton, cancelButton);

            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);

            this.FormClosing += (s, e) =>
            {
                // Log the dialog result before closing
                Console.WriteLine("Dialog closed with result: " + this.DialogResult.ToString());
            };


        }

        /// <summary>
        /// The buttons carry an image and no text, so their size must fit the image.
        /// </summary>
        private void SetupCustomButton(Button button, Image image)
        {
            button.Size = new Size(100, 29);
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Image = image;
            button.Cursor = Cursors.Hand;

            // The handler compares against the fields at click time, so it only works once
            // okButton and cancelButton are assigned.
            button.Click += (sender, e) =>
            {
                if (button == okButton)
                {
                    inputResult = inputBox.Text; // Store the input result before closing
                    this.DialogResult = DialogResult.OK;
                }
                else if (button == cancelButton)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                Close(); // Trigger form close after setting the DialogResult
            };
        }


        private void CenterButtonsHorizontally(params Button[] buttons)
        {
            int buttonsWidth = buttons.Sum(b => b.Width);
            int spacing = (buttons.Length - 1) * 20;
            int totalWidth = buttonsWidth + spacing;

            // With a 480-wide client area and two 100-wide buttons plus a 20 gap (220 in total),
            // startX is (480 - 220) / 2 = 130.
            int startX = (this.ClientSize.Width - totalWidth) / 2;
            int y = inputBox.Bottom + 20;

            int currentPos = startX;
            foreach (var button in buttons)
            {
                button.Location = new Point(currentPos, y);
                currentPos += button.Width + 20;
            }
        }

        public static async Task<string> Show(string prompt)
        {
            using (var dialog = new CustomInputDialog(prompt))
            {
                DialogResult result = dialog.ShowDialog(); // Waits here for the dialog result

                // Return the input or null based on the result
                return result == DialogResult.OK ? dialog.inputResult : null;
            }
        }






    }

}
