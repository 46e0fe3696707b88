using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Dorrorel
{
    /// <summary>
    /// Finds people and sends them friend or family requests.
    /// </summary>
    public partial class WorldSearchConsole : Form
    {
        private string userName;
        private static string encryptionPassword;
        private static readonly HttpClient httpClient = new HttpClient();
        private bool isSearchTextBoxFirstClick = true;

        public class UserInfo
        {
            public string Name { get; set; }
            public string Image { get; set; }
        }

        public WorldSearchConsole(string userName)
        {
            InitializeComponent();
            this.userName = userName;
            SearchResultsListView.SmallImageList = new ImageList { ImageSize = new Size(40, 40), ColorDepth = ColorDepth.Depth32Bit };
            SearchResultsListView.ItemSelectionChanged += SearchResultsListView_ItemSelectionChanged;
            FormHelper.RegisterFormClosedEvent(this);
        }

        public static void SetEncryptionPassword(string password)
        {
            encryptionPassword = password;
        }

        public async Task UpdateUserInfo(string name)
        {
            UserNameTEXT.Text = name;
            UserPicBox.Image = await LoadImage("https://www.messenger-server.example/ImageLoad.php", name) ?? UserPicBox.Image;
        }

        public async Task BannerLoad(string name)
        {
            BannerBox.Image = await LoadImage("https://www.messenger-server.example/BannerLoad.php", name);
        }

        /// <summary>
        /// Posts the name and decodes the base64 picture of the reply; null when there is none.
        /// </summary>
        private async Task<Image> LoadImage(string phpUrl, string name)
        {
            try
            {
                var postData = new Dictionary<string, string> { { "Name", name } };
                var response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
                string base64String = await response.Content.ReadAsStringAsync();
                if (string.IsNullOrEmpty(base64String) || base64String == "0 results" || base64String == "Invalid input.")
                {
                    return null;
                }
                return Image.FromStream(new MemoryStream(Convert.FromBase64String(base64String)));
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return null;
            }
        }

        private void SearchTextBox_Click(object sender, EventArgs e)
        {
            if (isSearchTextBoxFirstClick)
            {
                SearchTextBox.Text = "";
                isSearchTextBoxFirstClick = false;
            }
        }

        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                Search_Click(sender, e);
            }
        }

        private async void Search_Click(object sender, EventArgs e)
        {
            SearchResultsListView.Items.Clear();
            DetailsListView.Items.Clear();
            string searchText = SearchTextBox.Text;

            if (string.IsNullOrWhiteSpace(searchText))
            {
                CustomMessageBox.Show("Enter something!", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (searchText.Length < 3)
            {
                CustomMessageBox.Show("Search term must be at least 3 characters long.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            foreach (char c in searchText)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    CustomMessageBox.Show("Search term must contain only letters and numbers.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }

            try
            {
                var response = await httpClient.GetAsync($"https://www.messenger-server.example/SearchConsole.php?search={searchText}&username={Uri.EscapeDataString(userName)}");
                var jsonResponse = JsonConvert.DeserializeObject<Dictionary<string, object>>((await response.Content.ReadAsStringAsync()).Trim());
                if (jsonResponse["status"].ToString() == "success")
                {
                    DisplaySearchResults(JsonConvert.DeserializeObject<List<UserInfo>>(jsonResponse["data"].ToString()));
                }
                else
                {
                    string message = jsonResponse.ContainsKey("message") ? jsonResponse["message"].ToString() : $"Nothing found for: {searchText}";
                    CustomMessageBox.Show(message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"Error while processing server response: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private void DisplaySearchResults(List<UserInfo> results)
        {
            foreach (var result in results)
            {
                Image image = string.IsNullOrEmpty(result.Image) ? Properties.Resources.FoxExample : Image.FromStream(new MemoryStream(Convert.FromBase64String(result.Image)));
                SearchResultsListView.SmallImageList.Images.Add(result.Name, image);
                SearchResultsListView.Items.Add(new ListViewItem(result.Name) { Name = result.Name, ImageKey = result.Name });
            }
        }

        private async void SearchResultsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (!e.IsSelected)
            {
                return;
            }
            string selectedUserName = e.Item.Text;
            try
            {
                var postData = new Dictionary<string, string> { { "UserName", selectedUserName } };
                var response = await httpClient.PostAsync("https://www.messenger-server.example/GetUserDetails.php", new FormUrlEncodedContent(postData));
                if (!response.IsSuccessStatusCode)
                {
                    CustomMessageBox.Show($"Failed to retrieve details for {selectedUserName}.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
                var details = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                DetailsListView.Items.Clear();
                foreach (var detail in details)
                {
                    DetailsListView.Items.Add($"{detail.Key}: {detail.Value}");
                }
                BannerBox2.Image = await LoadImage("https://www.messenger-server.example/BannerLoad.php", selectedUserName);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private async void FriendRequestButton_Click(object sender, EventArgs e)
        {
            await SendRequest("https://www.messenger-server.example/SendFriendRequest.php", "FriendName", "friend");
        }

        private async void FamilyRequestButton_Click(object sender, EventArgs e)
        {
            await SendRequest("https://www.messenger-server.example/SendFamilyRequest.php", "FamilyName", "family");
        }

        private async Task SendRequest(string phpUrl, string nameField, string kind)
        {
            if (SearchResultsListView.SelectedItems.Count == 0)
            {
                CustomMessageBox.Show("Please select a person from the search results.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            string selectedUserName = SearchResultsListView.SelectedItems[0].Text;
            try
            {
                var postData = new Dictionary<string, string>
                {
                    { "UserName", userName },
                    { nameField, selectedUserName }
                };
                var response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
                string responseString = await response.Content.ReadAsStringAsync();
                if (responseString == "Success")
                {
                    CustomMessageBox.Show($"A {kind} request has been sent to {selectedUserName}.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    CustomMessageBox.Show($"Error sending the {kind} request to '{selectedUserName}': {responseString}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            this.Hide();
            World world = new World(userName, encryptionPassword);
            world.LoadProfilImage(userName);
            world.BannerLoad(userName);
            world.Show();
        }
    }
}
