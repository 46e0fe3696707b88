/*
 * Drives the main messenger window. The constructor wires the designer controls to a
 * ListViewManager, which fills the friend, family and active lists, and to a MessageHelper, which
 * sends messages and shows them in the web view. Left clicks on list items all go through
 * HandleListViewClick. It reads the item's Tag prefix and either opens that conversation or
 * accepts, declines or cancels a pending request by posting form fields to a server script, then
 * reloads the affected list. selectedRecipient and selectedNode are set by those clicks and read
 * by the send and call buttons. Banner and profile images arrive as base64 text, are cached on
 * disk encrypted with the user's password, and are read back from that cache on later loads.
 */
using Dorrorel.Properties; // Stellen Sie sicher, dass dieser Namespace Ihre Ressourcen enthält
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Drawing;
using static Dorrorel.WorldSearchConsole;
using System.Security.Cryptography;
using System.Net.Http.Json;
using ListView = System.Windows.Forms.ListView;
using ListViewItem = System.Windows.Forms.ListViewItem;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Timer = System.Windows.Forms.Timer;

namespace Dorrorel
{
    public partial class World : Main
    {
        /// <summary>
        /// Owns loading of the family, friends and active list views passed in the constructor. The
        /// request and delete handlers below call it to reload a list after the server answers
        /// "Success".
        /// </summary>
        private ListViewManager ListViewManager;
        /// <summary>
        /// Sent as the Name or UserName form field by the delete and request handlers, and handed
        /// to every child window opened from here.
        /// </summary>
        public string userName;
        /// <summary>
        /// The friend or family item last clicked to open a conversation. SendButton_Click uses its
        /// Name key to reselect it after a message is sent.
        /// </summary>
        private ListViewItem selectedNode;

        /// <summary>
        /// Fires every 5000 ms. It is started in the constructor and on each conversation click,
        /// and stopped and started again after each send.
        /// </summary>
        private Timer messageTimer;

        /// <summary>
        /// Created once in the constructor with the web view, the input box and this form. It
        /// performs both sending and loading of messages.
        /// </summary>
        private MessageHelper messageHelper;

        /// <summary>
        /// Display text of the clicked friend or family member. While it is null or empty, sending
        /// and calling stop at a prompt.
        /// </summary>
        public string selectedRecipient { get; set; }
        /// <summary>
        /// Passed unchanged to the Groups window when that window is opened.
        /// </summary>
        private string groupName;
        /// <summary>
        /// Message endpoint used when a conversation is opened. Several methods declare a local
        /// variable of the same name, which hides this field inside them.
        /// </summary>
        private string phpUrl = "https://www.messenger-server.example/GetMessages.php";
        /// <summary>
        /// Key for the image cache files. A file written under one password cannot be read back
        /// under another, so the load methods fall back to a fresh download.
        /// </summary>
        private string encryptionPassword;
        /// <summary>
        /// One static client shared by every World instance and every request made here.
        /// EditProfileButton_Click creates a separate one for the profile window.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Passed through to LoadMessagesFromWorld on each conversation click. Nothing in this
        /// class changes it.
        /// </summary>
        private bool checkForNewMessages = true;
        /// <summary>
        /// Updated to the recipient's name after each conversation finishes loading.
        /// </summary>
        private string lastSelectedFriendName = null;
        private bool isAdjustingSelection = false;
        /// <summary>
        /// Lets the placeholder text in FriendsEmail be cleared on the first mouse click only, so
        /// later clicks keep what the user typed.
        /// </summary>
        private bool isFirstClick = true;
        /// <summary>
        /// InitializeComponent must run first, because every following line touches
        /// designer-created controls. ListViewManager and MessageHelper are built before the lists
        /// load and before the handlers that use them are attached.
        /// </summary>
        public World(string name, string encryptionPassword)
        {
            InitializeComponent();
            // Starts WebView2 initialization without awaiting it, so the constructor continues
            // while the runtime starts.
            InitializeWebView2();
            userName = name;
            this.encryptionPassword = encryptionPassword;
            UserNameTEXT.Text = name;
            // The manager keeps references to the three list views; the load calls below still
            // pass the list to fill explicitly.
            ListViewManager = new ListViewManager(FamilyListView, FriendsListView, ActiveATMListView);
            messageTimer = new Timer
            {
                Interval = 5000 // 5 Sekunden
            };
            // The helper receives the input box it reads message text from and the web view it
            // renders into.
            messageHelper = new MessageHelper(WebView21, userName, SendRichTextBox, this);
            ListViewManager.LoadFriendsAndRequests(FriendsListView, userName); // Load friends
            ListViewManager.LoadFamilyAndRequests(FamilyListView, userName); // Load family

            // Only left clicks are acted on in these handlers. Right clicks open the context menus
            // created below.
            FriendsListView.MouseClick += FriendsListView_MouseClick; // Event handler for mouse click
            FamilyListView.MouseClick += FamilyListView_MouseClick;
            // Each menu item acts on the list's currently selected item, not on the item under the
            // cursor.
            FriendsListView.ContextMenuStrip = new ContextMenuStrip();
            FriendsListView.ContextMenuStrip.Items.Add("Delete friend", null, DeleteFriend_Click);
            FamilyListView.ContextMenuStrip = new ContextMenuStrip();
            FamilyListView.ContextMenuStrip.Items.Add("Delete family member", null, DeleteFamilyMember_Click);
            // Marquee style gives an indeterminate animation, since send and load progress is not
            // measured. The speed value is milliseconds per animation update.
            ProgressBar.Style = ProgressBarStyle.Marquee;
            ProgressBar.MarqueeAnimationSpeed = 30;
            ProgressBar.Visible = false; // Hide it initially
            FormHelper.RegisterFormClosedEvent(this);
            messageTimer.Start();
            if (!string.IsNullOrEmpty(lastSelectedFriendName))
            {
                SetFocusOnFriend(lastSelectedFriendName);
                ListViewManager.LoadFriendAndFamilyNames();
            }

        }

        /// <summary>
        /// Asks for confirmation, posts Name and FriendName to the delete script, and treats only
        /// the exact reply "Success" as done. The comparison is ordinal, so differing case or
        /// trailing whitespace counts as an error and the reply is shown. On success the friend
        /// list is reloaded and the web view is emptied so the removed friend's conversation no
        /// longer shows.
        /// </summary>
        private async void DeleteFriend_Click(object sender, EventArgs e)
        {
            if (FriendsListView.SelectedItems.Count > 0)
            {
                // Only the first selected item is deleted, even if several are selected.
                var itemName = FriendsListView.SelectedItems[0].Text;

                // Hinzufügen einer Bestätigungsnachricht
                var dialogResult = MessageBox.Show($"Are you sure you want to delete the friend '{itemName}'?",
                                                   "Delete Friend",
                                                   MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Warning);

                if (dialogResult == DialogResult.Yes)
                {
                    // This local hides the messages endpoint field for the rest of the method.
                    string phpUrl = "https://www.messenger-server.example/DeleteFriend.php";
                    try
                    {
                        var postData = new Dictionary<string, string>
                        {
                            { "Name", userName },
                            { "FriendName", itemName }
                        };

                        var content = new FormUrlEncodedContent(postData);
                        var response = await httpClient.PostAsync(phpUrl, content);

                        var responseString = await response.Content.ReadAsStringAsync();
                        if (responseString == "Success")
                        {
                            MessageBox.Show($"The friend '{itemName}' has been deleted successfully.",
                                            "Success",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                            ListViewManager.LoadFriendsAndRequests(FriendsListView, userName);
                            // Empties the chat view so the deleted friend's messages do not remain
                            // on screen.
                            ClearWebViewContent();
                        }
                        else
                        {
                            MessageBox.Show($"Error deleting friend '{itemName}': {responseString}",
                                            "Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"An error occurred: {ex.Message}",
                                        "Error",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a friend.",
                                "No Friend Selected",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same flow as DeleteFriend_Click, but it sends a FamilyName field to the family delete
        /// script and reloads the family list on success.
        /// </summary>
        private async void DeleteFamilyMember_Click(object sender, EventArgs e)
        {
            if (FamilyListView.SelectedItems.Count > 0)
            {
                // Takes the first selected family item as the one to delete.
                var itemName = FamilyListView.SelectedItems[0].Text;

                // Hinzufügen einer Bestätigungsnachricht
                var dialogResult = MessageBox.Show($"Are you sure you want to delete the family member '{itemName}'?",
                                                   "Delete Family Member",
                                                   MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Warning);

                if (dialogResult == DialogResult.Yes)
                {
                    string phpUrl = "https://www.messenger-server.example/DeleteFamily.php";
                    try
                    {
                        var postData = new Dictionary<string, string>
                        {
                            { "Name", userName },
                            { "FamilyName", itemName }
                        };

                        var content = new FormUrlEncodedContent(postData);
                        var response = await httpClient.PostAsync(phpUrl, content);

                        var responseString = await response.Content.ReadAsStringAsync();
                        if (responseString == "Success")
                        {
                            MessageBox.Show($"The family member '{itemName}' has been deleted successfully.",
                                            "Success",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                            // Reloads the family list and then empties the chat view, matching the
                            // friend deletion.
                            ListViewManager.LoadFamilyAndRequests(FamilyListView, userName);
                            ClearWebViewContent();
                        }
                        else
                        {
                            MessageBox.Show($"Error deleting family member '{itemName}': {responseString}",
                                            "Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"An error occurred: {ex.Message}",
                                        "Error",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a family member.",
                                "No Family Member Selected",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Public so code outside this form can show the marquee while a long operation runs. It is
        /// hidden again only through HideProgressBar.
        /// </summary>
        public void ShowProgressBar()
        {
            ProgressBar.Visible = true;
        }

        public void HideProgressBar()
        {
            ProgressBar.Visible = false;
        }

        /// <summary>
        /// The returned task is ignored. Initialization errors are not observed here, and script
        /// calls made before it completes run against a view that is not ready yet.
        /// </summary>
        private void InitializeWebView2()
        {
            // Initialize WebView2
            WebView21.EnsureCoreWebView2Async(null);
        }

        /// <summary>
        /// Replaces the page body with nothing. The script's result task is not awaited, so the
        /// clearing can finish after this method returns.
        /// </summary>
        private void ClearWebViewContent()
        {
            // Clear the content of the WebView
            WebView21.ExecuteScriptAsync("document.body.innerHTML = '';");
        }

        /// <summary>
        /// Opens the profile editor with a fresh HttpClient and only hides this form. Its fields,
        /// lists and timer stay alive for when it is shown again.
        /// </summary>
        private void EditProfileButton_Click(object sender, EventArgs e)
        {
            HttpClient httpClient = new HttpClient();
            UserInfos2 UserInfosWindow = new UserInfos2(userName, httpClient);
            UserInfosWindow.UpdateUserInfos2(userName);
            UserInfosWindow.Show();
            this.Hide();
        }

        /// <summary>
        /// Builds a mailto URI with the typed address and percent-escaped subject and body. For
        /// example, spaces in the subject become %20 and the body's newlines become %0A.
        /// UseShellExecute lets the operating system pass the URI to the default mail handler;
        /// failures are reported in a message box.
        /// </summary>
        private void InviteButton_Click(object sender, EventArgs e)
        {
            try
            {
                string recipientEmail = FriendsEmail.Text;
                string subject = "Join - Dorrorel - the new instant messenger";
                string body = $"Hi, I'm Dorrorel, your new best friend and instant messenger. You can find me at:\n\nhttps://www.messenger-home.example";

                // The recipient is inserted as typed. Only subject and body are escaped.
                string mailtoLink = $"mailto:{recipientEmail}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}";

                Process.Start(new ProcessStartInfo(mailtoLink) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error when opening the default email client: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }


        /// <summary>
        /// Hides this form before opening the search console for the same user.
        /// </summary>
        private void SearchConsole_Click(object sender, EventArgs e)
        {
            this.Hide();
            WorldSearchConsole WorldSearchConsole = new WorldSearchConsole(userName);
            WorldSearchConsole.UpdateUserInfo(userName);
            WorldSearchConsole.BannerLoad(userName);
            WorldSearchConsole.Show();
        }
        /// <summary>
        /// Clears the placeholder only if the field is entered by mouse. Tabbing into the field
        /// leaves the placeholder text in place.
        /// </summary>
        private void FriendsEmail_MouseClick(object sender, MouseEventArgs e)
        {
            if (isFirstClick)
            {
                FriendsEmail.Text = string.Empty;
                isFirstClick = false; // Markiere, dass der erste Klick bereits stattgefunden hat
            }
        }

        /// <summary>
        /// Enter in the email field goes through PerformClick, so the invite runs on the same path
        /// as a button press.
        /// </summary>
        private void FriendsEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Prüfen ob die eingegebene Taste die Enter-Taste war
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true; // Verhindert, dass das Enter-Geräusch abgespielt wird
                InviteButton.PerformClick();
            }
        }

        /// <summary>
        /// Refuses to send without a recipient, awaits the send, and restarts the timer so the next
        /// tick comes a full interval after the send. It then reselects the recipient's item in
        /// whichever list holds its Name key. Any exception from these steps ends in one error box.
        /// </summary>
        private async void SendButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Prüfen, ob ein Freund oder Familienmitglied ausgewählt wurde
                if (string.IsNullOrEmpty(selectedRecipient))
                {
                    CustomMessageBox.Show("Please select a friend or family member to send a message to.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }

                // Sende die Nachricht
                await messageHelper.HandleSendButtonClick();

                // Timer neu starten
                messageTimer.Stop();
                // Stopping and then starting resets the 5000 ms countdown.
                messageTimer.Start();

                // Nach dem Senden der Nachricht bleibt der Fokus erhalten.
                // Der Benutzer kann direkt weiterhin seine Freunde anklicken.
                // Überprüfe nach der Nachricht, ob der Fokus in der richtigen ListView bleibt:

                if (selectedNode != null)
                {
                    // Wenn der ausgewählte Knoten in der Friends-Liste ist, bleibt der Fokus dort.
                    if (FriendsListView.Items.ContainsKey(selectedNode.Name))
                    {
                        // Clears the selection first so that only the current recipient ends up
                        // selected. The lookup is by item Name, not display Text.
                        FriendsListView.SelectedItems.Clear();
                        FriendsListView.Items[selectedNode.Name].Selected = true;
                        FriendsListView.Focus(); // Setze den Fokus auf die Friends ListView
                    }
                    // Wenn der ausgewählte Knoten in der Family-Liste ist, bleibt der Fokus dort.
                    else if (FamilyListView.Items.ContainsKey(selectedNode.Name))
                    {
                        // Family list fallback, used when the Name key is not found among the
                        // friends.
                        FamilyListView.SelectedItems.Clear();
                        FamilyListView.Items[selectedNode.Name].Selected = true;
                        FamilyListView.Focus(); // Setze den Fokus auf die Family ListView
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehler beim Senden der Nachricht
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        // Audio / Video Call
        private void AudioVideoCall_Click(object sender, EventArgs e)
        {
            // Prüfe, ob `selectedRecipient` gesetzt ist
            if (string.IsNullOrEmpty(selectedRecipient))
            {
                // Without a recipient no call window is created.
                CustomMessageBox.Show("First choose someone to call for.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // The call window is owned by this form, so it stays in front of it and closes along
            // with it.
            VidAudio2 vidAudioCall = new VidAudio2(userName, selectedRecipient);
            vidAudioCall.Owner = this;
            vidAudioCall.Show();
        }

        private void Groups_Click(object sender, EventArgs e)
        {
            // The window is hidden before the Groups form opens, and that form receives the
            // groupName field as it stands.
            this.Hide();
            Groups GroupsWindow = new Groups(userName, groupName);
            GroupsWindow.Owner = this;
            GroupsWindow.LoadProfileImage(userName);
            GroupsWindow.Show();
        }

        /// <summary>
        /// Enter sends the message instead of inserting a line break. Shift+Enter also produces the
        /// same Enter character here, so it sends as well.
        /// </summary>
        private void SendRichTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Prüfen ob die eingegebene Taste die Enter-Taste war
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true; // Verhindert, dass das Enter-Geräusch abgespielt wird
                // Called without await. SendButton_Click handles its own exceptions.
                SendButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Builds and shows a modal emoji picker. Each subfolder of Emojis becomes a bold header
        /// spanning all 17 columns, followed by rows of 40x40 thumbnails. Clicking a thumbnail
        /// inserts it into the message and closes the dialog.
        /// </summary>
        private void EmojisButton_Click(object sender, EventArgs e)
        {
            try
            {
                // If the Emojis folder is missing, or any file in it cannot be loaded as an image,
                // an exception is thrown and the whole dialog is abandoned with an error message.
                string emojisFolder = Path.Combine(Application.StartupPath, "Emojis");
                using (Form emojiDialog = new Form())
                {
                    emojiDialog.Text = "Emojis";
                    emojiDialog.Size = new Size(1060, 570);
                    emojiDialog.BackColor = Color.FromArgb(65, 65, 65);

                    TableLayoutPanel tableLayout = new TableLayoutPanel();
                    tableLayout.Dock = DockStyle.Fill;
                    tableLayout.AutoScroll = true;
                    tableLayout.Padding = new Padding(10);
                    tableLayout.BackColor = Color.FromArgb(65, 65, 65); // Setzt den Hintergrund auf Dunkelgrau

                    // Set up initial columns and rows
                    tableLayout.RowCount = 0; // Will be adjusted as we add categories and emojis
                    // Each row holds 17 thumbnails. The equal percent column styles added below
                    // give every column the same width.
                    tableLayout.ColumnCount = 17;  // Define number of columns

                    for (int i = 0; i < tableLayout.ColumnCount; i++)
                    {
                        tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60f)); // Equal width distribution
                    }

                    emojiDialog.Controls.Add(tableLayout);

                    // Gehe durch jeden Unterordner im Emojis-Verzeichnis
                    string[] folders = Directory.GetDirectories(emojisFolder);
                    int currentRow = 0;

                    foreach (string folder in folders)
                    {
                        string folderName = Path.GetFileName(folder);

                        // Add a header label for each emoji category
                        Label categoryLabel = new Label();
                        categoryLabel.Text = folderName;
                        categoryLabel.ForeColor = Color.White;
                        categoryLabel.AutoSize = true;
                        categoryLabel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold); // Bigger font for category title
                        categoryLabel.Margin = new Padding(0, 20, 0, 10);

                        // Add the category label to the table layout, spanning across all columns
                        tableLayout.Controls.Add(categoryLabel, 0, currentRow);
                        tableLayout.SetColumnSpan(categoryLabel, tableLayout.ColumnCount); // Span the label across all columns
                        // Rows are counted by hand, because each control is placed at an explicit
                        // row index.
                        currentRow++;

                        // Create a PictureBox for each emoji image found
                        string[] files = Directory.GetFiles(folder);
                        int totalColumns = tableLayout.ColumnCount; // Use TableLayoutPanel column count
                        // Rounds up, so a partial last row still gets a row. For example, 40 files
                        // give ceil(40/17) = 3 rows holding 17, 17 and 6 thumbnails.
                        int totalRows = (int)Math.Ceiling((double)files.Length / totalColumns);

                        for (int row = 0; row < totalRows; row++)
                        {
                            for (int col = 0; col < totalColumns; col++)
                            {
                                // Flat index into the file list. Row 2, column 5 gives 2*17+5 =
                                // 39, the last of 40 files.
                                int emojiIndex = row * totalColumns + col;

                                if (emojiIndex < files.Length)
                                {
                                    // Image.FromFile keeps the file locked until the image is
                                    // disposed. Copying into a new 40x40 Bitmap lets the original
                                    // be disposed while the thumbnail stays usable.
                                    using (Image originalEmojiImage = Image.FromFile(files[emojiIndex]))
                                    {
                                        // Scale the emoji to a smaller size, e.g., 40x40
                                        Image scaledEmojiImage = new Bitmap(originalEmojiImage, new Size(40, 40));

                                        PictureBox emojiPictureBox = new PictureBox();
                                        emojiPictureBox.Image = scaledEmojiImage;
                                        emojiPictureBox.Size = new Size(40, 40); // Smaller size for emojis
                                        emojiPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
                                        emojiPictureBox.Margin = new Padding(10); // Add spacing around emojis

                                        // Event-Handler, um das Emoji hinzuzufügen
                                        emojiPictureBox.Click += async (s, args) =>
                                        {
                                            // The helper receives the same scaled bitmap shown in
                                            // the picker. Closing the dialog returns control from
                                            // ShowDialog.
                                            await messageHelper.AddEmojiToMessage(scaledEmojiImage); // Verwenden der skalierten Emoji-Instanz
                                            emojiDialog.Close();
                                        };
                                        // Add the PictureBox to the table layout in the calculated position
                                        tableLayout.Controls.Add(emojiPictureBox, col, currentRow);
                                    }
                                }
                                else
                                {
                                    // Stops the partial last row once the files run out.
                                    break;
                                }
                            }
                            currentRow++;
                        }
                        // Leaves an empty row between categories. Following the example above, a
                        // category of 40 files uses 1 header row, 3 emoji rows and this gap, so 5
                        // rows in all.
                        currentRow++;
                        tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 70f)); // Adjust row height for title + emojis
                    }

                    // Show the emoji selection dialog
                    emojiDialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred while loading emojis: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Inserts the image of the clicked menu item. Senders that are not ToolStripMenuItem, and
        /// items without an image, are ignored. The returned task is not awaited.
        /// </summary>
        private void EmojiMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null && menuItem.Image != null)
            {
                messageHelper.AddEmojiToMessage(menuItem.Image);
            }
        }

        /// Loads Banner  ///
        public async Task BannerLoad(string name)
        {
            string phpUrl = "https://www.messenger-server.example/BannerLoad.php";

            // Cache layout is <app folder>\CachedMessages\Banners\<name>\<name>.enc. For example,
            // the name "anna" gives ...\Banners\anna\anna.enc.
            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "Banners", name);
            EnsureDirectoryExists(cacheFolder);

            string imageFilePath = Path.Combine(cacheFolder, name + ".enc");

            // An empty cache file also takes the download path: DecryptImage returns null, the
            // MemoryStream constructor throws, and the catch below downloads the banner again,
            // overwriting the file.
            if (File.Exists(imageFilePath))
            {
                try
                {
                    LoadEncryptedBanner(imageFilePath);
                }
                catch (Exception)
                {
                    // A cache that cannot be read (corrupt, or written under another password) is fetched again.
                    await DownloadAndSaveBanner(phpUrl, name, imageFilePath);
                }
            }
            else
            {
                await DownloadAndSaveBanner(phpUrl, name, imageFilePath);
            }
        }

        /// <summary>
        /// Decrypts the cache file and shows it. The decoded image is copied into a new Bitmap
        /// because an Image from FromStream needs its stream for its whole life. The copy lets both
        /// the stream and the decoded image be disposed here.
        /// </summary>
        private void LoadEncryptedBanner(string imageFilePath)
        {
            string encryptedImage = File.ReadAllText(imageFilePath);
            byte[] decryptedBytes = DecryptImage(encryptedImage);

            using (MemoryStream ms = new MemoryStream(decryptedBytes))
            using (Image image = Image.FromStream(ms))
            {
                BannerBox.Image = new Bitmap(image);
            }
        }

        /// <summary>
        /// Posts the name and expects base64 image text in the reply. Empty replies and the two
        /// sentinel replies leave the banner unchanged and write no cache. Invalid base64 or a
        /// failed write throws and is reported, and since the cache is written before the image is
        /// shown, a failed write also leaves the banner unchanged.
        /// </summary>
        private async Task DownloadAndSaveBanner(string phpUrl, string name, string imageFilePath)
        {
            try
            {
                var postData = new Dictionary<string, string> { { "Name", name } };
                var content = new FormUrlEncodedContent(postData);
                var response = await httpClient.PostAsync(phpUrl, content);

                if (response.IsSuccessStatusCode)
                {
                    string base64String = await response.Content.ReadAsStringAsync();

                    if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
                    {
                        byte[] decodedBytes = Convert.FromBase64String(base64String);
                        string encryptedBanner = EncryptImage(decodedBytes);
                        File.WriteAllText(imageFilePath, encryptedBanner);

                        using (MemoryStream ms = new MemoryStream(decodedBytes))
                        using (Image image = Image.FromStream(ms))
                        {
                            BannerBox.Image = new Bitmap(image);
                        }
                    }
                }
                else
                {
                    CustomMessageBox.Show("Failed to download banner.", "Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Returns null for null or empty input. Otherwise the bytes are turned into base64 first
        /// and then encrypted with the password. For example, bytes 01 02 03 become "AQID" before
        /// encryption.
        /// </summary>
        private string EncryptImage(byte[] imageBytes)
        {
            if (imageBytes == null || imageBytes.Length == 0)
            {
                return null;
            }

            // Konvertiere die Byte-Daten in einen Base64-String
            string base64String = Convert.ToBase64String(imageBytes);

            // Umschließe den Base64-String mit Ihrer Verschlüsselung
            return EncryptionHelper.EncryptString(base64String, encryptionPassword);
        }

        /// <summary>
        /// Reverses EncryptImage. A wrong password or damaged text makes the decrypt step or
        /// FromBase64String throw, and the load methods catch that.
        /// </summary>
        private byte[] DecryptImage(string encryptedImage)
        {
            if (string.IsNullOrEmpty(encryptedImage))
            {
                return null;
            }

            // Entschlüsseln des verschlüsselten Base64-Strings
            string decryptedBase64 = EncryptionHelper.DecryptString(encryptedImage, encryptionPassword);

            // Konvertieren des entschlüsselten Base64-Strings zurück in ein Byte-Array
            return Convert.FromBase64String(decryptedBase64);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so the whole cache
        /// path exists afterwards.
        /// </summary>
        private void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Decrypts the cached profile image and draws the overlay on top, stretched to the photo's
        /// size. For example, a 200x200 photo gets a 200x200 overlay. The result is a new bitmap,
        /// so it stays valid after the stream is closed and the decoded photo is disposed.
        /// </summary>
        private void LoadEncryptedProfileImage(string imageFilePath)
        {
            string encryptedImage = File.ReadAllText(imageFilePath);
            byte[] decryptedBytes = DecryptImage(encryptedImage);

            using (MemoryStream ms = new MemoryStream(decryptedBytes))
            {
                Image originalProfileImage = Image.FromStream(ms);
                Image overlayImage = Properties.Resources.ProfilBildOverlay;

                // Overlay-Bilder
                Bitmap combinedImage = new Bitmap(originalProfileImage.Width, originalProfileImage.Height);
                using (Graphics g = Graphics.FromImage(combinedImage))
                {
                    g.DrawImage(originalProfileImage, 0, 0, originalProfileImage.Width, originalProfileImage.Height); // Setzt das Originalprofilbild
                    g.DrawImage(overlayImage, 0, 0, originalProfileImage.Width, originalProfileImage.Height); // Zeichnet das Overlay-Bild
                }
                originalProfileImage.Dispose();

                UserPicBox.Image = combinedImage;
            }
        }

        /// <summary>
        /// Same compositing as LoadEncryptedProfileImage, but it works from bytes just downloaded,
        /// so it skips the decryption round trip.
        /// </summary>
        private void LoadDecodedProfileImage(byte[] decodedBytes)
        {
            using (MemoryStream ms = new MemoryStream(decodedBytes))
            {
                Image originalProfileImage = Image.FromStream(ms);
                Image overlayImage = Properties.Resources.ProfilBildOverlay;

                Bitmap combinedImage = new Bitmap(originalProfileImage.Width, originalProfileImage.Height);
                using (Graphics g = Graphics.FromImage(combinedImage))
                {
                    g.DrawImage(originalProfileImage, 0, 0, originalProfileImage.Width, originalProfileImage.Height);
                    g.DrawImage(overlayImage, 0, 0, originalProfileImage.Width, originalProfileImage.Height);
                }
                originalProfileImage.Dispose();
                UserPicBox.Image = combinedImage;
            }
        }

        /// <summary>
        /// Mirrors DownloadAndSaveBanner for the profile image: it writes the encrypted cache
        /// first, then shows the image from the bytes already decoded in memory.
        /// </summary>
        private async Task DownloadAndSaveProfileImage(string phpUrl, string name, string imageFilePath)
        {
            try
            {
                var postData = new Dictionary<string, string> { { "Name", name } };
                var content = new FormUrlEncodedContent(postData);
                var response = await httpClient.PostAsync(phpUrl, content);

                if (response.IsSuccessStatusCode)
                {
                    string base64String = await response.Content.ReadAsStringAsync();

                    if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
                    {
                        byte[] decodedBytes = Convert.FromBase64String(base64String);
                        string encryptedImage = EncryptImage(decodedBytes); // Hier wird das Bild verschlüsselt
                        File.WriteAllText(imageFilePath, encryptedImage); // Speichern der verschlüsselten Daten
                        LoadDecodedProfileImage(decodedBytes); // Laden des Bildes ohne erneutes Entschlüsseln
                    }
                }
                else
                {
                    CustomMessageBox.Show("Failed to download profile image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Cache file is &lt;app
        /// folder&gt;\CachedMessages\ProfilImage\&lt;name&gt;\&lt;name&gt;.enc. Any failure while
        /// reading it, including a wrong password, falls back to a fresh download that overwrites
        /// the file.
        /// </summary>
        public async Task LoadProfilImage(string name)
        {
            string phpUrl = "https://www.messenger-server.example/ImageLoad.php";

            string cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", "ProfilImage", name);
            EnsureDirectoryExists(cacheFolder);

            string imageFilePath = Path.Combine(cacheFolder, name + ".enc");

            if (File.Exists(imageFilePath))
            {
                try
                {
                    LoadEncryptedProfileImage(imageFilePath);
                }
                catch (Exception)
                {
                    await DownloadAndSaveProfileImage(phpUrl, name, imageFilePath);
                }
            }
            else
            {
                await DownloadAndSaveProfileImage(phpUrl, name, imageFilePath);
            }
        }

        /// <summary>
        /// Yes posts to the accept script. Any other result except Cancel posts to the decline
        /// script, so answering No removes the request. Only an exact "Success" reply reloads the
        /// friends list and clears the active list.
        /// </summary>
        private async void HandleFriendRequestClick(string friendRequestName)
        {
            // Display a confirmation dialog to accept or decline the friend request
            var result = CustomMessageBox.Show($"Do you want to accept the friend request from {friendRequestName}?", "Friend Request", MessageBoxButtons.YesNo, MessageBoxIcon.None);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            // Change the target PHP file based on the user's choice
            string phpUrl = result == DialogResult.Yes ? "https://www.messenger-server.example/AcceptRequest.php" : "https://www.messenger-server.example/DeleteRequest.php";

            try
            {
                var postData = new Dictionary<string, string>
        {
            { "UserName", userName },
            { "FriendName", friendRequestName }
        };

                var content = new FormUrlEncodedContent(postData);
                var response = await httpClient.PostAsync(phpUrl, content);

                var responseString = await response.Content.ReadAsStringAsync();
                if (responseString == "Success")
                {
                    ListViewManager.LoadFriendsAndRequests(FriendsListView, userName);

                    // Emptied after each successfully handled request, as is done after family
                    // requests and cancellations.
                    ActiveATMListView.Items.Clear();
                }
                else
                {
                    CustomMessageBox.Show($"Error processing friend request from '{friendRequestName}': {responseString}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Family counterpart of HandleFriendRequestClick. It sends FamilyName, and on success
        /// reloads the family list instead of the friends list.
        /// </summary>
        private async void HandleFamilyRequestClick(string familyRequestName)
        {
            // Display a confirmation dialog to accept or decline the family member request
            var result = CustomMessageBox.Show($"Do you want to accept the family member request from {familyRequestName}?", "Member Request", MessageBoxButtons.YesNo, MessageBoxIcon.None);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            // Change the target PHP file based on the user's choice
            string phpUrl = result == DialogResult.Yes ? "https://www.messenger-server.example/AcceptFamilyRequest.php" : "https://www.messenger-server.example/DeleteFamilyRequest.php";

            try
            {
                var postData = new Dictionary<string, string>
        {
            { "UserName", userName },
            { "FamilyName", familyRequestName }
        };

                var content = new FormUrlEncodedContent(postData);
                var response = await httpClient.PostAsync(phpUrl, content);

                var responseString = await response.Content.ReadAsStringAsync();
                if (responseString == "Success")
                {
                    ListViewManager.LoadFamilyAndRequests(FamilyListView, userName);

                    ActiveATMListView.Items.Clear();
                }
                else
                {
                    CustomMessageBox.Show($"Error processing family request from '{familyRequestName}': {responseString}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Only Yes goes ahead. The request counts as withdrawn only when the reply is exactly
        /// "SuccessSuccess". Any other text, even with different case, is shown as an error and the
        /// list stays as it is.
        /// </summary>
        private async void HandleFriendOutgoingRequestClick(string friendRequestName)
        {
            var result = CustomMessageBox.Show(
                $"Do you want to cancel the friend request to {friendRequestName}?",
                "Friend Request",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.None);

            if (result == DialogResult.No || result == DialogResult.Cancel)
            {
                return;
            }

            string phpUrl = "https://www.messenger-server.example/CancelRequest.php";

            try
            {
                var postData = new Dictionary<string, string>
    {
        { "UserName", userName },
        { "FriendName", friendRequestName }
    };

                var content = new FormUrlEncodedContent(postData);
                var response = await httpClient.PostAsync(phpUrl, content);

                var responseString = await response.Content.ReadAsStringAsync();
                // The expected reply differs from the "Success" checked by the accept and decline
                // handlers.
                if (responseString == "SuccessSuccess")
                {
                    ListViewManager.LoadFriendsAndRequests(FriendsListView, userName);
                    ActiveATMListView.Items.Clear();
                }
                else
                {
                    CustomMessageBox.Show($"Error canceling friend request to '{friendRequestName}': {responseString}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
        /// <summary>
        /// Withdraws an outgoing family request after a Yes. Success requires the exact reply text
        /// compared below; anything else is reported with the server's reply included.
        /// </summary>
        private async void HandleFamilyOutgoingRequestClick(string familyRequestName)
        {
            var result = CustomMessageBox.Show(
                $"Do you want to cancel the family request to {familyRequestName}?",
                "Member Request",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.None);

            if (result == DialogResult.No || result == DialogResult.Cancel)
            {
                return;
            }

            string phpUrl = "https://www.messenger-server.example/CancelFamilyRequest.php";

            try
            {
                var postData = new Dictionary<string, string>
    {
        { "UserName", userName },
        { "FamilyName", familyRequestName }
    };

                var content = new FormUrlEncodedContent(postData);
                var response = await httpClient.PostAsync(phpUrl, content);

                var responseString = await response.Content.ReadAsStringAsync();
                if (responseString == "SuccessSuccess removing from OutgoingFamilyRequest")
                {
                    ListViewManager.LoadFamilyAndRequests(FamilyListView, userName);
                    ActiveATMListView.Items.Clear();
                }
                else
                {
                    CustomMessageBox.Show($"Error canceling family member request to '{familyRequestName}': {responseString}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
        /// <summary>
        /// Matches on display Text, whereas SendButton_Click matches on the Name key. Friends are
        /// searched first, so a name found in both lists selects the friend entry. Existing
        /// selections are not cleared.
        /// </summary>
        private void SetFocusOnFriend(string friendName)
        {
            // Überprüfe in der FriendsListView nach dem Benutzer
            var friendItem = FriendsListView.Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == friendName);
            var familyItem = FamilyListView.Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == friendName);

            // Wenn der Freund in der FriendsListView gefunden wird, setze den Fokus dort
            if (friendItem != null)
            {
                friendItem.Selected = true;
                FriendsListView.Focus(); // Setze den Fokus auf die FriendsListView
            }
            // Wenn der Benutzer in der FamilyListView gefunden wird, setze den Fokus dort
            else if (familyItem != null)
            {
                familyItem.Selected = true;
                FamilyListView.Focus(); // Setze den Fokus auf die FamilyListView
            }
        }

        // Gemeinsamer Teil des Codes für Klick-Handler
        private async void HandleListViewClick(ListViewItem item)
        {
            if (item.Tag == null) return; // Sicherstellen, dass der Tag-Inhalt nicht null ist.

            // The tag prefix picks the action. The prefixes cannot shadow one another: a tag
            // beginning "FriendRequest_" does not start with "Friend_", because the character
            // after "Friend" is 'R'.
            string tag = item.Tag.ToString();

            // Prüfung des Tags zur Entscheidung, welche Funktion aufgerufen wird.
            if (tag.StartsWith("Friend_") || tag.StartsWith("FamilyMember_")) // Für Freunde oder Familienmitglieder
            {
                // Recipient and node are set before the awaits, so the send and call buttons use
                // this person even while messages are still loading.
                selectedRecipient = item.Text;
                selectedNode = item; // Speichere das ausgewählte Listenelement

                // Uses the messages endpoint field, because this method declares no local of that
                // name.
                await messageHelper.LoadMessagesFromWorld(this.phpUrl, selectedRecipient, checkForNewMessages);
                messageTimer.Start();
                ListViewManager.UpdateYouGotMailStatus(selectedRecipient, userName);

                // Updated only after loading and the mail status update complete without an
                // exception.
                lastSelectedFriendName = selectedRecipient; // Speichern des letzten Namens

            }
            else if (tag.StartsWith("FriendRequest_"))
            {
                // Request handlers are async void and not awaited. They show their own dialogs and
                // report their own errors.
                HandleFriendRequestClick(item.Text);
            }
            else if (tag.StartsWith("FamilyRequest_"))
            {
                HandleFamilyRequestClick(item.Text);
            }
            else if (tag.StartsWith("OutgoingRequest_"))
            {
                HandleFriendOutgoingRequestClick(item.Text);
            }
            else if (tag.StartsWith("OutgoingFamilyRequest_"))
            {
                HandleFamilyOutgoingRequestClick(item.Text);
            }
            else
            {
                // Fehlerfall: keine passende Tag gefunden.
                CustomMessageBox.Show("Error: Tag does not match any recognized prefix.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                // Debug.WriteLine is compiled only into debug builds, so release builds show just
                // the message box.
                Debug.WriteLine($"Unrecognized Tag value: {tag}");
            }
        }

        /// <summary>
        /// Acts only on a left click that lands on an item. GetItemAt returns null over empty
        /// space, and that click is ignored.
        /// </summary>
        private void FriendsListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListView listView = (ListView)sender;
                ListViewItem item = listView.GetItemAt(e.X, e.Y);

                if (item != null)
                {
                    HandleListViewClick(item);
                }
            }
        }

        /// <summary>
        /// Identical to FriendsListView_MouseClick. Both lists share one dispatch through
        /// HandleListViewClick.
        /// </summary>
        private void FamilyListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListView listView = (ListView)sender;
                ListViewItem item = listView.GetItemAt(e.X, e.Y);

                if (item != null)
                {
                    HandleListViewClick(item);
                }
            }
        }
        /// <summary>
        /// Plain data holder with string fields for a user record. Friends, Groups and Family are
        /// single strings, not collections.
        /// </summary>
        public class User
        {
            public string Friends { get; set; }
            public string Groups { get; set; }
            public string Family { get; set; }
            public string UserName { get; set; }
            public string Image { get; set; }
        }

        /// <summary>
        /// Plain message record. Timestamp is kept as a string and is never parsed in this class.
        /// </summary>
        public class Message
        {
            public string Timestamp { get; set; }
            public string Sender { get; set; }
            public string MessageText { get; set; }

        }
    }
}
