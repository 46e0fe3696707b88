/*
 * Drives the app's own dialogs and the message renderer, queuing each dialog's answer before the
 * call that opens it and checking both the returned value and the recorded dialog texts. The
 * renderer test writes a cache for a made-up contact under the program folder, then changes the
 * encryption password to show that a cache written under one password is ignored under another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dorrorel.Tests
{
    public class DialogTests
    {
        [Fact]
        public void CustomMessageBoxShowsTheDialogOfEachButtonSetAndRefusesOthers()
        {
            Ui.Run(async () =>
            {
                // No answer is queued for the OK-only box, and OK is still expected back.
                Assert.Equal(DialogResult.OK, CustomMessageBox.Show("Saved.", "Message", MessageBoxButtons.OK, MessageBoxIcon.None));
                Ui.Answer(DialogResult.Cancel);
                Assert.Equal(DialogResult.Cancel, CustomMessageBox.Show("Leave?", "Message", MessageBoxButtons.OKCancel, MessageBoxIcon.None));
                Ui.Answer(DialogResult.No);
                Assert.Equal(DialogResult.No, CustomMessageBox.Show("Accept?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.None));
                // Only the message texts are recorded, in the order shown; captions are not.
                Assert.Equal(new[] { "Saved.", "Leave?", "Accept?" }, Ui.Dialogs);
                // The three-button set is rejected with an ArgumentException.
                Assert.Throws<ArgumentException>(() => CustomMessageBox.Show("?", "Message", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None));
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void CustomInputDialogGivesTheTextOnOkAndNullOnCancel()
        {
            Ui.Run(async () =>
            {
                // The queued text comes back unchanged from Show.
                Ui.Type("Holidays");
                Assert.Equal("Holidays", await CustomInputDialog.Show("Name of the new category:"));
                // Pressing the last button cancels, and Show then gives null rather than an empty
                // string.
                Ui.Answers(form => form.Controls.OfType<Button>().Last().PerformClick());
                Assert.Null(await CustomInputDialog.Show("Name of the new category:"));
            });
        }

        [Fact]
        public void CustomMessageBoxFounderDowngradesOnlyOnOkWithTheChoiceTicked()
        {
            Ui.Run(async () =>
            {
                // Ticking the single radio button and pressing the first button is the only case
                // here that yields DowngradeToAdmin.
                Ui.Answers(form => { form.Controls.OfType<RadioButton>().Single().Checked = true; form.Controls.OfType<Button>().First().PerformClick(); });
                Assert.Equal(CustomMessageBoxFounder.FounderActionChoice.DowngradeToAdmin, CustomMessageBoxFounder.ShowFounderActions("bob"));
                // The same tick with the last button gives None.
                Ui.Answers(form => { form.Controls.OfType<RadioButton>().Single().Checked = true; form.Controls.OfType<Button>().Last().PerformClick(); });
                Assert.Equal(CustomMessageBoxFounder.FounderActionChoice.None, CustomMessageBoxFounder.ShowFounderActions("bob"));
                Ui.Answers(form => form.Controls.OfType<Button>().First().PerformClick());
                Assert.Equal(CustomMessageBoxFounder.FounderActionChoice.None, CustomMessageBoxFounder.ShowFounderActions("bob"));
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void MessageRendererKeepsEarlierMessagesInItsEncryptedCache()
        {
            Ui.Run(async () =>
            {
                // A fresh contact name on each run keeps caches left by earlier runs out of this
                // test.
                string contact = "renderer" + Guid.NewGuid().ToString("N");
                MessageRenderer.SetEncryptionPassword("secret1");
                var view = new WebView2();
                // Each render uses a new renderer on the same view, so the first message can
                // reappear only through the cache on disk. The angle brackets must be escaped in
                // the page, or the tag stripping that fills view.Text would remove them.
                await new MessageRenderer(view).RenderMessages(new List<JObject> { Message(1, "Hello <friend>") }, contact);
                await new MessageRenderer(view).RenderMessages(new List<JObject> { Message(2, "Second") }, contact);

                Assert.Contains("Hello <friend>", view.Text);
                Assert.Contains("Second", view.Text);
                string cache = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedMessages", contact, "Message.enc"));
                // The cache contains neither the message text nor the markup words as plain text.
                Assert.DoesNotContain("Second", cache);
                Assert.DoesNotContain("message", cache);

                // Another user's password cannot read the cache: only the new message is shown.
                MessageRenderer.SetEncryptionPassword("other");
                // Under the wrong password the old cache is not read, so only this message is
                // shown.
                await new MessageRenderer(view).RenderMessages(new List<JObject> { Message(3, "Third") }, contact);
                Assert.DoesNotContain("Second", view.Text);
                Assert.Contains("Third", view.Text);
            });
        }

        /// <summary>
        /// The id also sets the minute, so id 2 gives a time of 10:02:00 and each message is
        /// distinct.
        /// </summary>
        private static JObject Message(int id, string text) =>
            new JObject { ["MessageID"] = id, ["Timestamp"] = "2026-12-01 10:0" + id + ":00", ["SenderName"] = "bob", ["MessageText"] = text };
    }
}
