using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    partial class Groups
    {
        private System.ComponentModel.IContainer components = null;

        private TextBox UserNameTEXT;
        private PictureBox UserPicBox;
        private ListView GroupsListView;
        private ListView CategoriesListView;
        private Button AddCategoryButton;
        private Microsoft.Web.WebView2.WinForms.WebView2 WebView21;
        private RichTextBox SendRichTextBox;
        private ProgressBar ProgressBar;
        private Button SendButton;
        private Button SearchGroupsButton;
        private Button MembersButton;
        private Button NewGroupButton;
        private Button EditGroupButton;
        private Button BackButton;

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
            GroupsListView = new ListView();
            CategoriesListView = new ListView();
            AddCategoryButton = new Button();
            WebView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
            SendRichTextBox = new RichTextBox();
            ProgressBar = new ProgressBar();
            SendButton = new Button();
            SearchGroupsButton = new Button();
            MembersButton = new Button();
            NewGroupButton = new Button();
            EditGroupButton = new Button();
            BackButton = new Button();
            ((System.ComponentModel.ISupportInitialize)UserPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)WebView21).BeginInit();
            SuspendLayout();
            // 
            // UserNameTEXT
            // 
            UserNameTEXT.BackColor = Color.White;
            UserNameTEXT.Enabled = false;
            UserNameTEXT.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            UserNameTEXT.Location = new Point(1069, 118);
            UserNameTEXT.Name = "UserNameTEXT";
            UserNameTEXT.ReadOnly = true;
            UserNameTEXT.RightToLeft = RightToLeft.Yes;
            UserNameTEXT.Size = new Size(222, 29);
            // 
            // UserPicBox
            // 
            UserPicBox.BackgroundImage = Dorrorel.Properties.Resources.FoxExample1;
            UserPicBox.Image = Dorrorel.Properties.Resources.ProfilBildOverlay;
            UserPicBox.Location = new Point(1192, 12);
            UserPicBox.Name = "UserPicBox";
            UserPicBox.Size = new Size(100, 100);
            // 
            // GroupsListView
            // 
            GroupsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            GroupsListView.Location = new Point(14, 12);
            GroupsListView.MultiSelect = false;
            GroupsListView.Name = "GroupsListView";
            GroupsListView.Size = new Size(221, 520);
            GroupsListView.View = View.List;
            // 
            // CategoriesListView
            // 
            CategoriesListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            CategoriesListView.Location = new Point(14, 545);
            CategoriesListView.MultiSelect = false;
            CategoriesListView.Name = "CategoriesListView";
            CategoriesListView.Size = new Size(221, 320);
            CategoriesListView.View = View.List;
            // 
            // AddCategoryButton
            // 
            AddCategoryButton.BackColor = Color.White;
            AddCategoryButton.Location = new Point(14, 877);
            AddCategoryButton.Name = "AddCategoryButton";
            AddCategoryButton.Size = new Size(221, 29);
            AddCategoryButton.Text = "New Category";
            AddCategoryButton.Click += AddCategoryButton_Click;
            // 
            // WebView21
            // 
            WebView21.Location = new Point(245, 12);
            WebView21.Name = "WebView21";
            WebView21.Size = new Size(810, 770);
            // 
            // SendRichTextBox
            // 
            SendRichTextBox.Font = new Font("Segoe UI", 9.75F);
            SendRichTextBox.Location = new Point(245, 795);
            SendRichTextBox.MaxLength = 5000;
            SendRichTextBox.Name = "SendRichTextBox";
            SendRichTextBox.Size = new Size(810, 79);
            SendRichTextBox.KeyPress += SendRichTextBox_KeyPress;
            // 
            // ProgressBar
            // 
            ProgressBar.Location = new Point(245, 795);
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new Size(810, 79);
            ProgressBar.Style = ProgressBarStyle.Marquee;
            ProgressBar.Visible = false;
            // 
            // SendButton
            // 
            SendButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Send;
            SendButton.Location = new Point(955, 885);
            SendButton.Name = "SendButton";
            SendButton.Size = new Size(100, 29);
            SendButton.Text = "Send";
            SendButton.Click += SendButton_Click;
            // 
            // SearchGroupsButton
            // 
            SearchGroupsButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Search;
            SearchGroupsButton.Location = new Point(1171, 725);
            SearchGroupsButton.Name = "SearchGroupsButton";
            SearchGroupsButton.Size = new Size(120, 29);
            SearchGroupsButton.Text = "Search Groups";
            SearchGroupsButton.Click += SearchGroupsButton_Click;
            // 
            // MembersButton
            // 
            MembersButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Invite;
            MembersButton.Location = new Point(1171, 765);
            MembersButton.Name = "MembersButton";
            MembersButton.Size = new Size(120, 29);
            MembersButton.Text = "Members";
            MembersButton.Click += MembersButton_Click;
            // 
            // NewGroupButton
            // 
            NewGroupButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Group;
            NewGroupButton.Location = new Point(1171, 805);
            NewGroupButton.Name = "NewGroupButton";
            NewGroupButton.Size = new Size(120, 29);
            NewGroupButton.Text = "New Group";
            NewGroupButton.Click += NewGroupButton_Click;
            // 
            // EditGroupButton
            // 
            EditGroupButton.BackgroundImage = Dorrorel.Properties.Resources.Button_EditProfile;
            EditGroupButton.Location = new Point(1171, 845);
            EditGroupButton.Name = "EditGroupButton";
            EditGroupButton.Size = new Size(120, 29);
            EditGroupButton.Text = "Edit Group";
            EditGroupButton.Click += EditGroupButton_Click;
            // 
            // BackButton
            // 
            BackButton.BackgroundImage = Dorrorel.Properties.Resources.Button_Back;
            BackButton.Location = new Point(1171, 885);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(120, 29);
            BackButton.Text = "Back";
            BackButton.Click += BackButton_Click;
            // 
            // Groups
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(64, 64, 64);
            BackgroundImage = Dorrorel.Properties.Resources.Background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(1302, 925);
            Controls.Add(UserNameTEXT);
            Controls.Add(UserPicBox);
            Controls.Add(GroupsListView);
            Controls.Add(CategoriesListView);
            Controls.Add(AddCategoryButton);
            Controls.Add(WebView21);
            Controls.Add(ProgressBar);
            Controls.Add(SendRichTextBox);
            Controls.Add(SendButton);
            Controls.Add(SearchGroupsButton);
            Controls.Add(MembersButton);
            Controls.Add(NewGroupButton);
            Controls.Add(EditGroupButton);
            Controls.Add(BackButton);
            DoubleBuffered = true;
            Name = "Groups";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DorroRel";
            ((System.ComponentModel.ISupportInitialize)UserPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)WebView21).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
