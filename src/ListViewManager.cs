/*
 * Fetches a user's friend and family lists, with their incoming and outgoing requests, from web
 * endpoints and fills WinForms ListViews with them. For each list, a top-level loader installs a
 * fresh 40x40 ImageList and awaits two request fetches into one shared item list. It then fetches
 * the members, and only after that clears the view and refills it with requests first and members
 * after. Every item keeps the plain name in Name and a prefixed key in both Tag and ImageKey, so
 * the prefix marks the entry's kind and picks its icon. The last user loaded is remembered so
 * LoadFriendAndFamilyNames can reload both lists, and one static HttpClient serves every request.
 */
using System;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using Dorrorel.Properties;
using System.Drawing;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dorrorel
{
    public class ListViewManager
    {
        /// <summary>
        /// Set only by the first constructor.
        /// </summary>
        private WorldSearchConsole worldSearchConsoleInstance;
        /// <summary>
        /// These three views are set only by the second constructor, so an instance built with the
        /// first leaves them null and cannot reload lists or update the status strip.
        /// </summary>
        private ListView familyListView;
        private ListView friendsListView;
        private ListView activeATMListView;
        /// <summary>
        /// Overwritten at the start of each friends or family load, before any request is sent, so
        /// it names the most recent user even if that load then fails.
        /// </summary>
        private string userName;

        public ListViewManager(WorldSearchConsole worldSearchConsoleInstance)
        {
            this.worldSearchConsoleInstance = worldSearchConsoleInstance;
        }

        public ListViewManager(ListView familyListView, ListView friendsListView, ListView activeATMListView)
        {
            this.familyListView = familyListView;
            this.friendsListView = friendsListView;
            this.activeATMListView = activeATMListView;
        }

        /// <summary>
        /// Reloads both lists for the user they were last loaded for.
        /// </summary>
        public void LoadFriendAndFamilyNames()
        {
            // Neither returned task is awaited, so this method returns once each loader reaches
            // its first await, and the two loads then run interleaved.
            LoadFriendsAndRequests(friendsListView, userName);
            LoadFamilyAndRequests(familyListView, userName);
        }

        /// <summary>
        /// Shows the open conversation in the strip above the chat.
        /// </summary>
        public void UpdateYouGotMailStatus(string recipient, string userName)
        {
            // Clearing first keeps the strip at a single item; the userName parameter stored in
            // Tag is the caller's value, not the field.
            activeATMListView.Items.Clear();
            activeATMListView.Items.Add(new ListViewItem(recipient) { Name = recipient, Tag = userName });
        }

        /// <summary>
        /// Static, so every ListViewManager instance and every request shares one client.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Shape of each JSON object returned by the friends endpoint; ImageData holds base64 image
        /// bytes or is empty.
        /// </summary>
        public class Friend
        {
            public string Name { get; set; }
            public string ImageData { get; set; }
        }

        /// <summary>
        /// Only Name is read from request objects, and the family request loader reuses this type
        /// as well.
        /// </summary>
        public class FriendRequest
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Replaces the contents of friendsListView with friend requests, requests the user sent,
        /// then friends, for userName.
        /// </summary>
        public async Task LoadFriendsAndRequests(ListView friendsListView, string userName)
        {
            this.userName = userName;
            try
            {
                string friendsPhpUrl = "https://www.gameportal.example/FriendList.php";
                string friendRequestsPhpUrl = "https://www.gameportal.example/GetFriendRequest.php";
                string outgoingRequestsPhpUrl = "https://www.gameportal.example/GetOutgoingRequest.php";
                var friendRequestImage = Resources.FriendRequest;

                // A new ImageList is built on every load, and all icons for this load are keyed
                // into it.
                ImageList imageList = new ImageList
                {
                    ImageSize = new Size(40, 40),
                    ColorDepth = ColorDepth.Depth32Bit
                };
                // The previous list is disposed before it is replaced; on the first load there is
                // none, and the null-conditional call skips it.
                friendsListView.LargeImageList?.Dispose();
                friendsListView.LargeImageList = imageList;
                friendsListView.View = View.LargeIcon;

                var friendRequestItems = new List<ListViewItem>();
                await LoadFriendRequests(friendRequestItems, userName, friendRequestsPhpUrl, imageList, friendRequestImage);
                // Incoming and outgoing requests land in the same list in this order, so incoming
                // ones appear first; distinct prefixes keep their keys apart even for the same
                // name.
                await LoadFriendRequests(friendRequestItems, userName, outgoingRequestsPhpUrl, imageList, friendRequestImage, "OutgoingRequest_");

                var friendItems = await LoadFriends(userName, friendsPhpUrl, imageList);

                // Adding friend requests and friends to the ListView
                friendsListView.Items.Clear(); // Clear existing items before adding new ones
                // The clear above runs only after all three fetches have finished, so a failure in
                // any of them jumps to the catch before the old items are removed. Requests are
                // added before friends so they sit at the top.
                friendsListView.Items.AddRange(friendRequestItems.ToArray());
                friendsListView.Items.AddRange(friendItems.ToArray());
            }
            catch (Exception ex)
            {
                // Any exception from the posts, JSON parsing or image handling ends here and is
                // shown in a message box rather than rethrown, so the returned task completes
                // normally.
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Posts userName as the form field "UserName" and appends one item per request to items,
        /// all sharing the request icon. The prefix tells World's click handler what the item is.
        /// </summary>
        public async Task LoadFriendRequests(List<ListViewItem> items, string userName, string phpUrl, ImageList imageList, Image friendRequestImage, string prefix = "FriendRequest_")
        {
            // The user name is sent as a URL-encoded form field named UserName.
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("UserName", userName)
            };

            HttpResponseMessage response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
            string json = await response.Content.ReadAsStringAsync();

            // The body is read whatever the response status and parsed as a JSON array of objects
            // with a Name field.
            var friendRequests = JsonConvert.DeserializeObject<List<FriendRequest>>(json);

            foreach (var friendRequest in friendRequests)
            {
                // For example, the name "abc" with the outgoing prefix gives
                // "OutgoingRequest_abc", which becomes both the Tag and the image key.
                string uniqueKey = prefix + friendRequest.Name;

                ListViewItem friendRequestItem = new ListViewItem
                {
                    Text = friendRequest.Name,
                    Name = friendRequest.Name,
                    Tag = uniqueKey,
                    ImageKey = uniqueKey
                };

                // If a name repeats within one list, the icon is stored once, and every item with
                // that key points at the same entry.
                if (!imageList.Images.ContainsKey(uniqueKey))
                {
                    imageList.Images.Add(uniqueKey, friendRequestImage);
                }

                items.Add(friendRequestItem);
            }
        }

        /// <summary>
        /// Builds one item per friend, using the decoded avatar or the stock picture. Name holds the
        /// name for later lookups, Tag the prefixed key.
        /// </summary>
        public async Task<List<ListViewItem>> LoadFriends(string userName, string phpUrl, ImageList imageList)
        {
            var friendItems = new List<ListViewItem>();
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("UserName", userName)
            };

            HttpResponseMessage response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
            string json = await response.Content.ReadAsStringAsync();

            // Each element supplies a name and an optional base64 avatar.
            var friends = JsonConvert.DeserializeObject<List<Friend>>(json);
            var placeholderImage = Resources.FoxExample;

            foreach (var friend in friends)
            {
                // The "Friend_" prefix keeps friend keys apart from request keys in the shared
                // ImageList, so a user who is both a friend and a requester gets two separate
                // icons.
                string uniqueKey = "Friend_" + friend.Name;

                ListViewItem friendItem = new ListViewItem
                {
                    Text = friend.Name,
                    Name = friend.Name,
                    Tag = uniqueKey,
                    ImageKey = uniqueKey
                };

                // A null or empty ImageData skips decoding and goes straight to the placeholder in
                // the else branch.
                if (!string.IsNullOrEmpty(friend.ImageData))
                {
                    try
                    {
                        // Invalid base64 throws a FormatException here, and bytes that are not an
                        // image make FromStream throw; both are caught below.
                        byte[] imageBytes = Convert.FromBase64String(friend.ImageData);
                        using (var ms = new System.IO.MemoryStream(imageBytes))
                        {
                            var friendImage = Image.FromStream(ms);
                            if (!imageList.Images.ContainsKey(uniqueKey))
                            {
                                imageList.Images.Add(uniqueKey, friendImage);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while decoding falls back to the placeholder, so every item
                        // still finds an image under its key.
                        if (!imageList.Images.ContainsKey(uniqueKey))
                        {
                            imageList.Images.Add(uniqueKey, placeholderImage);
                        }
                    }
                }
                else
                {
                    // The ContainsKey guard matters because ImageList does not replace an existing
                    // key, so the first image stored for a duplicate name is the one shown.
                    if (!imageList.Images.ContainsKey(uniqueKey))
                    {
                        imageList.Images.Add(uniqueKey, placeholderImage);
                    }
                }

                friendItems.Add(friendItem);
            }

            return friendItems; // Return the friend items list
        }

        /// <summary>
        /// Shape of each JSON object from the family endpoint, matching Friend field for field.
        /// </summary>
        public class FamilyMember
        {
            public string Name { get; set; }
            public string ImageData { get; set; } // Image data as base64
        }

        /// <summary>
        /// Mirrors LoadFriendsAndRequests for the family list. It uses its own endpoints and
        /// prefixes but the same request icon, and it has the same error handling and the same
        /// clear-after-fetch order.
        /// </summary>
        public async Task LoadFamilyAndRequests(ListView familyListView, string userName)
        {
            this.userName = userName;
            try
            {
                // Trace output goes to the console only.
                Console.WriteLine("Starting LoadFamilyAndRequests method.");
                string familyPhpUrl = "https://www.gameportal.example/FamilyList.php";
                string familyRequestsPhpUrl = "https://www.gameportal.example/GetFamilyRequest.php";
                string outgoingFamilyRequestsPhpUrl = "https://www.gameportal.example/GetOutgoingFamilyRequest.php";
                var familyRequestImage = Resources.FriendRequest;

                ImageList imageList = new ImageList
                {
                    ImageSize = new Size(40, 40),
                    ColorDepth = ColorDepth.Depth32Bit
                };
                familyListView.LargeImageList?.Dispose();
                familyListView.LargeImageList = imageList;
                familyListView.View = View.LargeIcon;

                var familyRequestItems = new List<ListViewItem>();
                await LoadFamilyRequests(familyRequestItems, userName, familyRequestsPhpUrl, imageList, familyRequestImage);
                // Outgoing family requests use the "OutgoingFamilyRequest_" prefix, so the click
                // handling can tell them from incoming ones, which default to "FamilyRequest_".
                await LoadFamilyRequests(familyRequestItems, userName, outgoingFamilyRequestsPhpUrl, imageList, familyRequestImage, "OutgoingFamilyRequest_");

                var familyItems = await LoadFamily(userName, familyPhpUrl, imageList);

                // Adding family requests and family members to the ListView
                familyListView.Items.Clear(); // Clear existing items before adding new ones
                // As with friends, the pending requests are listed ahead of the family members.
                familyListView.Items.AddRange(familyRequestItems.ToArray());
                familyListView.Items.AddRange(familyItems.ToArray());
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Identical in flow to LoadFriendRequests except for the default prefix, which yields keys
        /// such as "FamilyRequest_abc".
        /// </summary>
        public async Task LoadFamilyRequests(List<ListViewItem> items, string userName, string phpUrl, ImageList imageList, Image familyRequestImage, string prefix = "FamilyRequest_")
        {
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("UserName", userName)
            };

            HttpResponseMessage response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
            string json = await response.Content.ReadAsStringAsync();

            // FriendRequest is reused as the element type because only the name is needed.
            var familyRequests = JsonConvert.DeserializeObject<List<FriendRequest>>(json);

            foreach (var familyRequest in familyRequests)
            {
                string uniqueKey = prefix + familyRequest.Name;

                ListViewItem familyRequestItem = new ListViewItem
                {
                    Text = familyRequest.Name,
                    Name = familyRequest.Name,
                    Tag = uniqueKey,
                    ImageKey = uniqueKey
                };

                if (!imageList.Images.ContainsKey(uniqueKey))
                {
                    imageList.Images.Add(uniqueKey, familyRequestImage);
                }

                items.Add(familyRequestItem);
            }
        }

        /// <summary>
        /// Builds the member items for the family list the same way LoadFriends builds friend
        /// items, decoding each avatar or falling back to the stock picture.
        /// </summary>
        public async Task<List<ListViewItem>> LoadFamily(string userName, string phpUrl, ImageList imageList)
        {
            var familyItems = new List<ListViewItem>();
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("UserName", userName)
            };

            HttpResponseMessage response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
            string json = await response.Content.ReadAsStringAsync();

            var familyMembers = JsonConvert.DeserializeObject<List<FamilyMember>>(json);
            var placeholderImage = Resources.FoxExample;

            foreach (var member in familyMembers)
            {
                // The "FamilyMember_" prefix separates member keys from the two family request
                // prefixes in the shared ImageList.
                string uniqueKey = "FamilyMember_" + member.Name;

                ListViewItem memberItem = new ListViewItem
                {
                    Text = member.Name,
                    Name = member.Name,
                    Tag = uniqueKey,
                    ImageKey = uniqueKey
                };

                // Members without image data get the placeholder directly, and any decoding
                // failure below falls back to it as well.
                if (!string.IsNullOrEmpty(member.ImageData))
                {
                    try
                    {
                        byte[] imageBytes = Convert.FromBase64String(member.ImageData);
                        using (var ms = new System.IO.MemoryStream(imageBytes))
                        {
                            var memberImage = Image.FromStream(ms);
                            if (!imageList.Images.ContainsKey(uniqueKey))
                            {
                                imageList.Images.Add(uniqueKey, memberImage);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        if (!imageList.Images.ContainsKey(uniqueKey))
                        {
                            imageList.Images.Add(uniqueKey, placeholderImage);
                        }
                    }
                }
                else
                {
                    if (!imageList.Images.ContainsKey(uniqueKey))
                    {
                        imageList.Images.Add(uniqueKey, placeholderImage);
                    }
                }

                familyItems.Add(memberItem);
            }

            return familyItems; // Return the list of ListViewItems
        }
    }
}
