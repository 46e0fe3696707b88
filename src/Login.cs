/*
 * Checks a name and password against the login service, then records the name in a local config
 * file. It then passes the password to every class that keeps an encryption password. Last, it
 * opens World and hides itself. The remembered name prefills the name box on the next start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dorrorel
{
    public class Login : Form
    {
        private readonly HttpClient httpClient;
        /// <summary>
        /// A relative path, so the file is resolved against the process's working directory.
        /// </summary>
        private string configFilePath = "Config.txt";
        private TextBox UserNameTextBox;
        private TextBox PasswordTextBox;
        private Button LoginButton;

        public Login(HttpClient httpClient)
        {
            this.httpClient = httpClient;
            InitializeComponent();
            // Config.txt holds one remembered name a line; the last one is filled in.
            if (File.Exists(configFilePath))
            {
                // Blank lines are skipped. A file with only blank lines leaves the box empty.
                UserNameTextBox.Text = File.ReadAllLines(configFilePath).LastOrDefault(line => line.Length > 0) ?? "";
            }
        }

        private async void LoginButton_Click(object sender, EventArgs e)
        {
            await LogIn();
        }

        public async Task LogIn()
        {
            string name = UserNameTextBox.Text;
            string password = PasswordTextBox.Text;
            // A name of only spaces is rejected, but a password of spaces is accepted.
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrEmpty(password))
            {
                CustomMessageBox.Show("Please enter your name and password.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            try
            {
                var postData = new Dictionary<string, string>
                {
                    { "Name", name },
                    { "Password", password }
                };
                var response = await httpClient.PostAsync("https://www.messenger-server.example/Login.php", new FormUrlEncodedContent(postData));
                string responseString = await response.Content.ReadAsStringAsync();
                // The reply must be exactly "Success". A trailing newline or any other text counts
                // as a failed login.
                if (responseString != "Success")
                {
                    CustomMessageBox.Show("Login failed: wrong name or password.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // Removes earlier copies of this name and appends it, so the last line is the most
            // recent login. For example, [Ann, Bo] followed by a login as Ann becomes [Bo, Ann].
            var names = File.Exists(configFilePath) ? File.ReadAllLines(configFilePath).Where(line => line != name).ToList() : new List<string>();
            names.Add(name);
            File.WriteAllLines(configFilePath, names);

            // The password also encrypts the local cache.
            MessageHelper.SetEncryptionPassword(password);
            MessageRenderer.SetEncryptionPassword(password);
            GroupMessageHelper.SetEncryptionPassword(password);
            GroupMessageRenderer.SetEncryptionPassword(password);
            UserInfos2.SetEncryptionPassword(password);
            GroupInfos2.SetEncryptionPassword(password);
            Groups.SetEncryptionPassword(password);
            WorldSearchConsole.SetEncryptionPassword(password);

            // These calls come after every SetEncryptionPassword call, so each class has the
            // password before World opens.
            World world = new World(name, password);
            world.LoadProfilImage(name);
            world.BannerLoad(name);
            world.Show();
            // The login form is hidden, not closed, so it stays alive while World runs.
            this.Hide();
        }

        /// <summary>
        /// Builds the controls in code. Setting AcceptButton makes Enter in either text box click
        /// Login.
        /// </summary>
        private void InitializeComponent()
        {
            var iconPictureBox = new PictureBox { Size = new Size(100, 109), Location = new Point(20, 20), Image = Properties.Resources.MessageIcon, SizeMode = PictureBoxSizeMode.StretchImage };
            var nameLabel = new Label { Text = "Name", AutoSize = true, ForeColor = Color.White, Location = new Point(140, 20) };
            var passwordLabel = new Label { Text = "Password", AutoSize = true, ForeColor = Color.White, Location = new Point(140, 75) };
            UserNameTextBox = new TextBox { Name = "UserNameTextBox", Location = new Point(140, 42), Width = 200 };
            PasswordTextBox = new TextBox { Name = "PasswordTextBox", Location = new Point(140, 97), Width = 200, UseSystemPasswordChar = true };
            LoginButton = new Button { Name = "LoginButton", Text = "Login", Location = new Point(190, 145), Size = new Size(100, 29), FlatStyle = FlatStyle.Flat, BackColor = Color.White, Cursor = Cursors.Hand };
            LoginButton.Click += LoginButton_Click;
            Controls.AddRange(new Control[] { iconPictureBox, nameLabel, UserNameTextBox, passwordLabel, PasswordTextBox, LoginButton });
            AcceptButton = LoginButton;
            ClientSize = new Size(380, 195);
            BackColor = Color.Black;
            Font = new Font("Segoe UI", 9.75F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DorroRel - Login";
        }
    }
}
