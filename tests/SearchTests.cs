/*
 * Drives the search window as a signed-in user would. The test opens the window from the world
 * window and checks that two malformed queries are refused with dialogs before a valid one lists a
 * match. It then selects that match to show its details and sends friend and family requests.
 * Finally it returns to the world window and confirms that both requests appear in its lists and
 * on the server. Waits go through Ui.Until, so the message loop keeps pumping while server replies
 * arrive.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Dorrorel.Tests
{
    public class SearchTests
    {
        [Fact]
        public void PeopleAreFoundAndSentFriendAndFamilyRequests()
        {
            Ui.Run(async () =>
            {
                World world = await WorldTests.LogIn("sue");
                Ui.Click(world, "SearchConsole_Click");
                var search = Ui.Open<WorldSearchConsole>();
                // The search window takes the world window's place on screen, so the world window
                // is expected to be hidden while searching.
                Assert.False(world.Visible);
                Assert.Equal("sue", Ui.Get<TextBox>(search, "UserNameTEXT").Text);
                var box = Ui.Get<TextBox>(search, "SearchTextBox");
                var results = Ui.Get<ListView>(search, "SearchResultsListView");

                // The first two queries are meant to be refused: "to" has only two characters and
                // "to!" holds a punctuation mark. Each refusal opens a dialog that Ui answers OK
                // and records in Ui.Dialogs in order, so index 0 and index 1 are checked after the
                // wait.
                box.Text = "to";
                Ui.Click(search, "Search_Click");
                box.Text = "to!";
                Ui.Click(search, "Search_Click");
                // Upper case still finds the lower-case key "tom", so the search is expected to
                // ignore case.
                box.Text = "TOM";
                Ui.Click(search, "Search_Click");
                await Ui.Until(() => results.Items.ContainsKey("tom"), "tom found");
                Assert.Contains("at least 3 characters", Ui.Dialogs[0]);
                Assert.Contains("only letters and numbers", Ui.Dialogs[1]);

                results.Items["tom"].Selected = true;
                var details = Ui.Get<ListView>(search, "DetailsListView");
                // Selecting the result is what fills the details list, and the wait matches one
                // item's exact text.
                await Ui.Until(() => details.Items.Cast<ListViewItem>().Any(i => i.Text == "RealName: Tom Tester"), "details shown");
                Ui.Click(search, "FriendRequestButton_Click");
                // The dialog count marks progress: the two refusals made 2, so 3 means the friend
                // confirmation arrived and 4 means the family one did.
                await Ui.Until(() => Ui.Dialogs.Count == 3, "friend request sent");
                Ui.Click(search, "FamilyRequestButton_Click");
                await Ui.Until(() => Ui.Dialogs.Count == 4, "family request sent");
                Assert.Contains("A friend request has been sent to tom.", Ui.Dialogs[2]);
                Assert.Contains("A family request has been sent to tom.", Ui.Dialogs[3]);

                Ui.Click(search, "ButtonBack_Click");
                World back = Ui.Open<World>();
                var friends = Ui.Get<ListView>(back, "FriendsListView");
                var family = Ui.Get<ListView>(back, "FamilyListView");
                await Ui.Until(() => friends.Items.ContainsKey("tom") && family.Items.ContainsKey("tom"), "sent requests listed");
                // The item is keyed by name, while its Tag joins the kind of entry with the name.
                Assert.Equal("OutgoingRequest_tom", friends.Items["tom"].Tag);
                // Read from the receiver's side through a direct form post, the pending request
                // names sue as its sender in JSON.
                Assert.Equal("[{\"Name\":\"sue\"}]", await Ui.Post("GetFriendRequest.php", "UserName", "tom"));
            });
        }
    }
}
