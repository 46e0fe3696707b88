using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    partial class WorldSearchConsole
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox UserNameTEXT;
        private PictureBox UserPicBox;
        private PictureBox BannerBox;
        private TextBox SearchTextBox;
        private Button ButtonSearch;
        private ListView SearchResultsListView;
        private ListView DetailsListView;
        private PictureBox BannerBox2;
        private Button FriendRequestButton;
        private Button FamilyRequestButton;
        private Button ButtonBack;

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
            UserNameTEXT = new TextBox();
            UserPicBox = new PictureBox();
            BannerBox = new PictureBox();
            SearchTextBox = new TextBox();
            ButtonSearch = new Button();
            SearchResultsListView = new ListView();
            DetailsListView = new ListView();
            BannerBox2 = new PictureBox();
            FriendRequestButton = new Button();
            FamilyRequestButton = new Button();
            ButtonBack = new Button();
            ((System.ComponentModel.ISupportInitialize)UserPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BannerBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BannerBox2).BeginInit();
            SuspendLayout();
            // 
            // UserNameTEXT
            // 
            UserNameTEXT.BackColor = Color.White;
            UserNameTEXT.Enabled = false;
            UserNameTEXT.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            UserNameTEXT.Location = new Point(868, 118);
            UserNameTEXT.Name = "UserNameTEXT";
            UserNameTEXT.ReadOnly = true;
            UserNameTEXT.RightToLeft = RightToLeft.Yes;
            UserNameTEXT.Size = new Size(194, 29);
            // 
            // UserPicBox
            // 
            UserPicBox.BackgroundImage = Dorrorel.Properties.Resources.FoxExample1;
            UserPicBox.Image = Dorrorel.Properties.Resources.ProfilBildOverlay;
            UserPicBox.Location = new Point(962, 12);
            UserPicBox.Name = "UserPicBox";
            UserPicBox.Size = new Size(100, 100);
            // 
            // BannerBox
            // 
            BannerBox.BackgroundImage = Dorrorel.Properties.Resources.Header2;
            BannerBox.BorderStyle = BorderStyle.Fixed3D;
            BannerBox.Location = new Point(150, 12);
            BannerBox.Name = "BannerBox";
            BannerBox.Size = new Size(700, 300);
            BannerBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // SearchTextBox
            // 
            SearchTextBox.Font = new Font("Segoe UI", 9.75F);
            SearchTextBox.Location = new Point(14, 330);
            SearchTextBox.Name = "SearchTextBox";
            SearchTextBox.Size = new Size(300, 25);
            SearchTextBox.Text = "Search our database...";
            SearchTextBox.Click += SearchTextBox_Click;
            SearchTextBox.KeyDown += SearchTextBox_KeyDown;
            // 
            // ButtonSearch
            // 
            ButtonSearch.BackgroundImage = Dorrorel.Properties.Resources.Button_Search;
            ButtonSearch.Location = new Point(324, 328);
            ButtonSearch.Name = "ButtonSearch";
            ButtonSearch.Size = new Size(100, 29);
            ButtonSearch.Text = "Search";
            ButtonSearch.Click += Search_Click;
            // 
            // SearchResultsListView
            // 
            SearchResultsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            SearchResultsListView.Location = new Point(14, 370);
            SearchResultsListView.MultiSelect = false;
            SearchResultsListView.Name = "SearchResultsListView";
            SearchResultsListView.Size = new Size(300, 560);
            SearchResultsListView.View = View.List;
            // 
            // DetailsListView
            // 
            DetailsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            DetailsListView.Location = new Point(330, 370);
            DetailsListView.Name = "DetailsListView";
            DetailsListView.Size = new Size(404, 370);
            DetailsListView.View = View.List;
            // 
            // BannerBox2
            // 
            BannerBox2.BackgroundImage = Dorrorel.Properties.Resources.Header2;
            BannerBox2.BorderStyle = BorderStyle.Fixed3D;
            BannerBox2.Location = new Point(330, 755);
            BannerBox2.Name = "BannerBox2";
            BannerBox2.Size = new Size(410, 175);
            BannerBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // FriendRequestButton
            // 
            FriendRequestButton.BackgroundImage = Dorrorel.Properties.Resources.FriendRequest;
            FriendRequestButton.Location = new Point(760, 370);
            FriendRequestButton.Name = "FriendRequestButton";
            FriendRequestButton.Size = new Size(160, 29);
            FriendRequestButton.Text = "Friend Request";
            FriendRequestButton.Click += FriendRequestButton_Click;
            // 
            // FamilyRequestButton
            // 
            FamilyRequestButton.BackgroundImage = Dorrorel.Properties.Resources.FriendRequest;
            FamilyRequestButton.Location = new Point(760, 410);
            FamilyRequestButton.Name = "FamilyRequestButton";
            FamilyRequestButton.Size = new Size(160, 29);
            FamilyRequestButton.Text = "Family Request";
            FamilyRequestButton.Click += FamilyRequestButton_Click;
            // 
            // ButtonBack
            // 
            ButtonBack.BackgroundImage = Dorrorel.Properties.Resources.Button_Back;
            ButtonBack.Location = new Point(962, 901);
            ButtonBack.Name = "ButtonBack";
            ButtonBack.Size = new Size(100, 29);
            ButtonBack.Text = "Back";
            ButtonBack.Click += ButtonBack_Click;
            // 
            // WorldSearchConsole
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(64, 64, 64);
            BackgroundImage = Dorrorel.Properties.Resources.Background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(1076, 950);
            Controls.Add(UserNameTEXT);
            Controls.Add(UserPicBox);
            Controls.Add(BannerBox);
            Controls.Add(SearchTextBox);
            Controls.Add(ButtonSearch);
            Controls.Add(SearchResultsListView);
            Controls.Add(DetailsListView);
            Controls.Add(BannerBox2);
            Controls.Add(FriendRequestButton);
            Controls.Add(FamilyRequestButton);
            Controls.Add(ButtonBack);
            DoubleBuffered = true;
            Name = "WorldSearchConsole";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DorroRel";
            ((System.ComponentModel.ISupportInitialize)UserPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)BannerBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)BannerBox2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
