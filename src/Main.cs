using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Base class of the main window (World).
    /// </summary>
    public class Main : Form
    {
    }
}
