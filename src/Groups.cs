/*
 * Drives a window where the user picks a group, then a category, and then sees that category's
 * chat in a WebView2 through GroupMessageHelper. Selecting a group stores groupName, clears
 * categoryName, stops the helper's timer and reloads the category list. Selecting a category loads
 * its messages and then starts the timer. Server calls share one HttpClient, and each failure is
 * reported in a message box rather than thrown. Moving to another window stops the timer and hides
 * this one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Dorrorel
{
    /// <summary>
    /// The user's groups with their categories, and the chat of the selected category.
    /// </summary>
    public partial class Groups : Form
    {
        // GroupMessageHelper reads and writes the current group and category here.
        public string groupName;
        /// <summary>
        /// Stays null until a category is selected, and goes back to null whenever another group is
        /// selected. Sending needs both names.
        /// </summary>
        public string categoryName;
        private string userName;
        /// <summary>
        /// This is static, so every Groups window shares it. The Back button passes it to World.
        /// </summary>
        private static string encryptionPassword;
        /// <summary>
        /// One static client is shared by all requests from every Groups window.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        private GroupMessageHelper groupMessageHelper;

        /// <summary>
        /// One entry of the group list reply. Image holds base64 image data or is empty.
        /// </summary>
        public class Group
        {
            public string GroupName { get; set; }
            public List<string> Members { get; set; }
            public string Image { get; set; }
        }

        public class Data
        {
            public List<Group> Groups { get; set; }
        }

        /// <summary>
        /// The groupName argument goes only to the helper. This constructor leaves the groupName
        /// field untouched.
        /// </summary>
        public Groups(string userName, string groupName)
        {
            InitializeComponent();
            this.userName = userName;
            UserNameTEXT.Text = userName;
            // Group pictures are added later, keyed by group name, and shown at 40 × 40.
            GroupsListView.SmallImageList = new ImageList { ImageSize = new Size(40, 40), ColorDepth = ColorDepth.Depth32Bit };
            // The helper must exist before the selection handlers are attached, because they call
            // StopTimer, LoadMessagesFromWorld and StartTimer on it.
            groupMessageHelper = new GroupMessageHelper(WebView21, userName, groupName, null, SendRichTextBox, this);
            GroupsListView.ItemSelectionChanged += GroupsListView_ItemSelectionChanged;
            CategoriesListView.ItemSelectionChanged += CategoriesListView_ItemSelectionChanged;
            // Groups are fetched when the form loads, not in the constructor.
            this.Load += Groups_Load;
            FormHelper.RegisterFormClosedEvent(this);
        }

        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password;
        }

        /// <summary>
        /// Event handlers must be async void. LoadGroups catches its own errors, so no exception
        /// leaves this handler.
        /// </summary>
        private async void Groups_Load(object sender, EventArgs e)
        {
            await LoadGroups();
        }

        /// <summary>
        /// ProgressBar has the same bounds as SendRichTextBox and sits in front of it, so showing
        /// it covers the input box.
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
        /// Lists the user's groups; the group this window was opened with is selected again.
        /// </summary>
        public async Task LoadGroups()
        {
            try
            {
                // Escaping keeps spaces or '&' in the name from breaking the query: "Ann & Bo" is
                // sent as "Ann%20%26%20Bo".
                string response = await httpClient.GetStringAsync("https://www.groupportal.example/GetGroups.php?userName=" + Uri.EscapeDataString(userName));
                var settings = new JsonSerializerSettings();
                settings.Converters.Add(new MemberResponseConverter("member"));
                Data data = JsonConvert.DeserializeObject<Data>(response, settings);

                // The current group is read before the list is rebuilt. Reselecting it below
                // raises GroupsListView_ItemSelectionChanged, which loads that group's categories
                // again.
                string openGroup = groupName;
                GroupsListView.Items.Clear();
                foreach (Group group in data.Groups)
                {
                    // Groups without a picture fall back to a built-in image. The key matches the
                    // item's ImageKey on the next line.
                    GroupsListView.SmallImageList.Images.Add(group.GroupName, string.IsNullOrEmpty(group.Image) ? Properties.Resources.FoxExample : DecodeImage(group.Image));
                    // Naming the item after its group lets ContainsKey and Items[openGroup] find
                    // it. With two groups of the same name, the lookup finds the first.
                    GroupsListView.Items.Add(new ListViewItem(group.GroupName) { Name = group.GroupName, ImageKey = group.GroupName });
                }
                if (openGroup != null && GroupsListView.Items.ContainsKey(openGroup))
                {
                    GroupsListView.Items[openGroup].Selected = true;
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error fetching Groups: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private async void GroupsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The event also fires for the item being deselected, and those calls are ignored
            // here.
            if (e.IsSelected)
            {
                groupName = e.Item.Text;
                categoryName = null;
                // The timer stays stopped until a category of the new group is selected, which
                // starts it again.
                groupMessageHelper.StopTimer();
                await LoadCategories();
            }
        }

        public async Task LoadCategories()
        {
            try
            {
                var postData = new Dictionary<string, string> { { "GroupName", groupName } };
                var response = await httpClient.PostAsync("https://www.groupportal.example/GetGroupCategories.php", new FormUrlEncodedContent(postData));
                // The reply must be a JSON array of category names. The list is cleared only after
                // the reply parses, so a failed request keeps the old entries.
                var categories = JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
                CategoriesListView.Items.Clear();
                foreach (string category in categories)
                {
                    CategoriesListView.Items.Add(new ListViewItem(category) { Name = category });
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error fetching categories: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private async void CategoriesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                categoryName = e.Item.Text;
                // The timer starts only after the messages for the chosen category and group have
                // finished loading.
                await groupMessageHelper.LoadMessagesFromWorld("https://www.groupchat.example/DownloadGroupChannelMessage.php", categoryName, groupName);
                groupMessageHelper.StartTimer();
            }
        }

        private async void AddCategoryButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                CustomMessageBox.Show("Please select a group first.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            string newCategory = await CustomInputDialog.Show("Name of the new category:");
            // An empty or whitespace name ends the action without a message.
            if (string.IsNullOrWhiteSpace(newCategory))
            {
                return;
            }

            try
            {
                var postData = new Dictionary<string, string>
                {
                    { "GroupName", groupName },
                    { "CategoryName", newCategory },
                    { "UserName", userName }
                };
                var response = await httpClient.PostAsync("https://www.groupportal.example/AddGroupCategory.php", new FormUrlEncodedContent(postData));
                string responseString = await response.Content.ReadAsStringAsync();
                // Only the exact reply "Success" reloads the list. Any other reply text is shown
                // to the user.
                if (responseString == "Success")
                {
                    await LoadCategories();
                }
                else
                {
                    CustomMessageBox.Show($"Error adding category '{newCategory}': {responseString}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private async void SendButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(categoryName))
            {
                CustomMessageBox.Show("Please select a group and a category first.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            await groupMessageHelper.HandleSendButtonClick();
        }

        private void SendRichTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Marking Enter handled keeps the newline out of the text box. Enter then sends,
                // just like the button.
                e.Handled = true;
                SendButton_Click(sender, e);
            }
        }

        public async Task LoadProfileImage(string name)
        {
            try
            {
                var postData = new Dictionary<string, string> { { "Name", name } };
                var response = await httpClient.PostAsync("https://www.groupportal.example/ImageLoad.php", new FormUrlEncodedContent(postData));
                string base64String = await response.Content.ReadAsStringAsync();
                // The reply is either base64 image data or one of the two marker texts checked
                // here. Only image data replaces the picture.
                if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
                {
                    // Copying into a new Bitmap gives a surface that Graphics.FromImage can draw
                    // on, which it cannot do for indexed images such as some GIFs.
                    Bitmap profileImage = new Bitmap(DecodeImage(base64String));
                    using (Graphics g = Graphics.FromImage(profileImage))
                    {
                        // The overlay is stretched over the whole picture, whatever its size.
                        g.DrawImage(Properties.Resources.ProfilBildOverlay, 0, 0, profileImage.Width, profileImage.Height);
                    }
                    UserPicBox.Image = profileImage;
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private static Image DecodeImage(string base64String)
        {
            // The MemoryStream is left open because GDI+ needs the stream for as long as the Image
            // is in use.
            return Image.FromStream(new MemoryStream(Convert.FromBase64String(base64String)));
        }

        /// <summary>
        /// Every window switch stops the chat timer first, then hides this form and shows the new
        /// one.
        /// </summary>
        private void OpenWindow(Form window)
        {
            groupMessageHelper.StopTimer();
            this.Hide();
            window.Show();
        }

        private void SearchGroupsButton_Click(object sender, EventArgs e)
        {
            OpenWindow(new GroupSearchConsole(userName, groupName));
        }

        private void MembersButton_Click(object sender, EventArgs e)
        {
            GroupMemberConsole memberConsole = new GroupMemberConsole(userName, groupName);
            memberConsole.LoadProfileImage(userName);
            OpenWindow(memberConsole);
        }

        private async void NewGroupButton_Click(object sender, EventArgs e)
        {
            string newGroup = await CustomInputDialog.Show("Name of the new group:");
            if (!string.IsNullOrWhiteSpace(newGroup))
            {
                // New groups and edits both open GroupInfos2. The only difference is the group
                // name passed in.
                OpenWindow(new GroupInfos2(userName, newGroup));
            }
        }

        private void EditGroupButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                CustomMessageBox.Show("Please select a group first.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            OpenWindow(new GroupInfos2(userName, groupName));
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            // World receives the static password that Login stored through SetEncryptionPassword.
            World world = new World(userName, encryptionPassword);
            world.LoadProfilImage(userName);
            world.BannerLoad(userName);
            OpenWindow(world);
        }
    }
}
