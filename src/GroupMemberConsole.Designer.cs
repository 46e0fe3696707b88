using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    partial class GroupMemberConsole
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox UserNameTEXT;
        private PictureBox UserPicBox;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private ListView GroupsListView;
        private ListView SearchResultsListView;
        private PictureBox BannerBox;
        private Button ButtonSearch;
        private TextBox SearchTextBox;
        private PictureBox pictureBox3;
        private TextBox FriendsEmail;
        private Button InviteButton;
        private ListView ListViewMemberResultsDetails;
        private ListView ListViewGroupresultsDetails;
        private Button ButtonBack;
        private Button ButtonInvite;
        private new Button CancelButton;
        private PictureBox BannerBox2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupMemberConsole));
            this.UserNameTEXT = new TextBox();
            this.UserPicBox = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.GroupsListView = new ListView();
            this.SearchResultsListView = new ListView();
            this.BannerBox = new PictureBox();
            this.ButtonSearch = new Button();
            this.SearchTextBox = new TextBox();
            this.pictureBox3 = new PictureBox();
            this.FriendsEmail = new TextBox();
            this.InviteButton = new Button();
            this.ListViewMemberResultsDetails = new ListView();
            this.ListViewGroupresultsDetails = new ListView();
            this.ButtonBack = new Button();
            this.ButtonInvite = new Button();
            this.CancelButton = new Button();
            this.BannerBox2 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.UserPicBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BannerBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BannerBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // UserNameTEXT
            // 
            this.UserNameTEXT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.UserNameTEXT.BackColor = Color.White;
            this.UserNameTEXT.Enabled = false;
            this.UserNameTEXT.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.UserNameTEXT.Location = new Point(1093, 118);
            this.UserNameTEXT.Margin = new Padding(4, 3, 4, 3);
            this.UserNameTEXT.Name = "UserNameTEXT";
            this.UserNameTEXT.ReadOnly = true;
            this.UserNameTEXT.RightToLeft = RightToLeft.Yes;
            this.UserNameTEXT.Size = new Size(194, 29);
            this.UserNameTEXT.TabIndex = 12;
            // 
            // UserPicBox
            // 
            this.UserPicBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.UserPicBox.BackgroundImage = Dorrorel.Properties.Resources.FoxExample1;
            this.UserPicBox.Location = new Point(1187, 12);
            this.UserPicBox.Margin = new Padding(4, 3, 4, 3);
            this.UserPicBox.Name = "UserPicBox";
            this.UserPicBox.Size = new Size(100, 100);
            this.UserPicBox.TabIndex = 11;
            this.UserPicBox.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = Dorrorel.Properties.Resources.Members;
            this.pictureBox2.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox2.Location = new Point(15, 268);
            this.pictureBox2.Margin = new Padding(4, 3, 4, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(194, 92);
            this.pictureBox2.TabIndex = 32;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBox1.BackgroundImage = Dorrorel.Properties.Resources.Groups;
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.Location = new Point(1093, 268);
            this.pictureBox1.Margin = new Padding(4, 3, 4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(194, 92);
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // GroupsListView
            // 
            this.GroupsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.GroupsListView.Cursor = Cursors.Cross;
            this.GroupsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.GroupsListView.Location = new Point(1093, 367);
            this.GroupsListView.Margin = new Padding(4, 3, 4, 3);
            this.GroupsListView.Name = "GroupsListView";
            this.GroupsListView.Size = new Size(194, 562);
            this.GroupsListView.TabIndex = 34;
            this.GroupsListView.UseCompatibleStateImageBehavior = false;
            // 
            // SearchResultsListView
            // 
            this.SearchResultsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.SearchResultsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.SearchResultsListView.Location = new Point(16, 367);
            this.SearchResultsListView.Margin = new Padding(4, 3, 4, 3);
            this.SearchResultsListView.Name = "SearchResultsListView";
            this.SearchResultsListView.Size = new Size(193, 562);
            this.SearchResultsListView.TabIndex = 35;
            this.SearchResultsListView.UseCompatibleStateImageBehavior = false;
            // 
            // BannerBox
            // 
            this.BannerBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BannerBox.BackgroundImage = Dorrorel.Properties.Resources.Header2;
            this.BannerBox.BorderStyle = BorderStyle.Fixed3D;
            this.BannerBox.Image = Dorrorel.Properties.Resources.Header2;
            this.BannerBox.Location = new Point(664, 12);
            this.BannerBox.Margin = new Padding(4, 3, 4, 3);
            this.BannerBox.Name = "BannerBox";
            this.BannerBox.Size = new Size(405, 184);
            this.BannerBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.BannerBox.TabIndex = 36;
            this.BannerBox.TabStop = false;
            // 
            // ButtonSearch
            // 
            this.ButtonSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonSearch.BackColor = Color.Transparent;
            this.ButtonSearch.BackgroundImage = Dorrorel.Properties.Resources.Button_Search;
            this.ButtonSearch.Cursor = Cursors.Hand;
            this.ButtonSearch.FlatAppearance.BorderSize = 0;
            this.ButtonSearch.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.ButtonSearch.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.ButtonSearch.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ButtonSearch.FlatStyle = FlatStyle.Flat;
            this.ButtonSearch.Location = new Point(1045, 968);
            this.ButtonSearch.Margin = new Padding(4, 3, 4, 3);
            this.ButtonSearch.Name = "ButtonSearch";
            this.ButtonSearch.Size = new Size(100, 29);
            this.ButtonSearch.TabIndex = 44;
            this.ButtonSearch.UseVisualStyleBackColor = false;
            this.ButtonSearch.Click += new System.EventHandler(this.Search_Click);
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = AnchorStyles.Bottom;
            this.SearchTextBox.BackColor = Color.White;
            this.SearchTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.SearchTextBox.Location = new Point(262, 973);
            this.SearchTextBox.Margin = new Padding(4, 3, 4, 3);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new Size(775, 25);
            this.SearchTextBox.TabIndex = 45;
            this.SearchTextBox.Text = "Search our database...";
            this.SearchTextBox.Click += new System.EventHandler(this.SearchTextBox_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = Dorrorel.Properties.Resources.InviteEmail;
            this.pictureBox3.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox3.Location = new Point(14, 14);
            this.pictureBox3.Margin = new Padding(4, 3, 4, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(194, 115);
            this.pictureBox3.TabIndex = 48;
            this.pictureBox3.TabStop = false;
            // 
            // FriendsEmail
            // 
            this.FriendsEmail.BackColor = Color.White;
            this.FriendsEmail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FriendsEmail.Location = new Point(15, 160);
            this.FriendsEmail.Margin = new Padding(4, 3, 4, 3);
            this.FriendsEmail.Name = "FriendsEmail";
            this.FriendsEmail.Size = new Size(194, 25);
            this.FriendsEmail.TabIndex = 47;
            this.FriendsEmail.Text = "Enter email of a friend...";
            // 
            // InviteButton
            // 
            this.InviteButton.BackColor = Color.Transparent;
            this.InviteButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Invite;
            this.InviteButton.Cursor = Cursors.Hand;
            this.InviteButton.FlatAppearance.BorderSize = 0;
            this.InviteButton.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.InviteButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.InviteButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.InviteButton.FlatStyle = FlatStyle.Flat;
            this.InviteButton.Location = new Point(54, 196);
            this.InviteButton.Margin = new Padding(4, 3, 4, 3);
            this.InviteButton.Name = "InviteButton";
            this.InviteButton.Size = new Size(100, 29);
            this.InviteButton.TabIndex = 46;
            this.InviteButton.UseVisualStyleBackColor = false;
            // 
            // ListViewMemberResultsDetails
            // 
            this.ListViewMemberResultsDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.ListViewMemberResultsDetails.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            this.ListViewMemberResultsDetails.Location = new Point(234, 222);
            this.ListViewMemberResultsDetails.Margin = new Padding(4, 3, 4, 3);
            this.ListViewMemberResultsDetails.Name = "ListViewMemberResultsDetails";
            this.ListViewMemberResultsDetails.Size = new Size(404, 698);
            this.ListViewMemberResultsDetails.TabIndex = 49;
            this.ListViewMemberResultsDetails.UseCompatibleStateImageBehavior = false;
            this.ListViewMemberResultsDetails.View = View.Details;
            // 
            // ListViewGroupresultsDetails
            // 
            this.ListViewGroupresultsDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.ListViewGroupresultsDetails.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            this.ListViewGroupresultsDetails.Location = new Point(664, 222);
            this.ListViewGroupresultsDetails.Margin = new Padding(4, 3, 4, 3);
            this.ListViewGroupresultsDetails.Name = "ListViewGroupresultsDetails";
            this.ListViewGroupresultsDetails.Size = new Size(404, 698);
            this.ListViewGroupresultsDetails.TabIndex = 50;
            this.ListViewGroupresultsDetails.UseCompatibleStateImageBehavior = false;
            this.ListViewGroupresultsDetails.View = View.Details;
            // 
            // ButtonBack
            // 
            this.ButtonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ButtonBack.BackColor = Color.Transparent;
            this.ButtonBack.BackgroundImage = Dorrorel.Properties.Resources.Button_Back;
            this.ButtonBack.Cursor = Cursors.Hand;
            this.ButtonBack.FlatAppearance.BorderSize = 0;
            this.ButtonBack.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.ButtonBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.ButtonBack.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ButtonBack.FlatStyle = FlatStyle.Flat;
            this.ButtonBack.Location = new Point(1169, 968);
            this.ButtonBack.Margin = new Padding(4, 3, 4, 3);
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.Size = new Size(100, 29);
            this.ButtonBack.TabIndex = 53;
            this.ButtonBack.UseVisualStyleBackColor = false;
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // ButtonInvite
            // 
            this.ButtonInvite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ButtonInvite.BackColor = Color.Transparent;
            this.ButtonInvite.BackgroundImage = Dorrorel.Properties.Resources.Button_Invite;
            this.ButtonInvite.Cursor = Cursors.Hand;
            this.ButtonInvite.FlatAppearance.BorderSize = 0;
            this.ButtonInvite.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.ButtonInvite.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.ButtonInvite.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ButtonInvite.FlatStyle = FlatStyle.Flat;
            this.ButtonInvite.Location = new Point(15, 968);
            this.ButtonInvite.Margin = new Padding(4, 3, 4, 3);
            this.ButtonInvite.Name = "ButtonInvite";
            this.ButtonInvite.Size = new Size(100, 29);
            this.ButtonInvite.TabIndex = 54;
            this.ButtonInvite.UseVisualStyleBackColor = false;
            this.ButtonInvite.Click += new System.EventHandler(this.ButtonInvite_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.CancelButton.BackColor = Color.Transparent;
            this.CancelButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Cancel;
            this.CancelButton.Cursor = Cursors.Hand;
            this.CancelButton.FlatAppearance.BorderSize = 0;
            this.CancelButton.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.CancelButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.CancelButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.CancelButton.FlatStyle = FlatStyle.Flat;
            this.CancelButton.Location = new Point(139, 968);
            this.CancelButton.Margin = new Padding(4, 3, 4, 3);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(100, 29);
            this.CancelButton.TabIndex = 55;
            this.CancelButton.UseVisualStyleBackColor = false;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // BannerBox2
            // 
            this.BannerBox2.BackgroundImage = Dorrorel.Properties.Resources.Header2;
            this.BannerBox2.BorderStyle = BorderStyle.Fixed3D;
            this.BannerBox2.Image = Dorrorel.Properties.Resources.Header2;
            this.BannerBox2.Location = new Point(233, 12);
            this.BannerBox2.Margin = new Padding(4, 3, 4, 3);
            this.BannerBox2.Name = "BannerBox2";
            this.BannerBox2.Size = new Size(405, 184);
            this.BannerBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.BannerBox2.TabIndex = 56;
            this.BannerBox2.TabStop = false;
            // 
            // GroupMemberConsole
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.BackgroundImage = Dorrorel.Properties.Resources.Background;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(1300, 1015);
            this.Controls.Add(this.BannerBox2);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.ButtonInvite);
            this.Controls.Add(this.ButtonBack);
            this.Controls.Add(this.ListViewGroupresultsDetails);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.FriendsEmail);
            this.Controls.Add(this.InviteButton);
            this.Controls.Add(this.SearchTextBox);
            this.Controls.Add(this.ButtonSearch);
            this.Controls.Add(this.BannerBox);
            this.Controls.Add(this.SearchResultsListView);
            this.Controls.Add(this.GroupsListView);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.UserNameTEXT);
            this.Controls.Add(this.UserPicBox);
            this.Controls.Add(this.ListViewMemberResultsDetails);
            this.DoubleBuffered = true;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4, 3, 4, 3);
            this.Name = "GroupMemberConsole";
            this.Opacity = 0.97D;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "DorroRel";
            this.KeyDown += new KeyEventHandler(this.GroupSearchTextBox_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.UserPicBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BannerBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BannerBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
