/*
 * Exercises the main world window against the server: login, friend and family requests, deleting
 * a friend, sending and polling messages with pictures, the profile editor, account deletion, the
 * call window and email invites. The helpers at the top set up state the way a second client
 * would. LogIn fills the login form and returns the visible World, MakeFriends sends and accepts a
 * request by form posts, SendAs posts a multipart message, and Drop builds a file drag event. Each
 * test queues its dialog answers with Ui.Answer or Ui.Type before the action that opens the
 * dialog, then waits with Ui.Until.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace Dorrorel.Tests
{
    public class WorldTests
    {
        /// <summary>Logs in through the login window, as the program starts.</summary>
        internal static async Task<World> LogIn(string name, string password = null)
        {
            // The window gets its own HttpClient and is shown as the program would show it, and
            // LogIn is awaited directly instead of being triggered through a button.
            var login = new Login(new HttpClient());
            login.Show();
            Ui.Get<TextBox>(login, "UserNameTextBox").Text = name;
            // Without a password, the name followed by "pw" is used, the pattern the test accounts
            // follow; for "sue" that gives "suepw".
            Ui.Get<TextBox>(login, "PasswordTextBox").Text = password ?? name + "pw";
            await login.LogIn();
            // This is the last visible World, the one this login opened, or null when the login
            // failed.
            return Ui.Open<World>();
        }

        internal static async Task MakeFriends(string user, string friend)
        {
            // A request from user to friend, accepted from the friend's side, leaves the two as
            // friends on the server before any window loads them.
            await Ui.Post("SendFriendRequest.php", "UserName", user, "FriendName", friend);
            await Ui.Post("AcceptRequest.php", "UserName", friend, "FriendName", user);
        }

        /// <summary>Sends as the client does; with a picture, as the part images[0] for the text's [IMAGE_ID_0].</summary>
        private static async Task<string> SendAs(string sender, string receiver, string text, string picture = null)
        {
            // The fields match what the client sends, with the timestamp in UTC written as
            // year-month-day then hours:minutes:seconds.
            var content = new MultipartFormDataContent
            {
                { new StringContent(sender), "SenderName" },
                { new StringContent(receiver), "ReceiverName" },
                { new StringContent(text), "MessageText" },
                { new StringContent(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")), "Timestamp" }
            };
            // The picture is attached under the name images[0], so a text holding [IMAGE_ID_0]
            // refers to it.
            if (picture != null) content.Add(new ByteArrayContent(File.ReadAllBytes(picture)), "images[0]", "0.png");
            return await (await Ui.Server.PostAsync("https://www.chat-server.example/SendMessage.php", content)).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Builds a drop of a single file by its full path in the FileDrop format, offering and
        /// allowing only Copy, ready to pass to a DragDrop handler.
        /// </summary>
        internal static DragEventArgs Drop(string file) =>
            new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.GetFullPath(file) }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

        [Fact]
        public void LoginOpensWorldAndRefusesAWrongPassword()
        {
            Ui.Run(async () =>
            {
                var login = new Login(new HttpClient());
                login.Show();
                Ui.Get<TextBox>(login, "UserNameTextBox").Text = "ann";
                Ui.Get<TextBox>(login, "PasswordTextBox").Text = "wrong";
                await login.LogIn();
                // A wrong password leaves the login window visible with a failure dialog and opens
                // no world window.
                Assert.Contains("Login failed", Ui.Dialogs.Last());
                Assert.True(login.Visible);
                Assert.Null(Ui.Open<World>());

                Ui.Get<TextBox>(login, "PasswordTextBox").Text = "annpw";
                await login.LogIn();
                Assert.Equal("ann", Ui.Open<World>().userName);
                Assert.False(login.Visible);
                // After a successful login the name is the last line of Config.txt, and a newly
                // built login window reads it back into its name box.
                Assert.Equal("ann", File.ReadAllLines("Config.txt").Last());
                Assert.Equal("ann", Ui.Get<TextBox>(new Login(new HttpClient()), "UserNameTextBox").Text);
            });
        }

        [Fact]
        public void RequestsAreAcceptedOrDeclinedFromTheLists()
        {
            Ui.Run(async () =>
            {
                await Ui.Post("SendFriendRequest.php", "UserName", "ben", "FriendName", "cid");
                await Ui.Post("SendFamilyRequest.php", "UserName", "dan", "FamilyName", "cid");
                World world = await LogIn("cid");
                var friends = Ui.Get<ListView>(world, "FriendsListView");
                var family = Ui.Get<ListView>(world, "FamilyListView");
                await Ui.Until(() => friends.Items.ContainsKey("ben") && family.Items.ContainsKey("dan"), "requests listed");
                // Incoming requests are tagged with their kind and the sender's name, for example
                // FriendRequest_ben.
                Assert.Equal("FriendRequest_ben", friends.Items["ben"].Tag);
                Assert.Equal("FamilyRequest_dan", family.Items["dan"].Tag);

                // The Yes answer is queued before the click, so the confirmation dialog the click
                // opens accepts the request; the item stays listed, but its tag becomes
                // Friend_ben.
                Ui.Answer(DialogResult.Yes);
                Ui.Call(world, "HandleListViewClick", friends.Items["ben"]);
                await Ui.Until(() => friends.Items.ContainsKey("ben") && (string)friends.Items["ben"].Tag == "Friend_ben", "ben is a friend");

                // Answering No to a family request declines it: the item leaves the list and the
                // server's family list for cid stays empty.
                Ui.Answer(DialogResult.No);
                Ui.Call(world, "HandleListViewClick", family.Items["dan"]);
                await Ui.Until(() => !family.Items.ContainsKey("dan"), "dan's request declined");
                Assert.Equal("[]", await Ui.Post("FamilyList.php", "UserName", "cid"));
            });
        }

        [Fact]
        public void SentRequestsAreListedAndCancelled()
        {
            Ui.Run(async () =>
            {
                await Ui.Post("SendFriendRequest.php", "UserName", "eve", "FriendName", "fay");
                await Ui.Post("SendFamilyRequest.php", "UserName", "eve", "FamilyName", "gus");
                World world = await LogIn("eve");
                var friends = Ui.Get<ListView>(world, "FriendsListView");
                var family = Ui.Get<ListView>(world, "FamilyListView");
                await Ui.Until(() => friends.Items.ContainsKey("fay") && family.Items.ContainsKey("gus"), "sent requests listed");
                // Outgoing requests carry their own tags, distinct for friend and family, and a
                // Yes on clicking them cancels the request.
                Assert.Equal("OutgoingRequest_fay", friends.Items["fay"].Tag);
                Assert.Equal("OutgoingFamilyRequest_gus", family.Items["gus"].Tag);

                Ui.Answer(DialogResult.Yes);
                Ui.Call(world, "HandleListViewClick", friends.Items["fay"]);
                await Ui.Until(() => !friends.Items.ContainsKey("fay"), "friend request cancelled");
                Ui.Answer(DialogResult.Yes);
                Ui.Call(world, "HandleListViewClick", family.Items["gus"]);
                await Ui.Until(() => !family.Items.ContainsKey("gus"), "family request cancelled");
                // The cancellations reach the server too, so neither receiver has a pending
                // request left.
                Assert.Equal("[]", await Ui.Post("GetFriendRequest.php", "UserName", "fay"));
                Assert.Equal("[]", await Ui.Post("GetFamilyRequest.php", "UserName", "gus"));
            });
        }

        [Fact]
        public void AFriendIsDeletedThroughTheListsContextMenu()
        {
            Ui.Run(async () =>
            {
                await MakeFriends("hal", "ida");
                World world = await LogIn("hal");
                var friends = Ui.Get<ListView>(world, "FriendsListView");
                await Ui.Until(() => friends.Items.ContainsKey("ida"), "friend listed");
                friends.Items["ida"].Selected = true;

                Ui.Answer(DialogResult.Yes);
                // The first item of the friends list's context menu deletes the selected friend
                // once the queued Yes confirms it.
                friends.ContextMenuStrip.Items[0].PerformClick();
                await Ui.Until(() => !friends.Items.ContainsKey("ida"), "friend deleted");
                Assert.Contains(Ui.Dialogs, text => text.Contains("has been deleted successfully"));
                // The friendship is gone from the other side as well, and the family list is
                // expected to have its own context menu.
                Assert.Equal("[]", await Ui.Post("FriendList.php", "UserName", "ida"));
                Assert.NotNull(Ui.Get<ListView>(world, "FamilyListView").ContextMenuStrip);
            });
        }

        [Fact]
        public void AConversationOpensAndSendsText()
        {
            Ui.Run(async () =>
            {
                await MakeFriends("jon", "kim");
                await SendAs("kim", "jon", "Hi Jon");
                World world = await LogIn("jon");
                var friends = Ui.Get<ListView>(world, "FriendsListView");
                var chat = Ui.Get<WebView2>(world, "WebView21");
                var box = Ui.Get<RichTextBox>(world, "SendRichTextBox");
                await Ui.Until(() => friends.Items.ContainsKey("kim"), "friend listed");

                // Sending before any conversation is open is refused with a dialog.
                Ui.Click(world, "SendButton_Click");
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("Please select a friend")), "select a friend first");

                // Opening the conversation shows the earlier message in the web view and adds the
                // friend to the active list.
                Ui.Call(world, "HandleListViewClick", friends.Items["kim"]);
                var active = Ui.Get<ListView>(world, "ActiveATMListView");
                await Ui.Until(() => chat.Text.Contains("Hi Jon") && active.Items.ContainsKey("kim"), "conversation shown");

                box.Text = "Hello Kim";
                Ui.Click(world, "SendButton_Click");
                await Ui.Until(() => chat.Text.Contains("Hello Kim"), "sent message shown");
                // Text made only of spaces is not sent: after a second's wait the server still
                // returns two messages for the pair, the one received and the one sent.
                box.Text = "  ";
                Ui.Click(world, "SendButton_Click");
                await Task.Delay(1000);
                Assert.Equal(2, Newtonsoft.Json.Linq.JArray.Parse(await Ui.Post("GetMessages.php", "ReceiverName", "kim", "SenderName", "jon")).Count);

                // A dropped file named like a picture that is none is refused.
                File.WriteAllText("broken.png", "no picture");
                // The drop handler is called directly with a text file named .png. It must report
                // that the picture could not be read and leave GlobalState.IsContentBeingAdded
                // false.
                Ui.Get<MessageHelper>(world, "messageHelper").sendRichTextBox_DragDrop(box, Drop("broken.png"));
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("could not be read")), "broken picture refused");
                Assert.False(GlobalState.IsContentBeingAdded);

                // A message the server refuses stays in the box.
                await Ui.PostJson("DeleteUserData.php", new { usernames = new[] { "kim" } });
                // Once the receiver's data is deleted on the server, sending fails, the server's
                // error is shown, and the typed text stays in the box.
                box.Text = "Still there?";
                Ui.Click(world, "SendButton_Click");
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("Server reported error")), "refusal shown");
                Assert.Equal("Still there?", box.Text);
            });
        }

        [Fact]
        public void NewMessagesArriveByPolling()
        {
            Ui.Run(async () =>
            {
                await MakeFriends("lou", "max");
                await SendAs("max", "lou", "First");
                World world = await LogIn("lou");
                var friends = Ui.Get<ListView>(world, "FriendsListView");
                var chat = Ui.Get<WebView2>(world, "WebView21");
                await Ui.Until(() => friends.Items.ContainsKey("max"), "friend listed");
                Ui.Call(world, "HandleListViewClick", friends.Items["max"]);
                await Ui.Until(() => chat.Text.Contains("First"), "conversation shown");
                // A cache written under another password is kept aside, not overwritten.
                string cache = Path.Combine("CachedMessages", "max", "Message.enc");
                // The conversation cache is overwritten with content encrypted under a different
                // password, so the next save meets a file it cannot read.
                File.WriteAllText(cache, EncryptionHelper.EncryptString("<div class=\"message\" data-message-id=\"0\">Old</div>", "another password"));

                // The polled message carries a picture that its text refers to as [IMAGE_ID_0].
                await SendAs("max", "lou", "Polled [IMAGE_ID_0] picture", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Emojis", "Smileys", "Smileys1.png"));
                // The wait is 12 seconds because the message can arrive only through polling.
                await Ui.Until(() => chat.Text.Contains("Polled"), "new message polled", 12);
                // The picture marker appears as [picture] in the chat text.
                Assert.Contains("Polled [picture] picture", chat.Text);
                // Exactly one file whose name starts with Message.enc. and ends with .unreadable
                // must exist, and it still decrypts with the other password to the old content.
                string kept = Directory.GetFiles(Path.Combine("CachedMessages", "max"), "Message.enc.*.unreadable").Single();
                Assert.Contains("Old", EncryptionHelper.DecryptString(File.ReadAllText(kept), "another password"));
            });
        }

        [Fact]
        public void APictureIsSentWithTheMessage()
        {
            Ui.Run(async () =>
            {
                await MakeFriends("ned", "ola");
                World world = await LogIn("ned");
                var friends = Ui.Get<ListView>(world, "FriendsListView");
                var chat = Ui.Get<WebView2>(world, "WebView21");
                await Ui.Until(() => friends.Items.ContainsKey("ola"), "friend listed");
                Ui.Call(world, "HandleListViewClick", friends.Items["ola"]);

                var helper = Ui.Get<MessageHelper>(world, "messageHelper");
                // The emoji picture is put into the message through the helper before the text is
                // appended.
                await helper.AddEmojiToMessage(new Bitmap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Emojis", "Smileys", "Smileys1.png")));
                Ui.Get<RichTextBox>(world, "SendRichTextBox").AppendText("Look");
                Ui.Click(world, "SendButton_Click");
                await Ui.Until(() => chat.Text.Contains("Look"), "message shown");
                // Mono's RichTextBox holds no picture, so the text keeps no marker; the picture
                // itself is sent and stored.
                var sent = Newtonsoft.Json.Linq.JArray.Parse(await Ui.Post("GetMessages.php", "ReceiverName", "ola", "SenderName", "ned"));
                // The single stored message has exactly one picture id, and the image fetched by
                // that id must be 40 pixels wide.
                var picture = await Ui.Server.GetAsync("https://www.chat-server.example/GetImage.php?id=" + sent.Single()["ImageIDs"].Single());
                Assert.Equal(40, Image.FromStream(await picture.Content.ReadAsStreamAsync()).Width);
                // After sending, no pending picture paths remain in the global state.
                Assert.Empty(GlobalState.ImagePaths);
            });
        }
    
        [Fact]
        public void TheProfileIsLoadedAndSaved()
        {
            Ui.Run(async () =>
            {
                // A banner on the server, and a cached copy that cannot be read: it is fetched again.
                var red = new Bitmap(70, 30);
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                var jpeg = new MemoryStream();
                red.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
                // A red 70 by 30 JPEG banner is uploaded. Red survives JPEG's loss well enough
                // that a red channel above 200 at the centre pixel (35, 15) identifies this
                // banner.
                await Ui.Server.PostAsync("https://www.profile-hub.example/BannerUpload.php", new MultipartFormDataContent { { new StringContent("pia"), "Name" }, { new ByteArrayContent(jpeg.ToArray()), "image", "image.jpg" } });
                string cache = Path.Combine("CachedMessages", "Banners", "pia");
                Directory.CreateDirectory(cache);
                // The unreadable cached banner has to be skipped and the server copy fetched,
                // which the width of 70 confirms.
                File.WriteAllText(Path.Combine(cache, "pia.enc"), "not a picture");
                World world = await LogIn("pia");
                var worldBanner = Ui.Get<PictureBox>(world, "BannerBox");
                await Ui.Until(() => worldBanner.Image.Width == 70, "banner shown in World");
                Assert.True(new Bitmap(worldBanner.Image).GetPixel(35, 15).R > 200);

                // The cache is spoiled again, so the profile window must also fall back to the
                // server copy.
                File.WriteAllText(Path.Combine(cache, "pia.enc"), "not a picture");
                Ui.Click(world, "EditProfileButton_Click");
                var profile = Ui.Open<UserInfos2>();
                // The form's Name property is expected to hold the user name.
                Assert.Equal("pia", profile.Name);
                await Ui.Until(() => Ui.Get<TextBox>(profile, "RealNameTextBox").Text == "Pia Tester", "profile loaded");
                var banner = Ui.Get<PictureBox>(profile, "Banner");
                await Ui.Until(() => banner.Image != null, "banner shown in the profile");
                Assert.True(new Bitmap(banner.Image).GetPixel(35, 15).R > 200);
                Ui.Get<TextBox>(profile, "CityTextBox").Text = "Hamburg";
                Ui.Get<CheckBox>(profile, "DogsCheckBox").Checked = true;
                Ui.Click(profile, "SaveThemAll_Click");
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("Information saved")), "profile saved");
                var data = Newtonsoft.Json.Linq.JArray.Parse(await Ui.Post("GetUserData.php", "Name", "pia"))[0];
                Assert.Equal("Hamburg", (string)data["City"]);
                // Checking the dogs box stores "Dogs" in the CatsAndDogs field.
                Assert.Equal("Dogs", (string)data["CatsAndDogs"]);

                Ui.Click(profile, "Back_Click");
                // Going back shows a World that is a new instance rather than the original one,
                // and the profile window is hidden.
                Assert.NotSame(world, Ui.Open<World>());
                Assert.False(profile.Visible);
            });
        }

        [Fact]
        public void TheAccountIsDeletedOnlyAfterTheNameIsTyped()
        {
            Ui.Run(async () =>
            {
                World world = await LogIn("quinn");
                Ui.Click(world, "EditProfileButton_Click");
                var profile = Ui.Open<UserInfos2>();
                // Answers are consumed in the order the dialogs appear: a mistyped name, then OK
                // on the mismatch message, then the correct name.
                Ui.Type("quin");
                Ui.Answer(DialogResult.OK);
                Ui.Type("quinn");
                Ui.Click(profile, "DeleteAllData_Click");
                // After the correct name, the login window returns, the name is gone from
                // Config.txt and the server no longer accepts that login.
                await Ui.Until(() => Ui.Open<Login>() != null, "login window shown");
                Assert.Contains(Ui.Dialogs, d => d.Contains("does not match"));
                Assert.DoesNotContain("quinn", File.ReadAllLines("Config.txt"));
                Assert.NotEqual("Success", await Ui.Post("Login.php", "Name", "quinn", "Password", "quinnpw"));
            });
        }

        [Fact]
        public void TheCallWindowOpensForTheChosenContact()
        {
            Ui.Run(async () =>
            {
                World world = await LogIn("rex");
                Ui.Click(world, "AudioVideoCall_Click");
                // Without a chosen contact, exactly one dialog appears, asking for a choice first.
                Assert.Contains("First choose someone", Ui.Dialogs.Single());
                // The recipient is set directly on the field instead of being chosen from a list.
                world.selectedRecipient = "sue";
                Ui.Click(world, "AudioVideoCall_Click");
                var call = Ui.Open<VidAudio2>();
                var page = Ui.Get<WebView2>(call, "webView22");
                await Ui.Until(() => page.Text.Contains("Press Call"), "call page shown");
                // Both field names refer to the same WebView2 instance.
                Assert.Same(page, Ui.Get<WebView2>(call, "webBrowser"));
                // The buttons are only clicked; the test passes as long as none of these handlers
                // throws.
                Ui.Click(call, "CallButton_Click");
                Ui.Click(call, "MuteButton_Click");
                Ui.Click(call, "HideButton_Click");
                Ui.Click(call, "StopButton_Click");
            });
        }

        [Fact]
        public void InvitingByEmailOpensTheMailProgramOrSaysWhyNot()
        {
            Ui.Run(async () =>
            {
                World world = await LogIn("tom");
                Ui.Get<TextBox>(world, "FriendsEmail").Text = "friend@example.com";
                Ui.Click(world, "InviteButton_Click");
                // Half a second is allowed for the mail launch, and every dialog shown, if any,
                // must mention the default email client.
                await Task.Delay(500);
                // Where no mail program is installed, the code's own error box is the result.
                Assert.All(Ui.Dialogs, d => Assert.Contains("default email client", d));
            });
        }

    }
}
