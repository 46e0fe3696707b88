/*
 * Reuses the base dialog with an OK button and a Cancel button.
 */
using System.Windows.Forms;

namespace Dorrorel
{
    public class CustomMessageBoxOkCancel : CustomMessageBoxOk
    {
        private CustomMessageBoxOkCancel(string message, string title)
            : base(message, title, ("OK", Properties.Resources.Button_Yes, DialogResult.OK), ("Cancel", Properties.Resources.Button_Cancel, DialogResult.Cancel))
        {
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var dialog = new CustomMessageBoxOkCancel(message, title))
            {
                // Returns OK or Cancel, taken from whichever button was clicked.
                return dialog.ShowDialog();
            }
        }
    }
}
