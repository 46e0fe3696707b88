// Stand-in for the Edge WebView2 browser control, which runs only on Windows. It has only the
// members Dorrorel uses. It runs no script and renders no HTML: it shows the text of the last
// document it was given, so that a chat can be read on screen.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, BackColor = Color.White };

        public WebView2()
        {
            Controls.Add(page);
        }

        public CoreWebView2 CoreWebView2 { get; private set; }
        public bool AllowExternalDrop { get; set; }
        public object CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; }
        public double ZoomFactor { get; set; }

        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

        public Task EnsureCoreWebView2Async(object environment = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
                CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs());
            }
            return Task.CompletedTask;
        }

        public void NavigateToString(string html)
        {
            // Pictures become a marker, blocks a line break; every other tag is dropped.
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<img[^>]*>", "[picture]", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s*<(br|/div|/p|/h\d)[^>]*>\s*", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            Text = Regex.Replace(text.Trim(), @"[ \t]*\n\s*", "\r\n");
            page.Text = Text;
            page.SelectionStart = page.TextLength;
            page.ScrollToCaret();
        }

        public Task<string> ExecuteScriptAsync(string script)
        {
            return Task.FromResult("null");
        }

        internal void Navigate(string uri)
        {
            string path = new Uri(uri).LocalPath;
            NavigateToString(File.Exists(path) ? File.ReadAllText(path) : "");
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        private readonly WinForms.WebView2 view;

        internal CoreWebView2(WinForms.WebView2 view)
        {
            this.view = view;
        }

        // Raised by a page's script; the stand-in runs none.
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public void Navigate(string uri) => view.Navigate(uri);

        public Task<string> ExecuteScriptAsync(string script) => view.ExecuteScriptAsync(script);

        public Task<string> AddScriptToExecuteOnDocumentCreatedAsync(string script) => Task.FromResult(Guid.NewGuid().ToString());
    }

    public class CoreWebView2InitializationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess => true;
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        public string WebMessageAsJson { get; }
    }
}
