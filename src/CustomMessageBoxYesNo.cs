/*
 * Reuses the base dialog with a Yes button and a No button.
 */
using System.Windows.Forms;

namespace Dorrorel
{
    public class CustomMessageBoxYesNo : CustomMessageBoxOk
    {
        private CustomMessageBoxYesNo(string message, string title)
            : base(message, title, ("Yes", Properties.Resources.Button_Yes, DialogResult.Yes), ("No", Properties.Resources.Button_Cancel, DialogResult.No))
        {
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var dialog = new CustomMessageBoxYesNo(message, title))
            {
                // Returns Yes or No, taken from whichever button was clicked.
                return dialog.ShowDialog();
            }
        }
    }
}
