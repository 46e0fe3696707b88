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
    /// <summary>
    /// Fills a ListView with pending requests followed by accepted entries, for either friends or
    /// family, with icons keyed per name.
    /// </summary>
    public class ListViewManager1
    {
        private WorldSearchConsole worldSearchConsoleInstance;

        public ListViewManager1(WorldSearchConsole worldSearchConsoleInstance)
        {
            this.worldSearchConsoleInstance = worldSearchConsoleInstance;
        }

        /// <summary>
        /// One static client serves every instance and every call rather than a new client per
        /// request.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        public class Friend
        {
            public string Name { get; set; }
            public string ImageData { get; set; }
        }

        public class FriendRequest
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Replaces the contents of friendsListView with friend requests, then friends, for
        /// userName.
        /// </summary>
        public async Task LoadFriendsAndRequests(ListView friendsListView, string userName)
        {
            try
            {
                string friendsPhpUrl = "https://www.gameportal.example/FriendList.php";
                string friendRequestsPhpUrl = "https://www.gameportal.example/GetFriendRequest.php";
                var friendRequestImage = Resources.FriendRequest;

                // A fresh ImageList on every call, shared by requests and friends. Keys from both
                // loaders must therefore stay distinct.
                ImageList imageList = new ImageList
                {
                    ImageSize = new Size(40, 40),
                    ColorDepth = ColorDepth.Depth32Bit
                };
                friendsListView.LargeImageList = imageList;
                friendsListView.View = View.LargeIcon;

                var friendRequestItems = new List<ListViewItem>();
                // Requests are fetched first and collected apart, so they end up above the friends
                // in the list.
                await LoadFriendRequests(friendRequestItems, userName, friendRequestsPhpUrl, imageList, friendRequestImage);

                var friendItems = await LoadFriends(userName, friendsPhpUrl, imageList);

                // Adding friend requests and friends to the ListView
                friendsListView.Items.Clear(); // Clear existing items before adding new ones
                friendsListView.Items.AddRange(friendRequestItems.ToArray());
                friendsListView.Items.AddRange(friendItems.ToArray());
            }
            catch (Exception ex)
            {
                // Friend-list errors only reach the console. The family version shows a message
                // box instead.
                Console.WriteLine("An error occurred: " + ex.Message);
            }
        }

        /// <summary>
        /// Posts userName as the form field "UserName" and appends one item per request to items,
        /// all sharing the request icon.
        /// </summary>
        public async Task LoadFriendRequests(List<ListViewItem> items, string userName, string phpUrl, ImageList imageList, Image friendRequestImage)
        {
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("UserName", userName)
            };

            HttpResponseMessage response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
            string json = await response.Content.ReadAsStringAsync();

            // A body of JSON null gives a null list, and the foreach then throws. Malformed JSON
            // throws here. Either way the exception reaches the caller's catch.
            var friendRequests = JsonConvert.DeserializeObject<List<FriendRequest>>(json);

            foreach (var friendRequest in friendRequests)
            {
                string uniqueKey = "FriendRequest_" + friendRequest.Name;

                ListViewItem friendRequestItem = new ListViewItem
                {
                    Text = friendRequest.Name,
                    Tag = friendRequest.Name,
                    ImageKey = uniqueKey
                };

                // Items whose names repeat share one key, so the icon is stored only once. The
                // "FriendRequest_" prefix keeps a pending request's icon apart from an avatar for
                // the same name.
                if (!imageList.Images.ContainsKey(uniqueKey))
                {
                    imageList.Images.Add(uniqueKey, friendRequestImage);
                }

                items.Add(friendRequestItem);
            }
        }

        /// <summary>
        /// Builds one item per friend, using the decoded avatar or the stock picture. Tag holds the
        /// name for later lookups.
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

            var friends = JsonConvert.DeserializeObject<List<Friend>>(json);
            var placeholderImage = Resources.FoxExample;

            foreach (var friend in friends)
            {
                string uniqueKey = "Friend_" + friend.Name;

                ListViewItem friendItem = new ListViewItem
                {
                    Text = friend.Name,
                    Tag = friend.Name,
                    ImageKey = uniqueKey
                };

                // A missing or empty ImageData gets the stock picture. Bad base64 or undecodable
                // image bytes land in the catch below and get the same picture, so every item's
                // ImageKey always resolves.
                if (!string.IsNullOrEmpty(friend.ImageData))
                {
                    try
                    {
                        byte[] imageBytes = Convert.FromBase64String(friend.ImageData);
                        using (var ms = new System.IO.MemoryStream(imageBytes))
                        {
                            // The stream is released when this using block ends, and the decoded
                            // image goes straight into the ImageList, which draws it at 40x40.
                            var friendImage = Image.FromStream(ms);
                            if (!imageList.Images.ContainsKey(uniqueKey))
                            {
                                imageList.Images.Add(uniqueKey, friendImage);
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

                friendItems.Add(friendItem);
            }

            return friendItems; // Return the friend items list
        }

        public class FamilyMember
        {
            public string Name { get; set; }
            public string ImageData { get; set; } // Image data as base64
        }

        /// <summary>
        /// Same flow as LoadFriendsAndRequests, against the family endpoints.
        /// </summary>
        public async Task LoadFamilyAndRequests(ListView familyListView, string userName)
        {
            try
            {
                Console.WriteLine("Starting LoadFamilyAndRequests method.");
                string familyPhpUrl = "https://www.gameportal.example/FamilyList.php";
                string familyRequestsPhpUrl = "https://www.gameportal.example/GetFamilyRequest.php";
                // Family requests reuse the friend-request icon.
                var familyRequestImage = Resources.FriendRequest;

                ImageList imageList = new ImageList
                {
                    ImageSize = new Size(40, 40),
                    ColorDepth = ColorDepth.Depth32Bit
                };
                familyListView.LargeImageList = imageList;
                familyListView.View = View.LargeIcon;

                var familyRequestItems = new List<ListViewItem>();
                await LoadFamilyRequests(familyRequestItems, userName, familyRequestsPhpUrl, imageList, familyRequestImage);

                var familyItems = await LoadFamily(userName, familyPhpUrl, imageList);

                // Adding family requests and family members to the ListView
                familyListView.Items.Clear(); // Clear existing items before adding new ones
                familyListView.Items.AddRange(familyRequestItems.ToArray());
                familyListView.Items.AddRange(familyItems.ToArray());
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show("An error occurred: " + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Rows are read as FriendRequest because only Name is used.
        /// </summary>
        public async Task LoadFamilyRequests(List<ListViewItem> items, string userName, string phpUrl, ImageList imageList, Image familyRequestImage)
        {
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("UserName", userName)
            };

            HttpResponseMessage response = await httpClient.PostAsync(phpUrl, new FormUrlEncodedContent(postData));
            string json = await response.Content.ReadAsStringAsync();

            var familyRequests = JsonConvert.DeserializeObject<List<FriendRequest>>(json);

            foreach (var familyRequest in familyRequests)
            {
                // The "FamilyRequest_" prefix keeps this key apart from "FamilyMember_" keys in
                // the shared ImageList.
                string uniqueKey = "FamilyRequest_" + familyRequest.Name;

                ListViewItem familyRequestItem = new ListViewItem
                {
                    Text = familyRequest.Name,
                    Tag = familyRequest.Name,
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
        /// Same avatar fallback rules as LoadFriends, keyed with "FamilyMember_".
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
                string uniqueKey = "FamilyMember_" + member.Name;

                ListViewItem memberItem = new ListViewItem
                {
                    Text = member.Name,
                    Tag = member.Name,
                    ImageKey = uniqueKey
                };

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
