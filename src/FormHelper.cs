using System.Linq;
using System.Windows.Forms;

namespace Dorrorel
{
    public static class FormHelper
    {
        /// <summary>
        /// Windows are hidden, not closed, when the user moves between them, so closing a window
        /// ends the program once no other window is visible.
        /// </summary>
        public static void RegisterFormClosedEvent(Form form)
        {
            form.FormClosed += (sender, e) =>
            {
                if (!Application.OpenForms.Cast<Form>().Any(f => f != form && f.Visible))
                {
                    Application.Exit();
                }
            };
        }
    }
}
