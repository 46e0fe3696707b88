/*
 * Routes a message request to one of three dialog classes, chosen by the button set. Any button
 * set other than OK, OKCancel or YesNo throws an ArgumentException instead of being shown. The OK
 * dialog is the only one that is not passed the button value.
 */
using System;
using System.Windows.Forms;

namespace Dorrorel
{
    class CustomMessageBox
    {
        public static DialogResult Show(string message, string title = "Message", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    // Directly show the CustomMessageBoxOk dialog
                    return CustomMessageBoxOk.Show(message, title, icon);

                case MessageBoxButtons.OKCancel:
                    // Directly show the CustomMessageBoxOkCancel dialog
                    return CustomMessageBoxOkCancel.Show(message, title, buttons, icon);

                case MessageBoxButtons.YesNo:
                    // Directly show the CustomMessageBoxYesNo dialog
                    return CustomMessageBoxYesNo.Show(message, title, buttons, icon);

                default:
                    throw new ArgumentException("Unsupported MessageBoxButtons value");
            }
        }




    }
}
