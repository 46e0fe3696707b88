namespace Dorrorel
{
    partial class World
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(World));
            UserNameTEXT = new System.Windows.Forms.TextBox();
            FriendsListView = new System.Windows.Forms.ListView();
            FamilyListView = new System.Windows.Forms.ListView();
            FriendsEmail = new System.Windows.Forms.TextBox();
            WebView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
            UserPicBox = new System.Windows.Forms.PictureBox();
            this.Groups = new System.Windows.Forms.Button();
            BannerBox = new System.Windows.Forms.PictureBox();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            button3 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            InviteButton = new System.Windows.Forms.Button();
            SendButton = new System.Windows.Forms.Button();
            EditProfileButton = new System.Windows.Forms.Button();
            ActiveATMListView = new System.Windows.Forms.ListView();
            EmojisButton = new System.Windows.Forms.Button();
            SendRichTextBox = new System.Windows.Forms.RichTextBox();
            ProgressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)WebView21).BeginInit();
            ((System.ComponentModel.ISupportInitialize)UserPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BannerBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // UserNameTEXT
            // 
            UserNameTEXT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            UserNameTEXT.BackColor = System.Drawing.Color.White;
            UserNameTEXT.Enabled = false;
            UserNameTEXT.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            UserNameTEXT.Location = new System.Drawing.Point(1069, 136);
            UserNameTEXT.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            UserNameTEXT.Name = "UserNameTEXT";
            UserNameTEXT.ReadOnly = true;
            UserNameTEXT.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            UserNameTEXT.Size = new System.Drawing.Size(222, 29);
            UserNameTEXT.TabIndex = 6;
            UserNameTEXT.Text = "                 ";
            // 
            // FriendsListView
            // 
            FriendsListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            FriendsListView.BackColor = System.Drawing.Color.White;
            FriendsListView.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            FriendsListView.Location = new System.Drawing.Point(14, 367);
            FriendsListView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            FriendsListView.Name = "FriendsListView";
            FriendsListView.Size = new System.Drawing.Size(221, 553);
            FriendsListView.TabIndex = 12;
            FriendsListView.UseCompatibleStateImageBehavior = false;
            FriendsListView.View = System.Windows.Forms.View.List;
            // 
            // FamilyListView
            // 
            FamilyListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            FamilyListView.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            FamilyListView.Location = new System.Drawing.Point(1069, 367);
            FamilyListView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            FamilyListView.Name = "FamilyListView";
            FamilyListView.Size = new System.Drawing.Size(221, 426);
            FamilyListView.TabIndex = 13;
            FamilyListView.UseCompatibleStateImageBehavior = false;
            FamilyListView.View = System.Windows.Forms.View.List;
            // 
            // FriendsEmail
            // 
            FriendsEmail.BackColor = System.Drawing.Color.White;
            FriendsEmail.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FriendsEmail.Location = new System.Drawing.Point(16, 141);
            FriendsEmail.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            FriendsEmail.Name = "FriendsEmail";
            FriendsEmail.Size = new System.Drawing.Size(221, 25);
            FriendsEmail.TabIndex = 19;
            FriendsEmail.Text = "Enter email of a friend...";
            FriendsEmail.MouseClick += FriendsEmail_MouseClick;
            FriendsEmail.KeyPress += FriendsEmail_KeyPress;
            // 
            // WebView21
            // 
            WebView21.AllowExternalDrop = false;
            WebView21.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            WebView21.BackColor = System.Drawing.Color.White;
            WebView21.CreationProperties = null;
            WebView21.DefaultBackgroundColor = System.Drawing.Color.White;
            WebView21.Location = new System.Drawing.Point(245, 414);
            WebView21.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            WebView21.Name = "WebView21";
            WebView21.Size = new System.Drawing.Size(819, 380);
            WebView21.TabIndex = 24;
            WebView21.ZoomFactor = 1D;
            // 
            // UserPicBox
            // 
            UserPicBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            UserPicBox.BackColor = System.Drawing.Color.Transparent;
            UserPicBox.BackgroundImage = global::Dorrorel.Properties.Resources.FoxExample1;
            UserPicBox.Image = global::Dorrorel.Properties.Resources.ProfilBildOverlay;
            UserPicBox.Location = new System.Drawing.Point(1192, 12);
            UserPicBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            UserPicBox.Name = "UserPicBox";
            UserPicBox.Size = new System.Drawing.Size(100, 100);
            UserPicBox.TabIndex = 4;
            UserPicBox.TabStop = false;
            // 
            // Groups
            // 
            this.Groups.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Groups.BackColor = System.Drawing.Color.Transparent;
            this.Groups.BackgroundImage = global::Dorrorel.Properties.Resources.Button_Group;
            this.Groups.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Groups.FlatAppearance.BorderSize = 0;
            this.Groups.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.Groups.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Groups.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Groups.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Groups.Location = new System.Drawing.Point(1171, 847);
            this.Groups.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Groups.Name = "Groups";
            this.Groups.Size = new System.Drawing.Size(100, 29);
            this.Groups.TabIndex = 35;
            this.Groups.UseVisualStyleBackColor = false;
            this.Groups.Click += Groups_Click;
            // 
            // BannerBox
            // 
            BannerBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            BannerBox.BackgroundImage = global::Dorrorel.Properties.Resources.Header2;
            BannerBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            BannerBox.Image = global::Dorrorel.Properties.Resources.Header2;
            BannerBox.Location = new System.Drawing.Point(299, 14);
            BannerBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            BannerBox.Name = "BannerBox";
            BannerBox.Size = new System.Drawing.Size(704, 304);
            BannerBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            BannerBox.TabIndex = 34;
            BannerBox.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.BackgroundImage = global::Dorrorel.Properties.Resources.InviteEmail;
            pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            pictureBox3.Location = new System.Drawing.Point(33, 12);
            pictureBox3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(190, 104);
            pictureBox3.TabIndex = 33;
            pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            pictureBox2.BackgroundImage = global::Dorrorel.Properties.Resources.Family;
            pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            pictureBox2.Location = new System.Drawing.Point(1090, 212);
            pictureBox2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(190, 140);
            pictureBox2.TabIndex = 32;
            pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImage = global::Dorrorel.Properties.Resources.Friends;
            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            pictureBox1.Location = new System.Drawing.Point(33, 212);
            pictureBox1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(190, 140);
            pictureBox1.TabIndex = 31;
            pictureBox1.TabStop = false;
            // 
            // button3
            // 
            button3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button3.BackColor = System.Drawing.Color.Transparent;
            button3.BackgroundImage = global::Dorrorel.Properties.Resources.Button_Video;
            button3.Cursor = System.Windows.Forms.Cursors.Hand;
            button3.FlatAppearance.BorderSize = 0;
            button3.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            button3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            button3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button3.Location = new System.Drawing.Point(1171, 887);
            button3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(100, 29);
            button3.TabIndex = 26;
            button3.UseVisualStyleBackColor = false;
            button3.Click += AudioVideoCall_Click;
            // 
            // button2
            // 
            button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button2.BackColor = System.Drawing.Color.Transparent;
            button2.BackgroundImage = global::Dorrorel.Properties.Resources.Button_Search;
            button2.Cursor = System.Windows.Forms.Cursors.Hand;
            button2.FlatAppearance.BorderSize = 0;
            button2.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button2.Location = new System.Drawing.Point(1171, 807);
            button2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(100, 29);
            button2.TabIndex = 23;
            button2.UseVisualStyleBackColor = false;
            button2.Click += SearchConsole_Click;
            // 
            // InviteButton
            // 
            InviteButton.BackColor = System.Drawing.Color.Transparent;
            InviteButton.BackgroundImage = global::Dorrorel.Properties.Resources.Button_Invite;
            InviteButton.Cursor = System.Windows.Forms.Cursors.Hand;
            InviteButton.FlatAppearance.BorderSize = 0;
            InviteButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            InviteButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            InviteButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            InviteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            InviteButton.Location = new System.Drawing.Point(72, 177);
            InviteButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            InviteButton.Name = "InviteButton";
            InviteButton.Size = new System.Drawing.Size(100, 29);
            InviteButton.TabIndex = 18;
            InviteButton.UseVisualStyleBackColor = false;
            InviteButton.Click += InviteButton_Click;
            // 
            // SendButton
            // 
            SendButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            SendButton.BackColor = System.Drawing.Color.Transparent;
            SendButton.BackgroundImage = global::Dorrorel.Properties.Resources.Button_Send;
            SendButton.Cursor = System.Windows.Forms.Cursors.Hand;
            SendButton.FlatAppearance.BorderSize = 0;
            SendButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            SendButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            SendButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            SendButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            SendButton.Location = new System.Drawing.Point(1045, 887);
            SendButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            SendButton.Name = "SendButton";
            SendButton.Size = new System.Drawing.Size(100, 29);
            SendButton.TabIndex = 17;
            SendButton.UseVisualStyleBackColor = false;
            SendButton.Click += SendButton_Click;
            // 
            // EditProfileButton
            // 
            EditProfileButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            EditProfileButton.BackColor = System.Drawing.Color.Transparent;
            EditProfileButton.BackgroundImage = global::Dorrorel.Properties.Resources.Button_EditProfile;
            EditProfileButton.Cursor = System.Windows.Forms.Cursors.Hand;
            EditProfileButton.FlatAppearance.BorderSize = 0;
            EditProfileButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            EditProfileButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            EditProfileButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            EditProfileButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            EditProfileButton.Location = new System.Drawing.Point(1129, 177);
            EditProfileButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            EditProfileButton.Name = "EditProfileButton";
            EditProfileButton.Size = new System.Drawing.Size(100, 29);
            EditProfileButton.TabIndex = 8;
            EditProfileButton.UseVisualStyleBackColor = false;
            EditProfileButton.Click += EditProfileButton_Click;
            // 
            // ActiveATMListView
            // 
            ActiveATMListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ActiveATMListView.BackColor = System.Drawing.Color.White;
            ActiveATMListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            ActiveATMListView.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            ActiveATMListView.Location = new System.Drawing.Point(245, 367);
            ActiveATMListView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ActiveATMListView.Name = "ActiveATMListView";
            ActiveATMListView.Size = new System.Drawing.Size(819, 50);
            ActiveATMListView.TabIndex = 36;
            ActiveATMListView.UseCompatibleStateImageBehavior = false;
            ActiveATMListView.View = System.Windows.Forms.View.List;
            // 
            // EmojisButton
            // 
            EmojisButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            EmojisButton.BackColor = System.Drawing.Color.Transparent;
            EmojisButton.BackgroundImage = global::Dorrorel.Properties.Resources.Emoji1;
            EmojisButton.Cursor = System.Windows.Forms.Cursors.Hand;
            EmojisButton.FlatAppearance.BorderSize = 0;
            EmojisButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            EmojisButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            EmojisButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            EmojisButton.Location = new System.Drawing.Point(1003, 801);
            EmojisButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            EmojisButton.Name = "EmojisButton";
            EmojisButton.Size = new System.Drawing.Size(30, 29);
            EmojisButton.TabIndex = 45;
            EmojisButton.UseVisualStyleBackColor = false;
            EmojisButton.Click += EmojisButton_Click;
            // 
            // SendRichTextBox
            // 
            SendRichTextBox.AcceptsTab = true;
            SendRichTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            SendRichTextBox.BackColor = System.Drawing.Color.White;
            SendRichTextBox.EnableAutoDragDrop = true;
            SendRichTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            SendRichTextBox.Location = new System.Drawing.Point(243, 841);
            SendRichTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            SendRichTextBox.MaxLength = 5000;
            SendRichTextBox.Name = "SendRichTextBox";
            SendRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            SendRichTextBox.Size = new System.Drawing.Size(795, 79);
            SendRichTextBox.TabIndex = 0;
            SendRichTextBox.Text = "";
            SendRichTextBox.KeyPress += SendRichTextBox_KeyPress;
            // 
            // ProgressBar
            // 
            ProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ProgressBar.BackColor = System.Drawing.Color.White;
            ProgressBar.ForeColor = System.Drawing.Color.IndianRed;
            ProgressBar.Location = new System.Drawing.Point(245, 845);
            ProgressBar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new System.Drawing.Size(772, 76);
            ProgressBar.TabIndex = 47;
            ProgressBar.Visible = false;
            // 
            // World
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            BackgroundImage = global::Dorrorel.Properties.Resources.Background;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(1302, 935);
            Controls.Add(UserNameTEXT);
            Controls.Add(ProgressBar);
            Controls.Add(EmojisButton);
            Controls.Add(ActiveATMListView);
            Controls.Add(UserPicBox);
            Controls.Add(this.Groups);
            Controls.Add(BannerBox);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox2);
            Controls.Add(pictureBox1);
            Controls.Add(button3);
            Controls.Add(WebView21);
            Controls.Add(button2);
            Controls.Add(FriendsEmail);
            Controls.Add(InviteButton);
            Controls.Add(SendButton);
            Controls.Add(SendRichTextBox);
            Controls.Add(FamilyListView);
            Controls.Add(FriendsListView);
            Controls.Add(EditProfileButton);
            DoubleBuffered = true;
            ForeColor = System.Drawing.Color.Black;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            Name = "World";
            Opacity = 0.97D;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "DorroRel";
            ((System.ComponentModel.ISupportInitialize)WebView21).EndInit();
            ((System.ComponentModel.ISupportInitialize)UserPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)BannerBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.TextBox UserNameTEXT;
        private System.Windows.Forms.PictureBox UserPicBox;
        private System.Windows.Forms.Button EditProfileButton;
        private System.Windows.Forms.ListView FriendsListView;
        private System.Windows.Forms.ListView FamilyListView;
        private System.Windows.Forms.Button SendButton;
        private System.Windows.Forms.Button InviteButton;
        private System.Windows.Forms.TextBox FriendsEmail;
        private System.Windows.Forms.Button button2;
        private Microsoft.Web.WebView2.WinForms.WebView2 WebView21;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox BannerBox;
        private System.Windows.Forms.Button Groups;
        private System.Windows.Forms.ListView ActiveATMListView;
        private System.Windows.Forms.Button EmojisButton;
        private System.Windows.Forms.RichTextBox SendRichTextBox;
        private System.Windows.Forms.ProgressBar ProgressBar;
    }
}
