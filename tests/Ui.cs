using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Dorrorel.Tests
{
    /// <summary>
    /// Runs a test on a UI thread with a message loop, answers the modal dialogs the program
    /// opens, and reaches the forms' private members as their own event handlers do.
    /// </summary>
    public static class Ui
    {
        /// <summary>Text of every modal dialog answered, in order.</summary>
        public static readonly List<string> Dialogs = new List<string>();
        private static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private static readonly Dictionary<Form, DateTime> answered = new Dictionary<Form, DateTime>();
        public static readonly HttpClient Server = new HttpClient();
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // Pictures of messages are kept under the temp folder too, by server ids that restart with the server.
            string program = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string path in new[] { Path.Combine(program, "CachedMessages"), Path.Combine(program, "Temp"), Path.Combine(Path.GetTempPath(), "Images") })
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                foreach (Action action in work.GetConsumingEnumerable()) action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs the test on the one UI thread of the test run (Mono's Windows Forms keeps to the
        /// first thread that uses it), pumping messages until the test ends.
        /// </summary>
        public static void Run(Func<Task> test)
        {
            ExceptionDispatchInfo failure = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                Dialogs.Clear();
                answers.Clear();
                Task task = test();
                DateTime end = DateTime.Now.AddSeconds(60);
                while (!task.IsCompleted && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                string forms = string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => $"{f.GetType().Name} (visible {f.Visible}, modal {f.Modal})"));
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                Offline(false);
                if (!task.IsCompleted) failure = ExceptionDispatchInfo.Capture(new TimeoutException($"The test did not finish. Dialogs: {string.Join(" | ", Dialogs)}. Windows: {forms}"));
                else if (task.IsFaulted) failure = ExceptionDispatchInfo.Capture(task.Exception.InnerException);
                done.Set();
            });
            done.Wait();
            failure?.Throw();
        }

        /// <summary>Handles the next modal dialog; unexpected ones are answered OK.</summary>
        public static void Answers(Action<Form> answer) => answers.Enqueue(answer);

        public static void Answer(DialogResult result) => Answers(form => form.DialogResult = result);

        /// <summary>Types into the next dialog's text boxes, in order, and clicks its first button.</summary>
        public static void Type(params string[] texts) => Answers(form =>
        {
            var boxes = form.Controls.OfType<TextBox>().ToList();
            for (int i = 0; i < texts.Length; i++) boxes[i].Text = texts[i];
            form.Controls.OfType<Button>().First().PerformClick();
        });

        private static void AnswerDialogs()
        {
            // A dialog that an answer left open (e.g. after a refused input) is answered again.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(answered.TryGetValue(f, out var at) && at > DateTime.Now.AddSeconds(-1.5))).ToList())
            {
                answered[form] = DateTime.Now;
                Dialogs.Add(string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text)) + Get<string>(form, "msgbox_text"));
                Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : f => f.DialogResult = DialogResult.OK;
                // Posted, so that a dialog the answer opens runs in the message loop, not in this tick.
                form.BeginInvoke(answer, form);
            }
        }

        /// <summary>Waits, with the message loop running, until the condition holds.</summary>
        public static async Task Until(Func<bool> condition, string what, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException($"Waited in vain for: {what}. Dialogs: {string.Join(" | ", Dialogs)}");
                await Task.Delay(100);
            }
        }

        public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);

        public static T Get<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(target);
            }
            return default;
        }

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

        /// <summary>Runs an event handler of the form as a click on its control does.</summary>
        public static void Click(object form, string handler) => Call(form, handler, form, EventArgs.Empty);

        private static readonly Dictionary<FieldInfo, object> onlineClients = new Dictionary<FieldInfo, object>();

        /// <summary>
        /// Requests of new clients, and of the shared client of the classes named, fail as with
        /// the server unreachable, until set back.
        /// </summary>
        public static void Offline(bool offline, params Type[] classes)
        {
            Environment.SetEnvironmentVariable("https_proxy", offline ? "http://127.0.0.1:9" : null);
            foreach (Type type in classes)
            {
                FieldInfo field = type.GetField("httpClient", BindingFlags.Static | BindingFlags.NonPublic);
                if (!onlineClients.ContainsKey(field)) onlineClients[field] = field.GetValue(null);
                field.SetValue(null, new HttpClient());
            }
            if (!offline)
            {
                foreach (var client in onlineClients) client.Key.SetValue(null, client.Value);
                onlineClients.Clear();
            }
        }

        public static async Task<string> PostJson(string path, object value)
        {
            var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(value), System.Text.Encoding.UTF8, "application/json");
            return await (await Server.PostAsync("https://www.groupportal.example/" + path, content)).Content.ReadAsStringAsync();
        }

        /// <summary>Sends a form post to the server stand-in, as a second client would.</summary>
        public static async Task<string> Post(string path, params string[] fields)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2) pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            var response = await Server.PostAsync("https://www.messenger-server.example/" + path, new FormUrlEncodedContent(pairs));
            return await response.Content.ReadAsStringAsync();
        }
    }
}
