using System.Drawing;
using System.Windows.Forms;

namespace Dorrorel
{
    partial class GroupSearchConsole
    {
        private System.ComponentModel.IContainer components = null;

        private PictureBox BannerBox;
        private Button button1;
        private RichTextBox GroupSearchTextBox;
        private ListView SearchResultsListView;
        private ListView GroupsListView;
        private ListView DetailsListView;
        private Button button2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupSearchConsole));
            BannerBox = new PictureBox();
            button1 = new Button();
            GroupSearchTextBox = new RichTextBox();
            SearchResultsListView = new ListView();
            GroupsListView = new ListView();
            DetailsListView = new ListView();
            button2 = new Button();
            ((System.ComponentModel.ISupportInitialize)BannerBox).BeginInit();
            SuspendLayout();
            // 
            // BannerBox
            // 
            BannerBox.BackgroundImage = Dorrorel.Properties.Resources.Header2;
            BannerBox.BorderStyle = BorderStyle.Fixed3D;
            BannerBox.Image = Dorrorel.Properties.Resources.Header2;
            BannerBox.Location = new Point(188, 12);
            BannerBox.Margin = new Padding(4, 3, 4, 3);
            BannerBox.Name = "BannerBox";
            BannerBox.Size = new Size(700, 300);
            BannerBox.TabIndex = 33;
            BannerBox.TabStop = false;
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.BackColor = Color.Transparent;
            button1.BackgroundImage = Dorrorel.Properties.Resources.Button_Search;
            button1.Cursor = Cursors.Hand;
            button1.FlatAppearance.BorderSize = 0;
            button1.FlatAppearance.CheckedBackColor = Color.Transparent;
            button1.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button1.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button1.FlatStyle = FlatStyle.Flat;
            button1.Location = new Point(821, 902);
            button1.Margin = new Padding(4, 3, 4, 3);
            button1.Name = "button1";
            button1.Size = new Size(100, 29);
            button1.TabIndex = 42;
            button1.UseVisualStyleBackColor = false;
            button1.Click += Search_Click;
            button1.KeyDown += GroupSearchTextBox_KeyDown;
            // 
            // GroupSearchTextBox
            // 
            GroupSearchTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GroupSearchTextBox.Font = new Font("Segoe UI", 9.75F);
            GroupSearchTextBox.Location = new Point(14, 875);
            GroupSearchTextBox.Margin = new Padding(4, 3, 4, 3);
            GroupSearchTextBox.Name = "GroupSearchTextBox";
            GroupSearchTextBox.Size = new Size(800, 64);
            GroupSearchTextBox.TabIndex = 43;
            GroupSearchTextBox.Text = "";
            // 
            // SearchResultsListView
            // 
            SearchResultsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            SearchResultsListView.Cursor = Cursors.Cross;
            SearchResultsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            SearchResultsListView.Location = new Point(14, 367);
            SearchResultsListView.Margin = new Padding(4, 3, 4, 3);
            SearchResultsListView.Name = "SearchResultsListView";
            SearchResultsListView.Size = new Size(247, 500);
            SearchResultsListView.TabIndex = 44;
            // 
            // GroupsListView
            // 
            GroupsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            GroupsListView.Cursor = Cursors.Cross;
            GroupsListView.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            GroupsListView.Location = new Point(836, 367);
            GroupsListView.Margin = new Padding(4, 3, 4, 3);
            GroupsListView.Name = "GroupsListView";
            GroupsListView.Size = new Size(221, 500);
            GroupsListView.TabIndex = 31;
            // 
            // DetailsListView
            // 
            DetailsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            DetailsListView.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            DetailsListView.Location = new Point(268, 367);
            DetailsListView.Margin = new Padding(4, 3, 4, 3);
            DetailsListView.Name = "DetailsListView";
            DetailsListView.Size = new Size(562, 500);
            DetailsListView.TabIndex = 45;
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button2.BackColor = Color.Transparent;
            button2.BackgroundImage = Dorrorel.Properties.Resources.Button_Back;
            button2.Cursor = Cursors.Hand;
            button2.FlatAppearance.BorderSize = 0;
            button2.FlatAppearance.CheckedBackColor = Color.Transparent;
            button2.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button2.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Location = new Point(945, 902);
            button2.Margin = new Padding(4, 3, 4, 3);
            button2.Name = "button2";
            button2.Size = new Size(100, 29);
            button2.TabIndex = 46;
            button2.UseVisualStyleBackColor = false;
            button2.Click += BackButton_Click;
            // 
            // GroupSearchConsole
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.FromArgb(64, 64, 64);
            BackgroundImage = Dorrorel.Properties.Resources.Background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(1076, 950);
            Controls.Add(button2);
            Controls.Add(DetailsListView);
            Controls.Add(SearchResultsListView);
            Controls.Add(GroupSearchTextBox);
            Controls.Add(button1);
            Controls.Add(BannerBox);
            Controls.Add(GroupsListView);
            Cursor = Cursors.Hand;
            DoubleBuffered = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4, 3, 4, 3);
            Name = "GroupSearchConsole";
            Opacity = 0.97D;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DorroRel";
            ((System.ComponentModel.ISupportInitialize)BannerBox).EndInit();
            ResumeLayout(false);
        }
    }
}
