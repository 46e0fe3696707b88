/*
 * Lets a signed-in user browse their own groups, search for other users, view details for either,
 * and send or cancel group invitations, all through HTTP calls on one shared HttpClient. The
 * constructor sets up the four list views and starts an asynchronous load that fills
 * GroupsListView with each group's name and decoded base64 icon. Selecting a group fetches its
 * details and banner, a validated search fills SearchResultsListView, and selecting a result
 * fetches that user's details and banner. Invite and cancel both read the texts of the selected
 * user and the selected group, so both lists need a selection first. Each operation catches its
 * own errors and reports them in a message box instead of letting them escape the event handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Dorrorel.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Dorrorel.Groups;

namespace Dorrorel
{
    public partial class GroupMemberConsole : Form
    {
        /// <summary>
        /// Signed-in user's name; it is escaped into the group and search queries and handed back
        /// to the Groups form on Back.
        /// </summary>
        private string userName;
        /// <summary>
        /// Only passed on to the Groups form when going back; nothing here reads it for requests.
        /// </summary>
        private string groupName;
        /// <summary>
        /// Filled by FetchGroups from the "groups" array of the response, or reset to an empty list
        /// when that call fails.
        /// </summary>
        private List<Group> groups;
        private ListViewManager ListViewManager;

        /// <summary>
        /// Static, so every instance of this form and every request shares one client instead of
        /// opening new connections per call.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Shape FetchGroups deserializes each entry of the "groups" array into; Image holds base64
        /// text like the group icons.
        /// </summary>
        public class Group
        {
            public string GroupName { get; set; }
            public List<string> Members { get; set; }
            public string Image { get; set; }
        }

        private bool isFirstClick = true;
        /// <summary>
        /// Makes the first click on the search box clear its placeholder text, and only that first
        /// click.
        /// </summary>
        private bool isSearchTextBoxFirstClick = true;

        public class ResultRow
        {
            public string GroupName { get; set; }
            public string Image { get; set; }
            public string Name { get; set; }
        }


        /// <summary>
        /// InitializeComponent must run first because every control touched below is created there.
        /// </summary>
        public GroupMemberConsole(string userName, string groupName)
        {
            InitializeComponent();
            this.userName = userName;
            this.groupName = groupName;


            groups = new List<Group>();
            // Shown in a box the designer makes disabled and read-only, so the user cannot edit
            // it.
            UserNameTEXT.Text = userName;

            //ListViewGroupresultsDetails
            ListViewGroupresultsDetails.View = View.List;
            // The line above switches from the designer's Details view to List, so each item is a
            // single line of text.
            ListViewGroupresultsDetails.BackColor = Color.White;
            ListViewGroupresultsDetails.ForeColor = Color.Black;
            ListViewGroupresultsDetails.GridLines = false;
            ListViewGroupresultsDetails.FullRowSelect = true;

            //ListViewMemberResultsDetails
            ListViewMemberResultsDetails.View = View.List;
            ListViewMemberResultsDetails.BackColor = Color.White;
            ListViewMemberResultsDetails.ForeColor = Color.Black;
            ListViewMemberResultsDetails.GridLines = false;
            ListViewMemberResultsDetails.FullRowSelect = true;

            //GroupsListView
            GroupsListView.View = View.List;
            // A fresh ImageList is required before AddGroupToListView can add icons to it by key.
            GroupsListView.SmallImageList = new ImageList();
            // Every icon is scaled to 40 by 40 pixels in the list, whatever the decoded image's
            // size.
            GroupsListView.SmallImageList.ImageSize = new Size(40, 40); // Set the size of the icons
            GroupsListView.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            GroupsListView.BackColor = Color.White;
            GroupsListView.ForeColor = Color.Black;
            GroupsListView.GridLines = false;
            GroupsListView.FullRowSelect = true;


            //SearchResultsListView
            SearchResultsListView.View = View.List;
            // DisplaySearchResults relies on this list existing; it only rebuilds one if it has
            // become null.
            SearchResultsListView.SmallImageList = new ImageList();
            SearchResultsListView.SmallImageList.ImageSize = new Size(40, 40); // Set the size of the icons
            SearchResultsListView.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            SearchResultsListView.BackColor = Color.White;
            SearchResultsListView.ForeColor = Color.Black;
            SearchResultsListView.GridLines = false;
            SearchResultsListView.FullRowSelect = true;

            // Not awaited: the constructor returns and the groups appear once the network call
            // finishes.
            LoadListViewData();
            // Subscribing here means selection events fire only from user interaction with items
            // added by the load above.
            GroupsListView.ItemSelectionChanged += GroupsListView_ItemSelectionChanged;
            SearchResultsListView.ItemSelectionChanged += SearchResultsListView_ItemSelectionChanged;

            FormHelper.RegisterFormClosedEvent(this);
        }




        /// <summary>
        /// FetchData returns null on any failure, so a failed fetch shows its own error and then
        /// this second one.
        /// </summary>
        private async void LoadListViewData()
        {
            var data = await FetchData();
            if (data != null && data.Groups != null)
            {
                foreach (var group in data.Groups)
                {
                    // Each group is added in the order the response lists them, because
                    // AddGroupToListView finishes synchronously.
                    AddGroupToListView(group);
                }
            }
            else
            {
                CustomMessageBox.Show("Error fetching Data.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Left clicks only; the banner load is awaited before the details request starts, so the
        /// two run one after the other.
        /// </summary>
        private async void GroupsListView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var selectedNode = e.Node;
                if (selectedNode != null)
                {
                    string selectedGroupName = selectedNode.Text;
                    await LoadBanner(selectedGroupName);
                    await ShowAdditionalDetails(selectedGroupName);
                }
            }
        }

        /// <summary>
        /// ItemSelectionChanged also fires for the item losing selection; the IsSelected check
        /// keeps only the newly selected one.
        /// </summary>
        private async void GroupsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                string selectedGroupName = e.Item.Text;
                // Started without await, so the banner request runs alongside the details request
                // below.
                LoadBanner(selectedGroupName);
                await ShowAdditionalDetails(selectedGroupName);
            }
        }


        /// <summary>
        /// Clears the placeholder "Search our database..." once; after that the user's own text is
        /// never wiped by clicking.
        /// </summary>
        private void SearchTextBox_Click(object sender, EventArgs e)
        {
            if (isSearchTextBoxFirstClick)
            {
                SearchTextBox.Text = "";
                isSearchTextBoxFirstClick = false;
            }
        }


        /// <summary>
        /// Thin wrapper so callers can await the banner update for the group's BannerBox.
        /// </summary>
        private async Task LoadBanner(string groupName)
        {
            await BannerLoad(groupName);
        }



        /// <summary>
        /// Runs only for the newly selected search result; its text is the user name sent to the
        /// details request.
        /// </summary>
        private async void SearchResultsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                string selectedUserName = e.Item.Text;
                await ShowAdditionalDetailsMembers(selectedUserName);
            }
        }

        /// <summary>
        /// Replaces the member details list with one "Key: Value" line per entry, e.g.
        /// {"City":"Bern"} becomes "City: Bern".
        /// </summary>
        private void AddDetailsToListView(Dictionary<string, string> userDetails)
        {
            ListViewMemberResultsDetails.Items.Clear();

            foreach (var detail in userDetails)
            {
                var item = new ListViewItem($"{detail.Key}: {detail.Value}");
                ListViewMemberResultsDetails.Items.Add(item);
            }
        }


        /// <summary>
        /// Takes the Group type nested in Groups, not this form's own Group class; the group name
        /// doubles as the image key.
        /// </summary>
        private async void AddGroupToListView(Groups.Group group)
        {
            var groupItem = new ListViewItem(group.GroupName);

            Image groupImage;

            // An empty or missing Image field, or one that fails to decode, falls back to the
            // bundled fox picture.
            if (!string.IsNullOrEmpty(group.Image))
            {
                groupImage = await FetchGroupImage(group.Image);
                if (groupImage != null)
                {
                    Console.WriteLine($"Image fetched successfully for group {group.GroupName}.");
                }
                else
                {
                    groupImage = Dorrorel.Properties.Resources.FoxExample;
                }
            }
            else
            {
                groupImage = Dorrorel.Properties.Resources.FoxExample;
            }

            // Because of the fallbacks above groupImage is set here in every path, so each item
            // gets an icon keyed by its group name.
            if (groupImage != null)
            {
                GroupsListView.SmallImageList.Images.Add(group.GroupName, groupImage);
                groupItem.ImageKey = group.GroupName;
            }

            GroupsListView.Items.Add(groupItem);
        }

        /// <summary>
        /// Contains no await, so it completes synchronously; a bad base64 string or unreadable
        /// image data lands in the catch.
        /// </summary>
        private async Task<Image> FetchGroupImage(string base64Image)
        {
            try
            {
                byte[] imageBytes = Convert.FromBase64String(base64Image);
                using (MemoryStream ms = new MemoryStream(imageBytes))
                using (Image image = Image.FromStream(ms))
                {
                    // GDI+ needs the source stream open for the life of an image read from it;
                    // copying into a new Bitmap lets the stream and source image be disposed.
                    return new Bitmap(image);
                }
            }
            catch (Exception ex)
            {
                // A failed decode is shown to the user and returns null, which makes the caller
                // use the fallback picture.
                CustomMessageBox.Show($"Error fetching image: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return null;
            }
        }



        


        // Event handler for Enter key on the form
        private void GroupSearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs exactly the same validation and search as the Search button;
            // SuppressKeyPress keeps the key from reaching the focused control.
            if (e.KeyCode == Keys.Enter)
            {

                // Suppress the default "ding" sound
                e.SuppressKeyPress = true;

                // Trigger the Search_Click method
                Search_Click(sender, e);

            }
        }









        /// <summary>
        /// Any char.IsLetterOrDigit character passes, including Unicode letters such as 'ä';
        /// spaces, commas and punctuation fail, and an empty string returns true.
        /// </summary>
        private bool IsAlphaNumeric(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }




        /// <summary>
        /// Rebuilds both the items and the icons, so results from an earlier search never mix with
        /// these.
        /// </summary>
        private void DisplaySearchResults(List<WorldSearchConsole.UserInfo> results)
        {
            SearchResultsListView.Items.Clear();
            SearchResultsListView.SmallImageList?.Images.Clear();

            // Only true if the image list was set to null elsewhere; the rebuilt list starts with
            // one fallback image at index 0.
            if (SearchResultsListView.SmallImageList == null)
            {
                SearchResultsListView.SmallImageList = new ImageList();
                SearchResultsListView.SmallImageList.ImageSize = new Size(40, 40); // Setzen der Größe der Icons
                SearchResultsListView.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
                SearchResultsListView.SmallImageList.Images.Add(Dorrorel.Properties.Resources.FoxExample);
            }

            // Exactly one image is added per result, which keeps each result's icon at the last
            // index; invalid base64 throws out to Search_Click's outer catch.
            foreach (var result in results)
            {

                byte[] imageBytes = null;
                if (!string.IsNullOrEmpty(result.Image))
                {
                    imageBytes = Convert.FromBase64String(result.Image);
                }

                Image groupImage = null;

                if (imageBytes != null && imageBytes.Length > 0)
                {
                    using (MemoryStream ms = new MemoryStream(imageBytes))
                    using (Image image = Image.FromStream(ms))
                    {
                        groupImage = new Bitmap(image);
                        SearchResultsListView.SmallImageList.Images.Add(groupImage);
                    }
                }
                else
                {
                    SearchResultsListView.SmallImageList.Images.Add(Dorrorel.Properties.Resources.FoxExample);
                }

                // Count - 1 is the image just added: with three results and a list emptied above,
                // the icons get indexes 0, 1 and 2; with the rebuilt list they get 1, 2 and 3.
                var item = new ListViewItem
                {
                    Text = result.Name,
                    ImageIndex = SearchResultsListView.SmallImageList.Images.Count - 1
                };

                SearchResultsListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Clears the visible groups, refreshes the groups field, then starts a second fetch that
        /// re-adds the items.
        /// </summary>
        private async void ReloadListView()
        {
            GroupsListView.Items.Clear();
            await FetchGroups();
            LoadListViewData();
        }








        // Back Event
        private async void ButtonBack_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, and becomes the new form's owner, so this instance stays
            // alive behind it.
            this.Hide();

            Groups groupsForm = new Groups(userName, groupName);
            groupsForm.Owner = this;

            // Awaited so the Groups form shows with the profile picture already set.
            await groupsForm.LoadProfileImage(userName);
            groupsForm.Show();
        }





        /// <summary>
        /// Posts the group name as a form field and lists each returned field as "Key: Value" in
        /// the group details list.
        /// </summary>
        private async Task ShowAdditionalDetails(string selectedGroupName)
        {
            try
            {
                string apiUrl = "https://www.groupportal.example/GetGroupDetails.php";
                var requestData = new Dictionary<string, string>
        {
            { "GroupName", selectedGroupName }
        };
                var content = new FormUrlEncodedContent(requestData);

                var response = await httpClient.PostAsync(apiUrl, content);

                if (response.IsSuccessStatusCode)
                {
                    string responseJson = await response.Content.ReadAsStringAsync();

                    // The body must be a flat JSON object; a nested object or array value makes
                    // this throw, which the catch below reports.
                    var jsonResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseJson);

                    // Show the response in ListViewGroupresultsDetails
                    ListViewGroupresultsDetails.Items.Clear();

                    foreach (var kvp in jsonResponse)
                    {
                        var item = new ListViewItem($"{kvp.Key}: {kvp.Value}");
                        ListViewGroupresultsDetails.Items.Add(item);
                    }
                }
                else
                {
                    // Any non-success status leaves the previous group details on screen.
                    CustomMessageBox.Show($"Failed to retrieve details for {selectedGroupName}.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }






        // Function to handle the search button click

        private async void Search_Click(object sender, EventArgs e)
        {
            // Guards against controls that were never created; after a normal InitializeComponent
            // all three exist.
            if (SearchResultsListView == null || ListViewMemberResultsDetails == null || SearchTextBox == null)
            {
                CustomMessageBox.Show("Some UI components are not initialized.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // Old results and member details are cleared before validation, so even a rejected
            // search empties them.
            SearchResultsListView.Items.Clear();
            ListViewMemberResultsDetails.Items.Clear();

            string searchText = SearchTextBox.Text;

            // Rules run in order: not blank, at least 3 characters, letters and digits only; the
            // untouched placeholder "Search our database..." fails the last rule.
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

            if (!IsAlphaNumeric(searchText))
            {
                CustomMessageBox.Show("Search term must contain only letters and numbers.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            string searchApiUrl = "https://www.groupportal.example/SearchConsole1.php";

            // After IsAlphaNumeric has rejected spaces and commas, this yields the whole text as
            // one term, e.g. "fox12" gives ["fox12"].
            string[] searchTerms = searchText.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

            try
            {
                foreach (var term in searchTerms)
                {
                    var processedTerm = term.Replace(" ", "+");

                    // Only the user name is URL-escaped; the term needs no escaping since it holds
                    // only letters and digits.
                    string apiUrl = $"{searchApiUrl}?search={processedTerm}&username={Uri.EscapeDataString(userName)}";
                    var response = await httpClient.GetAsync(apiUrl);

                    if (response.IsSuccessStatusCode)
                    {
                        string responseJson = (await response.Content.ReadAsStringAsync()).Trim();

                        try
                        {
                            var jsonResponse = JsonConvert.DeserializeObject<Dictionary<string, object>>(responseJson);

                            // A missing "status" or "data" key throws KeyNotFoundException, which
                            // skips JsonReaderException and reaches the outer catch.
                            if (jsonResponse["status"].ToString() == "success")
                            {
                                // The "data" value is re-serialized by ToString and parsed again
                                // as a list of UserInfo.
                                var results = JsonConvert.DeserializeObject<List<WorldSearchConsole.UserInfo>>(jsonResponse["data"].ToString());
                                DisplaySearchResults(results);
                            }
                            else
                            {
                                // Uses the server's "message" when present, otherwise e.g.
                                // "Nothing found for: fox12".
                                string message = jsonResponse.ContainsKey("message") ? jsonResponse["message"].ToString() : $"Nothing found for: {term}";
                                CustomMessageBox.Show($"{message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                            }
                        }
                        catch (JsonReaderException ex)
                        {
                            CustomMessageBox.Show($"Error while processing server response: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"Error while processing server response: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }







        /// <summary>
        /// Fetches the user's groups with a converter built for "member" added to the settings; any
        /// failure shows an error and returns null.
        /// </summary>
        private async Task<Data> FetchData()
        {
            try
            {
                string response = await httpClient.GetStringAsync("https://www.groupportal.example/GetGroups.php?userName=" + Uri.EscapeDataString(userName));
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Converters.Add(new MemberResponseConverter("member"));

                return JsonConvert.DeserializeObject<Data>(response, settings);
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Fehler beim Abrufen der Daten: " + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }





        /// <summary>
        /// Posts the user name, lists the returned fields in the member details list, then starts
        /// the member banner load.
        /// </summary>
        private async Task ShowAdditionalDetailsMembers(string selectedUserName)
        {
            try
            {
                string apiUrl = "https://www.groupportal.example/GetUserDetails.php";
                var requestData = new Dictionary<string, string>
        {
            { "UserName", selectedUserName }
        };
                var content = new FormUrlEncodedContent(requestData);

                var response = await httpClient.PostAsync(apiUrl, content);

                if (response.IsSuccessStatusCode)
                {
                    string responseJson = await response.Content.ReadAsStringAsync();

                    var jsonResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseJson);

                    AddDetailsToListView(jsonResponse);
                    // Not awaited, so the details appear first and BannerBox2 updates whenever its
                    // request finishes.
                    BannerLoadForMember(selectedUserName);
                }
                else
                {
                    CustomMessageBox.Show($"Failed to retrieve details for {selectedUserName}.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }





        /// <summary>
        /// Reads the same groups endpoint as FetchData but parses it as a dictionary and keeps only
        /// the "groups" list; a missing key throws and resets the list to empty.
        /// </summary>
        private async Task FetchGroups()
        {
            try
            {
                string response = await httpClient.GetStringAsync("https://www.groupportal.example/GetGroups.php?userName=" + Uri.EscapeDataString(userName));

                // Nehmen wir an, dass die Antwort in einem JSON-Objekt verpackt ist
                var jsonResponse = JsonConvert.DeserializeObject<Dictionary<string, List<Group>>>(response);

                groups = jsonResponse["groups"];
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("Error fetching Groups: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                groups = new List<Group>();
            }
        }




        /// <summary>
        /// Draws the downloaded picture with the overlay stretched over it at full size, then shows
        /// the result in UserPicBox.
        /// </summary>
        public async Task LoadProfileImage(string name)
        {
            string phpUrl = "https://www.groupportal.example/ImageLoad.php";

            try
            {
                var postData = new NameValueCollection
        {
            { "Name", name }
        };

                var content = new FormUrlEncodedContent(postData.AllKeys.Select(key => new KeyValuePair<string, string>(key, postData[key])));

                var response = await httpClient.PostAsync(phpUrl, content);
                var responseBytes = await response.Content.ReadAsByteArrayAsync();
                string responseString = Encoding.UTF8.GetString(responseBytes);

                // The status code is not checked; any body other than empty, "0 results" or
                // "Invalid input." is treated as base64 image data.
                if (!string.IsNullOrEmpty(responseString) && responseString != "0 results" && responseString != "Invalid input.")
                {
                    byte[] decodedBytes = Convert.FromBase64String(responseString);

                    using (MemoryStream ms = new MemoryStream(decodedBytes))
                    {
                        // The drawing happens inside the using, so the stream is still open while
                        // GDI+ reads this image.
                        Image downloadedImage = Image.FromStream(ms);
                        Image overlayImage = Dorrorel.Properties.Resources.ProfilBildOverlay;
                        // The composite is sized to the downloaded picture, so the overlay is
                        // scaled to match, e.g. 256 by 256 for a 256 by 256 photo.
                        Bitmap finalImage = new Bitmap(downloadedImage.Width, downloadedImage.Height);

                        using (Graphics g = Graphics.FromImage(finalImage))
                        {
                            g.DrawImage(downloadedImage, 0, 0, downloadedImage.Width, downloadedImage.Height);
                            g.DrawImage(overlayImage, 0, 0, downloadedImage.Width, downloadedImage.Height);
                        }

                        UserPicBox.Image = finalImage;
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }








        /// <summary>
        /// Same request and sentinel checks as LoadProfileImage, but for the group banner shown in
        /// BannerBox, with no overlay.
        /// </summary>
        public async Task BannerLoad(string groupName)
        {
            string phpUrl = "https://www.groupportal.example/GroupBannerLoad.php";

            try
            {
                var postData = new NameValueCollection
        {
            { "GroupName", groupName }
        };

                var content = new FormUrlEncodedContent(postData.AllKeys.Select(key => new KeyValuePair<string, string>(key, postData[key])));

                var response = await httpClient.PostAsync(phpUrl, content);
                var responseBytes = await response.Content.ReadAsByteArrayAsync();
                string responseString = Encoding.UTF8.GetString(responseBytes);

                // On a sentinel reply the current banner is left unchanged rather than cleared.
                if (!string.IsNullOrEmpty(responseString) && responseString != "0 results" && responseString != "Invalid input.")
                {
                    byte[] decodedBytes = Convert.FromBase64String(responseString);

                    using (MemoryStream ms = new MemoryStream(decodedBytes))
                    using (Image image = Image.FromStream(ms))
                    {
                        BannerBox.Image = new Bitmap(image);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Loads a user's banner into BannerBox2, the left banner above the member details, using
        /// the same sentinel checks.
        /// </summary>
        public async Task BannerLoadForMember(string name)
        {
            string phpUrl = "https://www.groupportal.example/BannerLoad.php";

            try
            {
                var postData = new NameValueCollection
        {
            { "Name", name }
        };

                var content = new FormUrlEncodedContent(postData.AllKeys.Select(key => new KeyValuePair<string, string>(key, postData[key])));

                var response = await httpClient.PostAsync(phpUrl, content);
                var responseBytes = await response.Content.ReadAsByteArrayAsync();
                string responseString = Encoding.UTF8.GetString(responseBytes);

                if (!string.IsNullOrEmpty(responseString) && responseString != "0 results" && responseString != "Invalid input.")
                {
                    byte[] decodedBytes = Convert.FromBase64String(responseString);

                    using (MemoryStream ms = new MemoryStream(decodedBytes))
                    using (Image image = Image.FromStream(ms))
                    {
                        BannerBox2.Image = new Bitmap(image);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Checks membership first and only sends the invitation when the status is not Member,
        /// Admin or Founder.
        /// </summary>
        async void ButtonInvite_Click(object sender, EventArgs e)
        {
            // Überprüfen, ob ein Nutzer und eine Gruppe ausgewählt sind
            if (SearchResultsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a user from the search results.");
                Console.WriteLine("No user selected in SearchResultsListView.");
                return;
            }

            if (GroupsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a group from the groups list.");
                Console.WriteLine("No group selected in GroupsListView.");
                return;
            }

            // Names come from the visible item texts, so the first selected entry of each list is
            // the one used.
            string selectedUser = SearchResultsListView.SelectedItems[0].Text;
            string selectedGroup = GroupsListView.SelectedItems[0].Text;

            // Prüfen, ob der Nutzer bereits in der Gruppe ist
            string checkMembershipUrl = "https://www.groupportal.example/IsMemberOfGroup.php";
            // This check is sent as a JSON body, while the invite below is form-encoded.
            var checkData = new
            {
                group = selectedGroup,
                username = selectedUser
            };

            string json = JsonConvert.SerializeObject(checkData);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            try
            {
                var checkResponse = await httpClient.PostAsync(checkMembershipUrl, content);

                if (checkResponse.IsSuccessStatusCode)
                {
                    var checkResult = await checkResponse.Content.ReadAsStringAsync();

                    var responseObj = JsonConvert.DeserializeObject<Dictionary<string, string>>(checkResult);
                    // A reply without a "status" key throws here and ends in the connection error
                    // message; any other status value proceeds to the invite.
                    if (responseObj["status"] == "Member" || responseObj["status"] == "Admin" || responseObj["status"] == "Founder")
                    {
                        MessageBox.Show("Is already a member of the group.");
                        return; // Beende die Funktion, wenn der Nutzer bereits ein Mitglied ist
                    }
                }
                else
                {
                    MessageBox.Show("Error checking membership status.");
                    return;
                }

                // Einladung senden, wenn der Nutzer noch kein Mitglied ist
                string inviteUrl = "https://www.groupportal.example/AddGroupInvite.php";
                NameValueCollection postData = new NameValueCollection
        {
            { "username", selectedUser },
            { "group", selectedGroup }
        };

                var contentInvite = new FormUrlEncodedContent(postData.AllKeys.Select(key => new KeyValuePair<string, string>(key, postData[key])));
                var response = await httpClient.PostAsync(inviteUrl, contentInvite);
                var responseBytes = await response.Content.ReadAsByteArrayAsync();
                string responseBody = Encoding.UTF8.GetString(responseBytes);

                // Success is a plain substring test, so any body containing "success" counts.
                if (responseBody.Contains("success"))
                {
                    MessageBox.Show($"{selectedUser} has been successfully invited to the group {selectedGroup}.");
                }
                else
                {
                    MessageBox.Show($"The invitation could not be sent. Server response: {responseBody}");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"There was an issue connecting to the server: {ex.Message}");
            }
        }



        /// <summary>
        /// Needs the same two selections as inviting but sends the cancellation directly without a
        /// membership check.
        /// </summary>
        async void CancelButton_Click(object sender, EventArgs e)
        {
            // Check if a user and group are selected
            if (SearchResultsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a user from the search results.");
                return;
            }

            if (GroupsListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select a group from the groups list.");
                return;
            }

            string selectedUser = SearchResultsListView.SelectedItems[0].Text;
            string selectedGroup = GroupsListView.SelectedItems[0].Text;

            string url = "https://www.groupportal.example/RemoveGroupInvite.php";
            NameValueCollection postData = new NameValueCollection();
            postData["username"] = selectedUser;
            postData["group"] = selectedGroup;

            try
            {
                var content = new FormUrlEncodedContent(postData.AllKeys.Select(key => new KeyValuePair<string, string>(key, postData[key])));
                var response = await httpClient.PostAsync(url, content);
                var responseBytes = await response.Content.ReadAsByteArrayAsync();
                string responseBody = Encoding.UTF8.GetString(responseBytes);

            // As with inviting, any body that contains "success" is reported as a successful
            // cancellation.
            if (responseBody.Contains("success"))
                {
                    MessageBox.Show($"{selectedUser}'s invitation to the group {selectedGroup} has been successfully canceled.");
                }
                else
                {
                    MessageBox.Show($"The cancellation could not be completed. Server response: {responseBody}");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"There was an issue connecting to the server: {ex.Message}");
            }
        }
    }
}
