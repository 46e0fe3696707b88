/*
 * Builds a fixed-size loading window, centred on the screen, holding a single progress bar. The
 * bar is a public field, so the code that shows the window sets its value directly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Small modeless window with a progress bar, shown while messages load.
    /// </summary>
    public class CustomMessageBoxLoading : Form
    {
        public ProgressBar progressBar1;

        public CustomMessageBoxLoading()
        {
            progressBar1 = new ProgressBar { Location = new Point(20, 20), Size = new Size(260, 23) };
            Controls.Add(progressBar1);
            ClientSize = new Size(300, 63);
            Text = "Loading...";
            BackColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // With the control box off and no taskbar entry, the title bar offers no close button.
            ControlBox = false;
            ShowInTaskbar = false;
        }
    }
}
