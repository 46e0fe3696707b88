/*
 * A WinForms call window that loads a local web page into a WebView2 control and drives it by
 * running JavaScript functions from five image buttons. The constructor builds the controls,
 * stores both names, registers the form with FormHelper, starts the page load without waiting,
 * then shows the two names in read-only text boxes. Each click handler runs one script function in
 * the page. Outside code can push an elapsed time into the window through UpdateTimerTextBox.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Dorrorel
{
    public class VidAudio2 : Form
    {
        private WebView2 webBrowser;
        private string userName;
        private string selectedRecipient;
        private Button button5;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private WebView2 webView21;
        private TextBox TimerTextBox;
        private TextBox MySelfTextBox;
        private TextBox OutgoingTextBox;
        private WebView2 webView22;
        private IContainer components = null;

        public VidAudio2(string userName, string selectedRecipient)
        {
            InitializeComponent();

            this.userName = userName;
            this.selectedRecipient = selectedRecipient;
            FormHelper.RegisterFormClosedEvent(this);

            InitializeWebView2();

            // The text boxes exist only after InitializeComponent, so these assignments must stay
            // after that call.
            OutgoingTextBox.Text = selectedRecipient;
            MySelfTextBox.Text = userName;

        }

        /// <summary>
        /// Runs from the constructor without being awaited, so the form can show before the page
        /// loads. CoreWebView2 exists only after the await below finishes; a button clicked before
        /// that does nothing.
        /// </summary>
        private async void InitializeWebView2()
        {
            // This runs before the first await, so webBrowser is already set when the constructor
            // returns and the handlers never see it null.
            webBrowser = webView22;
            await webBrowser.EnsureCoreWebView2Async(null);

            // WebVideo.html ships beside the executable, whatever the current directory is.
            string htmlFilePath = "file://" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebVideo.html");
            webBrowser.CoreWebView2.Navigate(htmlFilePath);

        }

        private void HideButton_Click(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the script's result and any script error never
            // reach C#.
            webBrowser.CoreWebView2?.ExecuteScriptAsync("hideVideo();");
        }

        private void MuteButton_Click(object sender, EventArgs e)
        {
            webBrowser.CoreWebView2?.ExecuteScriptAsync("toggleMute();");
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            webBrowser.CoreWebView2?.ExecuteScriptAsync("stopCall();");
        }

        private void CallButton_Click(object sender, EventArgs e)
        {
            webBrowser.CoreWebView2?.ExecuteScriptAsync("startCall();");
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            // World stays open beside the call window.
            this.Close();
        }

        public void UpdateTimerTextBox(TimeSpan duration)
        {
            // The hh part holds only hours within a day: 1 h 5 min 3 s shows "01:05:03", while 25
            // h 5 min 3 s also shows "01:05:03" because the day is dropped.
            TimerTextBox.Text = duration.ToString(@"hh\:mm\:ss");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only webView22 shows the page, in a 400 by 400 area, with the buttons in a row below it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VidAudio2));
            webView21 = new WebView2();
            TimerTextBox = new TextBox();
            MySelfTextBox = new TextBox();
            OutgoingTextBox = new TextBox();
            webView22 = new WebView2();
            button5 = new Button();
            button4 = new Button();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            ((ISupportInitialize)webView21).BeginInit();
            ((ISupportInitialize)webView22).BeginInit();
            SuspendLayout();
            // 
            // webView21
            // 
            webView21.AllowExternalDrop = true;
            webView21.CreationProperties = null;
            webView21.DefaultBackgroundColor = Color.White;
            webView21.Location = new Point(18, 15);
            webView21.Margin = new Padding(4);
            webView21.Name = "webView21";
            webView21.Size = new Size(112, 28);
            webView21.TabIndex = 20;
            webView21.ZoomFactor = 1D;
            // 
            // TimerTextBox
            // 
            TimerTextBox.Location = new Point(18, 13);
            TimerTextBox.Margin = new Padding(4);
            TimerTextBox.Name = "TimerTextBox";
            TimerTextBox.ReadOnly = true;
            TimerTextBox.Size = new Size(140, 22);
            TimerTextBox.TabIndex = 21;
            // 
            // MySelfTextBox
            // 
            MySelfTextBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            MySelfTextBox.Location = new Point(278, 13);
            MySelfTextBox.Margin = new Padding(4);
            MySelfTextBox.Name = "MySelfTextBox";
            MySelfTextBox.ReadOnly = true;
            MySelfTextBox.Size = new Size(140, 22);
            MySelfTextBox.TabIndex = 22;
            // 
            // OutgoingTextBox
            // 
            OutgoingTextBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            OutgoingTextBox.Location = new Point(166, 13);
            OutgoingTextBox.Margin = new Padding(4);
            OutgoingTextBox.Name = "OutgoingTextBox";
            OutgoingTextBox.ReadOnly = true;
            OutgoingTextBox.Size = new Size(103, 22);
            OutgoingTextBox.TabIndex = 23;
            // 
            // webView22
            // 
            webView22.AllowExternalDrop = false;
            webView22.BackColor = Color.WhiteSmoke;
            webView22.CreationProperties = null;
            webView22.DefaultBackgroundColor = Color.White;
            webView22.ForeColor = Color.WhiteSmoke;
            webView22.Location = new Point(18, 50);
            webView22.Margin = new Padding(4);
            webView22.Name = "webView22";
            webView22.Size = new Size(400, 400);
            webView22.TabIndex = 24;
            webView22.ZoomFactor = 1D;
            // 
            // button5
            // 
            button5.FlatStyle = FlatStyle.Flat;
            button5.ForeColor = Color.Black;
            button5.Image = Properties.Resources.Button_Hide;
            button5.Location = new Point(175, 459);
            button5.Margin = new Padding(4);
            button5.Name = "button5";
            button5.Size = new Size(75, 62);
            button5.TabIndex = 19;
            button5.UseVisualStyleBackColor = true;
            button5.Click += HideButton_Click;
            // 
            // button4
            // 
            button4.FlatStyle = FlatStyle.Flat;
            button4.ForeColor = Color.Black;
            button4.Image = Properties.Resources.Button_Mute;
            button4.Location = new Point(91, 461);
            button4.Margin = new Padding(4);
            button4.Name = "button4";
            button4.Size = new Size(75, 62);
            button4.TabIndex = 18;
            button4.UseVisualStyleBackColor = true;
            button4.Click += MuteButton_Click;
            // 
            // button3
            // 
            button3.FlatStyle = FlatStyle.Flat;
            button3.ForeColor = Color.Black;
            button3.Image = Properties.Resources.Button_Back;
            button3.Location = new Point(18, 458);
            button3.Margin = new Padding(4);
            button3.Name = "button3";
            button3.Size = new Size(75, 62);
            button3.TabIndex = 17;
            button3.UseVisualStyleBackColor = true;
            button3.Click += BackButton_Click;
            // 
            // button2
            // 
            button2.FlatStyle = FlatStyle.Flat;
            button2.ForeColor = Color.Black;
            button2.Image = Properties.Resources.Button_Stop;
            button2.Location = new Point(259, 459);
            button2.Margin = new Padding(4);
            button2.Name = "button2";
            button2.Size = new Size(75, 62);
            button2.TabIndex = 16;
            button2.UseVisualStyleBackColor = true;
            button2.Click += StopButton_Click;
            // 
            // button1
            // 
            button1.FlatStyle = FlatStyle.Flat;
            button1.ForeColor = Color.Black;
            button1.Image = Properties.Resources.Button_Call;
            button1.Location = new Point(343, 458);
            button1.Margin = new Padding(4);
            button1.Name = "button1";
            button1.Size = new Size(75, 62);
            button1.TabIndex = 15;
            button1.UseVisualStyleBackColor = true;
            button1.Click += CallButton_Click;
            // 
            // VidAudio2
            // 
            AutoScaleDimensions = new SizeF(9F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            ClientSize = new Size(437, 543);
            Controls.Add(webView22);
            Controls.Add(OutgoingTextBox);
            Controls.Add(MySelfTextBox);
            Controls.Add(TimerTextBox);
            Controls.Add(webView21);
            Controls.Add(button5);
            Controls.Add(button4);
            Controls.Add(button3);
            Controls.Add(button2);
            Controls.Add(button1);
            Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            Name = "VidAudio2";
            Text = "Dorrorel";
            ((ISupportInitialize)webView21).EndInit();
            ((ISupportInitialize)webView22).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
