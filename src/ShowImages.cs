using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Dorrorel
{
    /// <summary>
    /// Shows one picture in full size.
    /// </summary>
    public class ShowImages : Form
    {
        private readonly PictureBox pictureBox1 = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public ShowImages()
        {
            Controls.Add(pictureBox1);
            ClientSize = new Size(800, 600);
            Text = "DorroRel";
            BackColor = Color.Black;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The file is read into memory, so it stays free to be overwritten by the next download.
        /// </summary>
        public void SetImage(string imagePath)
        {
            pictureBox1.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(imagePath)));
        }
    }
}
