/*
 * Runs a group search window: on construction it loads the user's groups into the right-hand list,
 * and typed search terms are sent to a server whose matches fill the left-hand list. Clicking an
 * entry in either list loads that group's banner into the picture box and its details into the
 * middle list. Right-clicking a search result asks the server whether the user belongs to that
 * group, then offers to join or leave it. Group images arrive as Base64 text and are decoded into
 * 40×40 image lists keyed by group name. Every request goes through one shared static HttpClient,
 * and failures are reported in message boxes instead of being thrown.
 */
using System;
using Newtonsoft.Json;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using static Dorrorel.Groups;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Dorrorel
{
    public partial class GroupSearchConsole : Form
    {
        /// <summary>
        /// userName is sent with the group-list and membership requests; groupName is only passed
        /// on to the Groups form when going back.
        /// </summary>
        private string userName;
        private string groupName;
        /// <summary>
        /// Replaced by FetchGroups, which assigns an empty list on failure, so it is not null after
        /// construction.
        /// </summary>
        List<Group> groups;
        /// <summary>
        /// Static, so every instance of the form shares one client and its connections.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        private ListViewManager ListViewManager;
        private ListViewItem selectedListViewItem;



        /// <summary>
        /// Shape of one group in the group-list JSON; Image holds Base64 text that FetchGroupImage
        /// decodes, not a path or URL.
        /// </summary>
        public class Group
        {
            public string GroupName { get; set; }
            public List<string> Members { get; set; }
            public string Image { get; set; }
        }
        /// <summary>
        /// One search match. DisplaySearchResults stores it in the list item's Tag so the click
        /// handler can get the group name without parsing the item text.
        /// </summary>
        public class ResultRow
        {
            public string GroupName { get; set; }
            public string Image { get; set; }
        }
        /// <summary>
        /// ReadFromJsonAsync uses web defaults, which match property names case-insensitively, so
        /// these lower-case names bind to "status" and "message" in any casing.
        /// </summary>
        public class GroupResponse
        {
            public string status { get; set; }
            public string message { get; set; }
        }
        public GroupSearchConsole(string userName, string groupName)
        {
            // Must run first because every list view configured below is created there.
            InitializeComponent();
            this.userName = userName;
            this.groupName = groupName;

            // Initialize data
            groups = new List<Group>();

            // Initialize the listview
            SearchResultsListView.View = View.List;
            // Each list gets its own 32-bit ImageList, so images added later keep their alpha
            // channel and are scaled to 40×40.
            SearchResultsListView.SmallImageList = new ImageList();
            SearchResultsListView.SmallImageList.ImageSize = new Size(40, 40);
            SearchResultsListView.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            SearchResultsListView.BackColor = Color.White;
            SearchResultsListView.ForeColor = Color.Black;
            SearchResultsListView.GridLines = false;
            SearchResultsListView.FullRowSelect = true;

            GroupsListView.View = View.List;
            GroupsListView.SmallImageList = new ImageList();
            GroupsListView.SmallImageList.ImageSize = new Size(40, 40);
            GroupsListView.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            GroupsListView.BackColor = Color.White;
            GroupsListView.ForeColor = Color.Black;
            GroupsListView.GridLines = false;
            GroupsListView.FullRowSelect = true;

            FormHelper.RegisterFormClosedEvent(this);
            // LoadListViewData is async void and not awaited, so the constructor returns and the
            // form can appear before the group list arrives.
            LoadListViewData();
            // The designer also wires button1's KeyDown to this handler, so Enter starts a search
            // from either the text box or the focused search button.
            GroupSearchTextBox.KeyDown += GroupSearchTextBox_KeyDown;
            SearchResultsListView.MouseClick += SearchResultsListView_MouseClick;
            GroupsListView.MouseClick += GroupsListView_MouseClick;

        }

        /// <summary>
        /// FetchGroupImage contains no await, so its task is already complete when awaited here;
        /// the row is added synchronously, keeping rows in the order LoadListViewData supplies
        /// them.
        /// </summary>
        private async void AddGroupToListView(Group group)
        {
            // Create a ListViewItem for each group
            ListViewItem groupItem = new ListViewItem(group.GroupName);

            // An empty Image string falls back to the bundled FoxExample picture, while a
            // non-empty one that fails to decode gives null.
            Image groupImage;

            // Überprüfe, ob group.Image nicht leer ist
            if (!string.IsNullOrEmpty(group.Image))
            {
                // Hole das Bild asynchron
                groupImage = await FetchGroupImage(group.Image);
            }
            else
            {
                // Lade ein Standardbild, wenn group.Image leer ist
                groupImage = Dorrorel.Properties.Resources.FoxExample;
            }

            // ImageKey is set only when an image was stored under the group name; a row with no
            // key shows no icon.
            if (groupImage != null)
            {
                // Add the small image to the second SmallImageList
                GroupsListView.SmallImageList.Images.Add(group.GroupName, groupImage);

                // Assign the group name as the image key for the group item
                groupItem.ImageKey = group.GroupName;
            }

            // Add the group item to the ListView
            GroupsListView.Items.Add(groupItem);
        }

        /// <summary>
        /// As in AddGroupToListView, the awaited image fetch finishes synchronously, so rows appear
        /// in the order of searchResults. An empty list adds nothing, leaving the pane as
        /// Search_Click cleared it.
        /// </summary>
        private async void DisplaySearchResults(List<ResultRow> searchResults)
        {
            foreach (var result in searchResults)
            {
                var listItem = new ListViewItem(result.GroupName)
                {
                    Tag = result
                };

                Image resultImage;

                // Überprüfe, ob result.Image nicht leer ist
                if (!string.IsNullOrEmpty(result.Image))
                {
                    // Hole das Bild asynchron
                    resultImage = await FetchGroupImage(result.Image);
                }
                else
                {
                    // Lade ein Standardbild, wenn result.Image leer ist
                    resultImage = Dorrorel.Properties.Resources.FoxExample;
                }

                if (resultImage != null)
                {
                    // Add the image to the ImageList
                    SearchResultsListView.SmallImageList.Images.Add(result.GroupName, resultImage);
                    // Assign the ImageKey to the ListViewItem
                    listItem.ImageKey = result.GroupName;
                }

                // Add the ListViewItem to the ListView
                SearchResultsListView.Items.Add(listItem);
            }
        }

        /// <summary>
        /// Called from the constructor and from ReloadListView. It only appends rows and never
        /// clears GroupsListView, so a caller that reloads must clear it first, as ReloadListView
        /// does.
        /// </summary>
        private async void LoadListViewData()
        {
            // Fetch data from the API
            var data = await FetchData();

            if (data != null && data.Groups != null)
            {
                foreach (var group in data.Groups)
                {
                    // Create a Group object with the necessary properties
                    var groupObject = new Group
                    {
                        GroupName = group.GroupName,
                        Members = group.Members,
                        Image = group.Image
                    };

                    // Use the AddGroupToListView method for all groups
                    AddGroupToListView(groupObject);
                }
            }
            else
            {
                // FetchData shows its own error box before returning null, so a failed request
                // produces that box and then this one; a reply without a Groups list produces only
                // this one.
                CustomMessageBox.Show("Error fetching Data.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only left clicks act. The banner request is awaited before the details request, so both
        /// panes update in turn for the same group.
        /// </summary>
        private async void GroupsListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) // Linke Maustaste gedrückt
            {
                if (GroupsListView.SelectedItems.Count > 0)
                {
                    // Holen der ausgewählten MemberListViewItem Instanz
                    ListViewItem selectedItem = GroupsListView.SelectedItems[0];

                    if (selectedItem != null)
                    {
                        await LoadBanner(selectedItem.Text); // Warte, bis LoadBanner abgeschlossen ist

                        // Zeigen Sie zusätzliche Details zum Benutzer an
                        await ShowAdditionalDetails(selectedItem.Text);

                    }
                }

            }
        }

        private async Task LoadBanner(string groupName)
        {
            // BannerLoad catches its own exceptions, so none reach the click handler through this
            // call.
            await BannerLoad(groupName); // Verwende das eigentliche groupName
        }
        /// <summary>
        /// Calls the same endpoint as FetchGroups, but deserializes into Data with a
        /// MemberResponseConverter("member") in the Newtonsoft settings. Uri.EscapeDataString
        /// encodes the user name, so "a b&amp;c" is sent as "a%20b%26c". Any failure shows a
        /// message and returns null, which LoadListViewData checks.
        /// </summary>
        public async Task<Data> FetchData()
        {
            try
            {
                string url = $"https://www.groupservice.example/GetGroups.php?userName={Uri.EscapeDataString(userName)}";
                // GetStringAsync throws on a non-success status code, and the catch below handles
                // that like any other error.
                string response = await httpClient.GetStringAsync(url);

                var settings = new JsonSerializerSettings();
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
        /// Reads the same list as a plain dictionary and keeps the "groups" entry. The dictionary
        /// key match is case-sensitive, and a missing key throws KeyNotFoundException, which the
        /// catch turns into an error box and an empty list.
        /// </summary>
        private async Task FetchGroups()
        {
            try
            {
                string url = $"https://www.groupservice.example/GetGroups.php?userName={Uri.EscapeDataString(userName)}";
                var response = await httpClient.GetStringAsync(url);

                // Explicitly specify the dictionary type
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
        /// Posts the group name as form data and expects the body to be Base64 image text. An empty
        /// body or either plain-text sentinel leaves the current banner unchanged. Any other text
        /// that is not valid Base64 throws FormatException, which the catch reports.
        /// </summary>
        public async Task BannerLoad(string groupName)
        {
            string phpUrl = "https://www.groupservice.example/GroupBannerLoad.php";

            try
            {
                var postData = new NameValueCollection
        {
            { "GroupName", groupName }
        };

                // FormUrlEncodedContent takes key/value pairs, so the collection is flattened; its
                // one key gives a single GroupName=... field.
                var keyValuePairs = postData.AllKeys.Select(key => new KeyValuePair<string, string>(key, postData[key])).ToList();

                // The status code is not inspected, so an error reply's body goes through the same
                // checks as a normal one.
                var responseBytes = await (await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(keyValuePairs))).Content.ReadAsByteArrayAsync();

                string base64String = Encoding.UTF8.GetString(responseBytes);

                if (!string.IsNullOrEmpty(base64String) && base64String != "0 results" && base64String != "Invalid input.")
                {
                    byte[] decodedBytes = Convert.FromBase64String(base64String);
                    using (MemoryStream ms = new MemoryStream(decodedBytes))
                    using (Image image = Image.FromStream(ms))
                    {
                        // GDI+ needs the source stream kept open as long as an Image made by
                        // FromStream is in use. Copying into a new Bitmap detaches it, so both
                        // using blocks can dispose the stream and the temporary image.
                        BannerBox.Image = new Bitmap(image);
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }




        /// <summary>
        /// Decodes Base64 text into a standalone Bitmap, using the same detaching copy as
        /// BannerLoad. Any failure, such as text that is not Base64 or bytes that are not an image,
        /// returns null instead of throwing, and callers treat null as no image.
        /// </summary>
        private async Task<Image> FetchGroupImage(string base64Image)
        {
            try
            {
                byte[] imageBytes = Convert.FromBase64String(base64Image);
                using (MemoryStream ms = new MemoryStream(imageBytes))
                using (Image image = Image.FromStream(ms))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        private void GroupSearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Stops Enter from reaching the RichTextBox, so no newline is added to the search
                // term before it is read.
                e.SuppressKeyPress = true;
                Search_Click(sender, e);
            }
        }

        private async void Search_Click(object sender, EventArgs e)
        {
            if (SearchResultsListView == null || DetailsListView == null || GroupSearchTextBox == null)
            {
                CustomMessageBox.Show("Some UI components are not initialized.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // Both panes are cleared before validation, so a rejected search also leaves them
            // empty.
            SearchResultsListView.Items.Clear();
            DetailsListView.Items.Clear();
            string searchTerm = GroupSearchTextBox.Text;

            // Checks run in order: blank, shorter than 3 characters, then anything other than
            // letters or digits. "ab" fails on length, "ab-1" fails the last check, and "ab1"
            // passes.
            if (string.IsNullOrWhiteSpace(searchTerm))
            {
                CustomMessageBox.Show("Enter something!", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (searchTerm.Length < 3)
            {
                CustomMessageBox.Show("Search term must be at least 3 characters long.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (!IsAlphaNumeric(searchTerm))
            {
                CustomMessageBox.Show("Search term must contain only letters and numbers.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            string url = "https://www.groupservice.example/GroupSearchConsole.php";
            string[] searchTerms = searchTerm.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<ResultRow> searchResults = new List<ResultRow>();

            // Results from every term are collected and shown together after the loop. A term that
            // fails shows its own message and does not stop the others.
            foreach (var term in searchTerms)
            {
                string combinedSearchTerm = term.Replace(" ", "+");

                try
                {
                    var response = await httpClient.GetAsync(url + "?search=" + combinedSearchTerm);
                    // A non-success HTTP status is skipped without a message; only a successful
                    // body is parsed.
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        jsonResponse = jsonResponse.Trim();
                        Debug.WriteLine(jsonResponse);
                        // The reply is first read as a loose dictionary so "status" can be checked
                        // before "data" is used. The "data" token is turned back into JSON text
                        // with ToString and parsed again as a ResultRow list. A body without
                        // "status" throws KeyNotFoundException, which the catch reports.
                        var responseData = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonResponse);

                        if (responseData["status"].ToString() == "success")
                        {
                            var data = JsonConvert.DeserializeObject<List<ResultRow>>(responseData["data"].ToString());
                            searchResults.AddRange(data);
                        }
                        else
                        {
                            // Uses the server's message when one exists; otherwise it names the
                            // term, e.g. "Nothing found for: ab1".
                            string errorMessage = responseData.ContainsKey("message")
    ? responseData["message"].ToString()
    : $"Nothing found for: {term}";

                            CustomMessageBox.Show(errorMessage, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);


                        }
                    }
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show($"Error while processing server response: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    Debug.WriteLine($"Error: {ex.Message}");
                }
            }

            // Runs even when every term failed; an empty list leaves the results pane cleared.
            DisplaySearchResults(searchResults);
        }


        /// <summary>
        /// Char.IsLetterOrDigit accepts any Unicode letter or digit, so "Bär7" passes while "a b",
        /// "a,b" and "a-b" fail. An empty string returns true, but Search_Click rejects blank input
        /// before calling this.
        /// </summary>
        private bool IsAlphaNumeric(string text)
        {
            foreach (char c in text)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        // Helper method to reload groups
        private async void ReloadListView()
        {
            // Cleared first because LoadListViewData only appends. FetchGroups is awaited so the
            // groups field is refreshed first; LoadListViewData then fetches again and fills the
            // cleared list.
            GroupsListView.Items.Clear();
            await FetchGroups();
            LoadListViewData(); // Reload data
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            // This form is hidden, not closed. As the new form's Owner it stays alive behind it,
            // and WinForms closes the Groups form together with it.
            this.Hide();
            Groups groups = new Groups(userName, groupName);
            groups.Owner = this;
            groups.Show();
        }

        /// <summary>
        /// Works on the first selected group and does nothing when none is selected. Newtonsoft
        /// serializes the body, so the property names keep their PascalCase spelling.
        /// </summary>
        private async void DeleteMeFromGroup_Click(object sender, EventArgs e)
        {
            // Überprüfen, ob das Element in der ListView ausgewählt ist
            if (GroupsListView.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = GroupsListView.SelectedItems[0];

                string itemName = selectedItem.Text;
                string phpUrl = "https://www.groupservice.example/DeleteMeFromGroup.php";

                // Erstellen eines Anfragekörpers mit den entsprechenden Daten
                var postData = new { UserName = userName, GroupName = itemName };
                string json = JsonConvert.SerializeObject(postData);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                try
                {
                    // Senden der Anfrage
                    var response = await httpClient.PostAsync(phpUrl, content);

                    // Überprüfung der Serverantwort
                    var responseString = await response.Content.ReadAsStringAsync();
                    // A reply of JSON null gives a null dictionary, which the check below reports
                    // as an unexpected format.
                    var jsonResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseString);

                    if (jsonResponse != null && jsonResponse.ContainsKey("status"))
                    {
                        // Status strings are compared exactly. "Success" reloads the list, "Is
                        // Founder" explains that the group must be deleted through the edit form,
                        // and any other status shows the server's message. If that reply has no
                        // "message" key, the default branch throws and the catch reports it.
                        switch (jsonResponse["status"])
                        {
                            case "Success":
                                // ReloadListView is async void, so this returns at once and the
                                // list refreshes afterwards.
                                ReloadListView(); // Aktualisierung der Liste nach erfolgreichem Löschen
                                break;
                            case "Is Founder":
                                CustomMessageBox.Show("To delete the group from database, use 'Edit Group' and then 'Delete Group'.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            default:
                                CustomMessageBox.Show("Error: " + jsonResponse["message"], "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                        }
                    }
                    else
                    {
                        CustomMessageBox.Show("Unexpected response format.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Sends the names as form data. Success is taken from the HTTP status alone and the body
        /// is not read; on success the group list is reloaded without awaiting.
        /// </summary>
        private async Task AddUserToGroup(string selectedGroupName, string currentUserName)
        {
            try
            {
                string phpUrl = "https://www.groupservice.example/AddMeToGroup.php";

                // Erstellen eines Anfragekörpers mit den entsprechenden Daten
                var postData = new Dictionary<string, string>
        {
            { "GroupName", selectedGroupName },
            { "UserName", currentUserName }
        };

                var content = new FormUrlEncodedContent(postData);

                // Senden der Anfrage
                var response = await httpClient.PostAsync(phpUrl, content);

                // Überprüfung der Serverantwort
                if (response.IsSuccessStatusCode)
                {
                    CustomMessageBox.Show($"Added {selectedGroupName} to your account.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                    // Lade die Liste der Gruppen neu
                    ReloadListView();
                }
                else
                {
                    CustomMessageBox.Show($"Failed to add {selectedGroupName} to your account.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
        /// <summary>
        /// Posts the group name, shows each returned field in DetailsListView and, when an Image
        /// field has a value, stores that picture in the search results' ImageList under the group
        /// name. RemoveByKey clears an existing entry under that name before the new one is added.
        /// A reply of JSON null makes AddDetailsToListView throw, and the catch reports it.
        /// </summary>
        private async Task ShowAdditionalDetails(string selectedGroupName)
        {
            try
            {
                string url = "https://www.groupservice.example/GetGroupDetails.php";

                var postData = new Dictionary<string, string>
        {
            { "GroupName", selectedGroupName }
        };

                var content = new FormUrlEncodedContent(postData);

                var response = await httpClient.PostAsync(url, content);

                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var groupDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonResponse);

                    // Add group details to the ListView
                    AddDetailsToListView(groupDetails);

                    // Wenn die Gruppe ein Bild hat, in die SmallImageList aufnehmen
                    if (groupDetails.ContainsKey("Image") && !string.IsNullOrEmpty(groupDetails["Image"]))
                    {
                        byte[] imageBytes = Convert.FromBase64String(groupDetails["Image"]);
                        using (MemoryStream ms = new MemoryStream(imageBytes))
                        using (Image image = Image.FromStream(ms))
                        {
                            Image groupImage = new Bitmap(image);
                            // Add the group image to the SmallImageList under the group name
                            SearchResultsListView.SmallImageList.Images.RemoveByKey(selectedGroupName);
                            SearchResultsListView.SmallImageList.Images.Add(selectedGroupName, groupImage);
                        }
                    }
                }
                else
                {
                    CustomMessageBox.Show($"Failed to retrieve details for {selectedGroupName}.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show($"An error occurred: {ex.Message}", "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Rebuilds the pane on each call: it sets Details view, adds the single 250-pixel "Detail"
        /// column the first time, clears old rows, then adds one row per field. A field
        /// {"Name":"Fox"} becomes the row "Name: Fox". A non-empty Image field is skipped, while an
        /// empty one appears as "Image: ".
        /// </summary>
        private void AddDetailsToListView(Dictionary<string, string> userDetails)
        {
            // Setze die View-Eigenschaft auf Details
            DetailsListView.View = View.Details;

            // Setze die SmallImageList, falls nicht gesetzt
            if (DetailsListView.SmallImageList == null)
            {
                DetailsListView.SmallImageList = new ImageList();
            }

            // Leere vorhandene Elemente in der ListView
            DetailsListView.Items.Clear();

            // Füge Spalte hinzu, falls nicht vorhanden
            if (DetailsListView.Columns.Count == 0)
            {
                DetailsListView.Columns.Add("Detail", 250); // Spaltenbreite
            }

            // Durchlaufe die Details und füge sie zur ListView hinzu
            foreach (var detail in userDetails)
            {
                // Überprüfen, ob die Eigenschaft Image und ihr Wert nicht null oder leer sind
                if (detail.Key == "Image" && !string.IsNullOrEmpty(detail.Value))
                {
                    continue; // Diesen Eintrag überspringen, da Image nicht benötigt wird
                }

                var listViewItem = new ListViewItem();
                listViewItem.Text = $"{detail.Key}: {detail.Value}"; // Setze den Text des ListViewItem
                // With only one column defined, Details view does not display this sub-item.
                listViewItem.SubItems.Add(detail.Value); // Zusätzliche Details in die zweite Spalte einfügen
                DetailsListView.Items.Add(listViewItem); // Das ListViewItem zur ListView hinzufügen
            }
        }
        /// <summary>
        /// Acts only when an item is selected and its Tag holds a ResultRow, as
        /// DisplaySearchResults sets it. A left click shows the banner and details; a right click
        /// first asks the server about membership.
        /// </summary>
        private async void SearchResultsListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (SearchResultsListView.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = SearchResultsListView.SelectedItems[0];

                // Linksklick
                if (e.Button == MouseButtons.Left && selectedItem.Tag is ResultRow resultRow)
                {
                    await BannerLoad(resultRow.GroupName);
                    await ShowAdditionalDetails(resultRow.GroupName);
                }
                // Rechtsklick
                else if (e.Button == MouseButtons.Right && selectedItem.Tag is ResultRow row)
                {
                    GroupResponse checkGroupMemberResponse = await CheckIfUserIsMemberOfGroup(row.GroupName, userName);
                    // A null reply and an "Error" status both stop here; for null the text reads
                    // just "Error: ".
                    if (checkGroupMemberResponse == null || checkGroupMemberResponse.status == "Error")
                    {
                        MessageBox.Show($"Error: {checkGroupMemberResponse?.message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Only the exact status "NotMember" offers joining. Any other status except
                    // "Error" is treated as membership and offers leaving. After either confirmed
                    // action, the banner is reloaded for that group.
                    if (checkGroupMemberResponse.status == "NotMember")
                    {
                        // Dialogfenster für Hinzufügen
                        var dialogResult = MessageBox.Show(
                            $"Do you want to add {row.GroupName} to your Account?",
                            "Add to Account",
                            MessageBoxButtons.YesNo);

                        if (dialogResult == DialogResult.Yes)
                        {
                            await AddUserToGroup(row.GroupName, userName);
                            await BannerLoad(row.GroupName);
                        }
                    }
                    else
                    {
                        // Dialogfenster für Löschen
                        var dialogResult = MessageBox.Show(
                            $"Do you want to delete the group {row.GroupName} from your Account?",
                           "Delete Group",
                            MessageBoxButtons.YesNo);

                        if (dialogResult == DialogResult.Yes)
                        {
                            await RemoveUserFromGroup(row.GroupName, userName);
                            await BannerLoad(row.GroupName);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// PostAsJsonAsync uses System.Text.Json with web defaults, so the anonymous object is sent
        /// with camelCase names: {"groupName":...,"userName":...}. A non-success status and any
        /// exception become an "Error" GroupResponse, so callers check status and, for a JSON null
        /// body, null.
        /// </summary>
        private async Task<GroupResponse> CheckIfUserIsMemberOfGroup(string groupName, string userName)
        {
            var jsonData = new
            {
                GroupName = groupName,
                UserName = userName
            };

            try
            {
                var response = await httpClient.PostAsJsonAsync("https://www.groupservice.example/IsMemberOfGroup.php", jsonData);

                if (response.IsSuccessStatusCode)
                {
                    // Antworte im JSON-Format, dann konvertiere sie in `GroupResponse`
                    return await response.Content.ReadFromJsonAsync<GroupResponse>();
                }

                return new GroupResponse { status = "Error", message = "Unable to contact the server." };
            }
            catch (Exception ex)
            {
                return new GroupResponse { status = "Error", message = ex.Message };
            }
        }



        /// <summary>
        /// Serializes the same way as CheckIfUserIsMemberOfGroup, with camelCase names, and posts
        /// to the endpoint that DeleteMeFromGroup_Click also uses. Success needs both a success
        /// HTTP status and status "Success". The result is null-checked because the body may
        /// deserialize to null, and on success the group list is reloaded without awaiting.
        /// </summary>
        private async Task RemoveUserFromGroup(string groupName, string userName)
        {

            try
            {
                // Endpunkt und Daten erstellen
                var data = new
                {
                    GroupName = groupName,
                    UserName = userName
                };

                var response = await httpClient.PostAsJsonAsync("https://www.groupservice.example/DeleteMeFromGroup.php", data);

                // Prüfen, ob die Anfrage erfolgreich war
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadFromJsonAsync<GroupResponse>();

                    // Anpassen, je nach Rückgabestruktur des Servers
                    bool isSuccess = result?.status == "Success";

                    if (isSuccess)
                    {
                        MessageBox.Show($"User '{userName}' successfully removed from group '{groupName}'.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ReloadListView();
                    }
                    else
                    {
                        MessageBox.Show($"Error: {result?.message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("There was an error while removing the user from the group.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was an error while removing the user from the group: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
