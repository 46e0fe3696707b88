/*
 * Runs the group windows end to end against the test server. Each test creates its groups through
 * the server or the UI, logs a user in, opens the Groups window and calls its handlers by name,
 * with answers for the dialogs to come queued in advance and the shown dialog texts checked. Waits
 * poll a condition because loading, sending and polling complete later. Several steps cut the
 * server off to check the error messages and then restore it. Some cache files are written by hand
 * to check that unreadable caches are set aside or fetched again.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace Dorrorel.Tests
{
    public class GroupTests
    {
        /// <summary>
        /// Posts a full group record straight to the server. With Privat set to "1", the edit test
        /// finds the private box ticked; the other tests use the default "2".
        /// </summary>
        private static Task<string> CreateGroup(string name, string founder, string privat = "2") =>
            Ui.PostJson("GroupList.php", new { GroupName = name, Provenance = "", MultiCulti = "0", SpokenLanguage = "English", FoundingIdea = "", GroupSlogan = "", DateOfFoundation = "2026-01-02", AboutTheGroup = "", Privat = privat, Founder = founder });

        /// <summary>
        /// Logs in, opens Groups from the World window and, when a group name is given, waits for
        /// the item keyed by that name and selects it, so later handlers act on that group.
        /// </summary>
        private static async Task<Groups> OpenGroups(string user, string group = null)
        {
            World world = await WorldTests.LogIn(user);
            Ui.Click(world, "Groups_Click");
            Groups groups = Ui.Open<Groups>();
            var list = Ui.Get<ListView>(groups, "GroupsListView");
            if (group != null)
            {
                await Ui.Until(() => list.Items.ContainsKey(group), group + " listed");
                list.Items[group].Selected = true;
            }
            return groups;
        }

        [Fact]
        public void GroupMembersAreReadAsNamesOrAsObjectsHoldingTheName()
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.Converters.Add(new MemberResponseConverter("member"));
            // One member is a bare string and the other is an object under the key given to the
            // converter; both come out as plain names, in order.
            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Groups.Data>("{\"groups\":[{\"GroupName\":\"A\",\"Members\":[\"ann\",{\"member\":\"ben\"}]}]}", settings);
            Assert.Equal(new[] { "ann", "ben" }, data.Groups.Single().Members);
        }

        [Fact]
        public void AGroupIsCreatedAndGetsCategories()
        {
            Ui.Run(async () =>
            {
                Groups groups = await OpenGroups("uma");
                // The name is queued before the click so the prompt that asks for it gets an
                // answer.
                Ui.Type("UmaClub");
                Ui.Click(groups, "NewGroupButton_Click");
                await Ui.Until(() => Ui.Open<GroupInfos2>() != null, "group settings open");
                var settings = Ui.Open<GroupInfos2>();
                // Saving with neither Private nor Public ticked is refused with a message.
                Ui.Click(settings, "SaveButton_Click");
                Assert.Contains("either Private or Public", Ui.Dialogs.Last());
                Ui.Get<CheckBox>(settings, "PublicCheckBox").Checked = true;
                // With the server unreachable the save reports a failure, which the third dialog
                // marks.
                Ui.Offline(true);
                Ui.Click(settings, "SaveButton_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 3, "unreachable server reported");
                Ui.Offline(false);
                Assert.Contains("Failed to add group", Ui.Dialogs.Last());
                // Once the server is back, the same save succeeds and a new Groups window replaces
                // the old one, so the wait compares against the first instance.
                Ui.Click(settings, "SaveButton_Click");
                await Ui.Until(() => Ui.Open<Groups>() != null && Ui.Open<Groups>() != groups, "groups shown again");

                var next = Ui.Open<Groups>();
                var categories = Ui.Get<ListView>(next, "CategoriesListView");
                // A new group starts with the General category.
                await Ui.Until(() => categories.Items.ContainsKey("General"), "first category listed");
                Ui.Type("Music");
                Ui.Click(next, "AddCategoryButton_Click");
                await Ui.Until(() => categories.Items.ContainsKey("Music"), "new category listed");
                // The second add is cancelled with the prompt's last button. After a short wait,
                // the server must still list only the two categories.
                Ui.Answers(form => form.Controls.OfType<Button>().Last().PerformClick());
                Ui.Click(next, "AddCategoryButton_Click");
                await Task.Delay(500);
                Assert.Equal("[\"General\",\"Music\"]", await Ui.Post("GetGroupCategories.php", "GroupName", "UmaClub"));

                Ui.Click(next, "BackButton_Click");
                // Back returns to the World window of the same user.
                Assert.Equal("uma", Ui.Open<World>().userName);
            });
        }

        [Fact]
        public void TheGroupChatSendsAndPollsMessages()
        {
            Ui.Run(async () =>
            {
                // The founder creates the group, and a second user is added directly so that
                // user's message can be polled later.
                await CreateGroup("VicTalk", "vic");
                await Ui.Post("AddMeToGroup.php", "GroupName", "VicTalk", "UserName", "wes");
                Groups groups = await OpenGroups("vic", "VicTalk");
                var categories = Ui.Get<ListView>(groups, "CategoriesListView");
                var chat = Ui.Get<WebView2>(groups, "WebView21");
                await Ui.Until(() => categories.Items.ContainsKey("General"), "category listed");

                // Sending with a group but no category selected is refused, and this is the only
                // dialog so far.
                Ui.Click(groups, "SendButton_Click");
                Assert.Contains("select a group and a category", Ui.Dialogs.Single());
                categories.Items["General"].Selected = true;
                await Task.Delay(500);
                Ui.Get<RichTextBox>(groups, "SendRichTextBox").Text = "Welcome all";
                Ui.Click(groups, "SendButton_Click");
                await Ui.Until(() => chat.Text.Contains("Welcome all"), "message shown");
                // A cache that this user's password cannot decrypt is placed in the chat's folder.
                // When the chat renders again, that cache must be kept as a renamed .unreadable
                // file that still decrypts with its own password.
                File.WriteAllText(Path.Combine("CachedMessages", "VicTalk", "General", "Message.enc"), EncryptionHelper.EncryptString("<div class=\"message\" data-message-id=\"0\">Old</div>", "another password"));

                var content = new MultipartFormDataContent
                {
                    { new StringContent("wes"), "SenderName" },
                    { new StringContent("VicTalk"), "GroupName" },
                    { new StringContent("General"), "CategoryName" },
                    { new StringContent("Thanks Vic"), "MessageText" },
                    { new StringContent(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")), "Timestamp" }
                };
                // The other member posts straight to the server, so the text can reach the chat
                // only through polling; 12 is passed as the wait limit for that.
                await Ui.Server.PostAsync("https://www.groupchat.example/UploadGroupChannelMessage.php", content);
                await Ui.Until(() => chat.Text.Contains("Thanks Vic") && chat.Text.Contains("wes"), "member's message polled", 12);
                string kept = Directory.GetFiles(Path.Combine("CachedMessages", "VicTalk", "General"), "Message.enc.*.unreadable").Single();
                Assert.Contains("Old", EncryptionHelper.DecryptString(File.ReadAllText(kept), "another password"));

                var helper = Ui.Get<GroupMessageHelper>(groups, "groupMessageHelper");
                // A file with a picture name but plain text inside is dropped on the send box. The
                // drop is refused with a message, and the content-adding flag is false afterwards.
                File.WriteAllText("broken.png", "no picture");
                helper.sendRichTextBox_DragDrop(null, WorldTests.Drop("broken.png"));
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("could not be read")), "broken picture refused");
                Assert.False(GlobalState.IsContentBeingAdded);

                // A message the server refuses stays in the box.
                await Ui.PostJson("DeleteGroup.php", new { GroupName = "VicTalk", Founder = "vic" });
                Ui.Get<RichTextBox>(groups, "SendRichTextBox").Text = "Anyone?";
                Ui.Click(groups, "SendButton_Click");
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("Server reported error")), "refusal shown");
                Assert.Equal("Anyone?", Ui.Get<RichTextBox>(groups, "SendRichTextBox").Text);
            });
        }

        [Fact]
        public void GroupsAreFoundJoinedAndLeft()
        {
            Ui.Run(async () =>
            {
                await CreateGroup("OpenHouse", "vic");
                Groups groups = await OpenGroups("xia");
                // The search term is lower case and only part of the name, and exactly one result
                // is expected.
                Ui.Click(groups, "SearchGroupsButton_Click");
                var search = Ui.Open<GroupSearchConsole>();
                var results = Ui.Get<ListView>(search, "SearchResultsListView");
                var mine = Ui.Get<ListView>(search, "GroupsListView");
                Ui.Get<RichTextBox>(search, "GroupSearchTextBox").Text = "house";
                Ui.Click(search, "Search_Click");
                await Ui.Until(() => results.Items.Count == 1, "group found");
                results.Items[0].Selected = true;
                var rightClick = new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);

                // A right-click on a result asks for confirmation; Yes joins the group, which then
                // shows in the user's list, and the server lists both members.
                Ui.Answer(DialogResult.Yes);
                Ui.Call(search, "SearchResultsListView_MouseClick", results, rightClick);
                await Ui.Until(() => mine.Items.Cast<ListViewItem>().Any(i => i.Text == "OpenHouse"), "joined group listed");
                Assert.Contains("[\"vic\",\"xia\"]", await Ui.Server.GetStringAsync("https://www.groupservice.example/GetGroups.php?userName=xia"));

                // Two answers are queued. The first makes the server unreachable and confirms
                // leaving; the second restores the server and closes the error message.
                Ui.Answers(form => { Ui.Offline(true, typeof(GroupSearchConsole)); form.DialogResult = DialogResult.Yes; });
                Ui.Answers(form => { Ui.Offline(false); form.DialogResult = DialogResult.OK; });
                Ui.Call(search, "SearchResultsListView_MouseClick", results, rightClick);
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("error while removing")), "unreachable server reported");
                // Confirming again while online removes the group from the user's list with a
                // success message.
                Ui.Answer(DialogResult.Yes);
                Ui.Call(search, "SearchResultsListView_MouseClick", results, rightClick);
                await Ui.Until(() => mine.Items.Count == 0, "left group gone");
                Assert.Contains(Ui.Dialogs, d => d.Contains("successfully removed"));

                Ui.Click(search, "BackButton_Click");
                // Back opens a new Groups window rather than returning to the earlier one.
                Assert.NotSame(groups, Ui.Open<Groups>());
            });
        }

        [Fact]
        public void MembersAreInvitedAndInvitationsCancelled()
        {
            Ui.Run(async () =>
            {
                // The founder's own group is created private and must be selected before searching
                // for people.
                await CreateGroup("YanCrew", "yan", "1");
                Groups groups = await OpenGroups("yan");
                Ui.Click(groups, "MembersButton_Click");
                var console = Ui.Open<GroupMemberConsole>();
                var mine = Ui.Get<ListView>(console, "GroupsListView");
                var people = Ui.Get<ListView>(console, "SearchResultsListView");
                await Ui.Until(() => mine.Items.Count == 1, "own group listed");
                mine.Items[0].Selected = true;
                Ui.Get<TextBox>(console, "SearchTextBox").Text = "zoe";
                // Search and invite each fail once while offline, and each failure adds a dialog;
                // the invite's message names the connection problem. The list is then cleared, so
                // later indexes start at zero.
                Ui.Offline(true, typeof(GroupMemberConsole));
                Ui.Click(console, "Search_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 1, "unreachable server reported");
                Ui.Offline(false);
                Ui.Click(console, "Search_Click");
                await Ui.Until(() => people.Items.Count == 1, "person found");
                people.Items[0].Selected = true;
                await Ui.Until(() => Ui.Get<ListView>(console, "ListViewMemberResultsDetails").Items.Count > 0, "person's details shown");
                Ui.Offline(true, typeof(GroupMemberConsole));
                Ui.Click(console, "ButtonInvite_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 2, "unreachable server reported");
                Ui.Offline(false);
                Assert.Contains("issue connecting to the server", Ui.Dialogs[1]);
                Ui.Dialogs.Clear();

                Ui.Click(console, "ButtonInvite_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 1, "invited");
                Ui.Click(console, "CancelButton_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 2, "invitation cancelled");
                // After the cancellation the server refuses the direct add with 403, so joining
                // needs a standing invitation.
                Assert.Equal(403, (int)(await Ui.Server.PostAsync("https://www.groupservice.example/AddMeToGroup.php", new FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("GroupName", "YanCrew"), new System.Collections.Generic.KeyValuePair<string, string>("UserName", "zoe") }))).StatusCode);
                Ui.Click(console, "ButtonInvite_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 3, "invited again");
                // With a new invitation the direct add succeeds, and inviting the person again
                // gives the already-a-member message.
                await Ui.Post("AddMeToGroup.php", "GroupName", "YanCrew", "UserName", "zoe");
                Ui.Click(console, "ButtonInvite_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 4, "member not invited");

                Assert.Equal("zoe has been successfully invited to the group YanCrew.", Ui.Dialogs[0]);
                Assert.Equal("zoe's invitation to the group YanCrew has been successfully canceled.", Ui.Dialogs[1]);
                Assert.Equal("Is already a member of the group.", Ui.Dialogs[3]);
                Ui.Click(console, "ButtonBack_Click");
                Assert.NotSame(groups, Ui.Open<Groups>());
            });
        }

        [Fact]
        public void AGroupIsEditedAndDeletedOnlyByItsFounder()
        {
            Ui.Run(async () =>
            {
                // The group gets a banner on the server while its local banner cache holds plain
                // text, so opening the settings must fetch the banner again before a picture can
                // show.
                await CreateGroup("WesHall", "wes", "1");
                var banner = new MultipartFormDataContent { { new StringContent("WesHall"), "GroupName" }, { new ByteArrayContent(File.ReadAllBytes("Emojis/Animals/Animals1.png")), "banner", "image.jpg" } };
                await Ui.Server.PostAsync("https://www.groupportal.example/GroupBannerUpload.php", banner);
                Directory.CreateDirectory("CachedMessages/WesHall/Banners");
                File.WriteAllText("CachedMessages/WesHall/Banners/WesHall.enc", "not a picture");
                Groups groups = await OpenGroups("wes", "WesHall");
                Ui.Click(groups, "EditGroupButton_Click");
                var settings = Ui.Open<GroupInfos2>();
                // The private flag and the spoken language are loaded from the server into the
                // form.
                await Ui.Until(() => Ui.Get<CheckBox>(settings, "PrivateCheckBox").Checked, "private group loaded");
                await Ui.Until(() => Ui.Get<PictureBox>(settings, "GroupBannerPicBox").Image != null, "banner fetched again for an unreadable cache");
                Assert.False(Ui.Get<CheckBox>(settings, "PublicCheckBox").Checked);
                Assert.Equal("English", Ui.Get<TextBox>(settings, "SpokenLanguageTextBox").Text);

                // Two answers are queued for the delete prompts, the group name and then the
                // founder; a name other than the group's founder is refused.
                Ui.Type("WesHall", "vic");
                Ui.Click(settings, "DeleteGroupButton_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 2, "wrong founder refused");
                Assert.Equal("Wrong founder Name!", Ui.Dialogs[1]);
                // With the right founder, the group is deleted on the server and the Groups window
                // comes back.
                Ui.Type("WesHall", "wes");
                Ui.Click(settings, "DeleteGroupButton_Click");
                await Ui.Until(() => Ui.Dialogs.Any(d => d.Contains("Group deleted successfully")), "group deleted");
                Assert.DoesNotContain("WesHall", await Ui.Server.GetStringAsync("https://www.groupportal.example/GetGroups.php?userName=wes"));
                await Ui.Until(() => Ui.Open<Groups>() != null, "groups window back after the deletion");
            });
        }
    }
}
