namespace Dorrorel
{
    partial class UserInfos2
    {
        private System.Windows.Forms.PictureBox UserPicBox;
        private System.Windows.Forms.TextBox UserNameTEXT;
        private System.Windows.Forms.TextBox CountryTextBox;
        private System.Windows.Forms.TextBox CityTextBox;
        private System.Windows.Forms.RichTextBox AboutYourselfRichTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.PictureBox Banner;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TextBox Hobbys;
        private System.Windows.Forms.TextBox Job;
        private System.Windows.Forms.TextBox Band3;
        private System.Windows.Forms.TextBox Band2;
        private System.Windows.Forms.TextBox Band1;
        private System.Windows.Forms.CheckBox CatsCheckBox;
        private System.Windows.Forms.CheckBox DogsCheckBox;
        private System.Windows.Forms.TextBox RealNameTextBox;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox11;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInfos2));
            UserNameTEXT = new System.Windows.Forms.TextBox();
            CountryTextBox = new System.Windows.Forms.TextBox();
            CityTextBox = new System.Windows.Forms.TextBox();
            AboutYourselfRichTextBox = new System.Windows.Forms.RichTextBox();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            Hobbys = new System.Windows.Forms.TextBox();
            Job = new System.Windows.Forms.TextBox();
            Band3 = new System.Windows.Forms.TextBox();
            Band2 = new System.Windows.Forms.TextBox();
            Band1 = new System.Windows.Forms.TextBox();
            CatsCheckBox = new System.Windows.Forms.CheckBox();
            DogsCheckBox = new System.Windows.Forms.CheckBox();
            RealNameTextBox = new System.Windows.Forms.TextBox();
            button3 = new System.Windows.Forms.Button();
            Banner = new System.Windows.Forms.PictureBox();
            button2 = new System.Windows.Forms.Button();
            button1 = new System.Windows.Forms.Button();
            UserPicBox = new System.Windows.Forms.PictureBox();
            pictureBox9 = new System.Windows.Forms.PictureBox();
            pictureBox10 = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox8 = new System.Windows.Forms.PictureBox();
            pictureBox7 = new System.Windows.Forms.PictureBox();
            pictureBox6 = new System.Windows.Forms.PictureBox();
            pictureBox5 = new System.Windows.Forms.PictureBox();
            pictureBox4 = new System.Windows.Forms.PictureBox();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            pictureBox11 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)Banner).BeginInit();
            ((System.ComponentModel.ISupportInitialize)UserPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox11).BeginInit();
            SuspendLayout();
            // 
            // UserNameTEXT
            // 
            UserNameTEXT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            UserNameTEXT.BackColor = System.Drawing.Color.White;
            UserNameTEXT.Enabled = false;
            UserNameTEXT.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            UserNameTEXT.Location = new System.Drawing.Point(603, 426);
            UserNameTEXT.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            UserNameTEXT.Name = "UserNameTEXT";
            UserNameTEXT.ReadOnly = true;
            UserNameTEXT.Size = new System.Drawing.Size(233, 29);
            UserNameTEXT.TabIndex = 2;
            // 
            // CountryTextBox
            // 
            CountryTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            CountryTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CountryTextBox.Location = new System.Drawing.Point(13, 463);
            CountryTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CountryTextBox.Name = "CountryTextBox";
            CountryTextBox.Size = new System.Drawing.Size(409, 25);
            CountryTextBox.TabIndex = 0;
            // 
            // CityTextBox
            // 
            CityTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            CityTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CityTextBox.Location = new System.Drawing.Point(13, 528);
            CityTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CityTextBox.Name = "CityTextBox";
            CityTextBox.Size = new System.Drawing.Size(409, 25);
            CityTextBox.TabIndex = 1;
            // 
            // AboutYourselfRichTextBox
            // 
            AboutYourselfRichTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            AboutYourselfRichTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            AboutYourselfRichTextBox.Location = new System.Drawing.Point(436, 557);
            AboutYourselfRichTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            AboutYourselfRichTextBox.Name = "AboutYourselfRichTextBox";
            AboutYourselfRichTextBox.Size = new System.Drawing.Size(398, 194);
            AboutYourselfRichTextBox.TabIndex = 11;
            AboutYourselfRichTextBox.Text = "";
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            dateTimePicker1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dateTimePicker1.Location = new System.Drawing.Point(436, 497);
            dateTimePicker1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(398, 25);
            dateTimePicker1.TabIndex = 9;
            // 
            // Hobbys
            // 
            Hobbys.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            Hobbys.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Hobbys.Location = new System.Drawing.Point(14, 660);
            Hobbys.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Hobbys.Name = "Hobbys";
            Hobbys.Size = new System.Drawing.Size(409, 25);
            Hobbys.TabIndex = 3;
            // 
            // Job
            // 
            Job.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            Job.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Job.Location = new System.Drawing.Point(14, 594);
            Job.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Job.Name = "Job";
            Job.Size = new System.Drawing.Size(409, 25);
            Job.TabIndex = 2;
            // 
            // Band3
            // 
            Band3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            Band3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Band3.Location = new System.Drawing.Point(294, 726);
            Band3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Band3.Name = "Band3";
            Band3.Size = new System.Drawing.Size(132, 25);
            Band3.TabIndex = 6;
            // 
            // Band2
            // 
            Band2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            Band2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Band2.Location = new System.Drawing.Point(154, 726);
            Band2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Band2.Name = "Band2";
            Band2.Size = new System.Drawing.Size(132, 25);
            Band2.TabIndex = 5;
            // 
            // Band1
            // 
            Band1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            Band1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Band1.Location = new System.Drawing.Point(14, 726);
            Band1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Band1.Name = "Band1";
            Band1.Size = new System.Drawing.Size(132, 25);
            Band1.TabIndex = 4;
            // 
            // CatsCheckBox
            // 
            CatsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            CatsCheckBox.AutoSize = true;
            CatsCheckBox.BackColor = System.Drawing.Color.Transparent;
            CatsCheckBox.ForeColor = System.Drawing.Color.Transparent;
            CatsCheckBox.Location = new System.Drawing.Point(70, 768);
            CatsCheckBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CatsCheckBox.Name = "CatsCheckBox";
            CatsCheckBox.Size = new System.Drawing.Size(15, 14);
            CatsCheckBox.TabIndex = 7;
            CatsCheckBox.UseVisualStyleBackColor = false;
            // 
            // DogsCheckBox
            // 
            DogsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            DogsCheckBox.AutoSize = true;
            DogsCheckBox.BackColor = System.Drawing.Color.Transparent;
            DogsCheckBox.ForeColor = System.Drawing.Color.Transparent;
            DogsCheckBox.Location = new System.Drawing.Point(161, 768);
            DogsCheckBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            DogsCheckBox.Name = "DogsCheckBox";
            DogsCheckBox.Size = new System.Drawing.Size(15, 14);
            DogsCheckBox.TabIndex = 8;
            DogsCheckBox.UseVisualStyleBackColor = false;
            // 
            // RealNameTextBox
            // 
            RealNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            RealNameTextBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            RealNameTextBox.Location = new System.Drawing.Point(13, 397);
            RealNameTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            RealNameTextBox.Name = "RealNameTextBox";
            RealNameTextBox.Size = new System.Drawing.Size(409, 25);
            RealNameTextBox.TabIndex = 10;
            // 
            // button3
            // 
            button3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            button3.BackColor = System.Drawing.Color.Transparent;
            button3.BackgroundImage = Properties.Resources.ButtonConfirm;
            button3.FlatAppearance.BorderSize = 0;
            button3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            button3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            button3.Location = new System.Drawing.Point(13, 821);
            button3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(100, 29);
            button3.TabIndex = 35;
            button3.UseVisualStyleBackColor = false;
            button3.Click += DeleteAllData_Click;
            // 
            // Banner
            // 
            Banner.Anchor = System.Windows.Forms.AnchorStyles.None;
            Banner.BackgroundImage = Properties.Resources.Banner_Click;
            Banner.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Banner.Cursor = System.Windows.Forms.Cursors.Cross;
            Banner.Location = new System.Drawing.Point(74, 14);
            Banner.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Banner.Name = "Banner";
            Banner.Size = new System.Drawing.Size(700, 300);
            Banner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            Banner.TabIndex = 14;
            Banner.TabStop = false;
            Banner.Click += Banner_Click;
            // 
            // button2
            // 
            button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button2.BackColor = System.Drawing.Color.Transparent;
            button2.BackgroundImage = Properties.Resources.Button_Back1;
            button2.Cursor = System.Windows.Forms.Cursors.Hand;
            button2.FlatAppearance.BorderSize = 0;
            button2.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button2.Location = new System.Drawing.Point(736, 757);
            button2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(100, 29);
            button2.TabIndex = 13;
            button2.UseVisualStyleBackColor = false;
            button2.Click += Back_Click;
            // 
            // button1
            // 
            button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button1.BackColor = System.Drawing.Color.Transparent;
            button1.BackgroundImage = Properties.Resources.Button_Save;
            button1.Cursor = System.Windows.Forms.Cursors.Hand;
            button1.FlatAppearance.BorderSize = 0;
            button1.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button1.Location = new System.Drawing.Point(612, 757);
            button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(100, 29);
            button1.TabIndex = 10;
            button1.UseVisualStyleBackColor = false;
            button1.Click += SaveThemAll_Click;
            // 
            // UserPicBox
            // 
            UserPicBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            UserPicBox.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            UserPicBox.BackgroundImage = Properties.Resources.FoxExample2;
            UserPicBox.Cursor = System.Windows.Forms.Cursors.Cross;
            UserPicBox.Location = new System.Drawing.Point(736, 320);
            UserPicBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            UserPicBox.Name = "UserPicBox";
            UserPicBox.Size = new System.Drawing.Size(100, 100);
            UserPicBox.TabIndex = 0;
            UserPicBox.TabStop = false;
            UserPicBox.Click += UserPicBox_Click;
            // 
            // pictureBox9
            // 
            pictureBox9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox9.BackColor = System.Drawing.Color.Transparent;
            pictureBox9.BackgroundImage = Properties.Resources.deleteAllDataFromOurSystem;
            pictureBox9.Location = new System.Drawing.Point(13, 791);
            pictureBox9.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox9.Name = "pictureBox9";
            pictureBox9.Size = new System.Drawing.Size(189, 20);
            pictureBox9.TabIndex = 67;
            pictureBox9.TabStop = false;
            // 
            // pictureBox10
            // 
            pictureBox10.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            pictureBox10.BackColor = System.Drawing.Color.Transparent;
            pictureBox10.BackgroundImage = Properties.Resources.yourStory;
            pictureBox10.Location = new System.Drawing.Point(436, 528);
            pictureBox10.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox10.Name = "pictureBox10";
            pictureBox10.Size = new System.Drawing.Size(86, 20);
            pictureBox10.TabIndex = 77;
            pictureBox10.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            pictureBox1.BackColor = System.Drawing.Color.Transparent;
            pictureBox1.BackgroundImage = Properties.Resources.birthday;
            pictureBox1.Location = new System.Drawing.Point(436, 466);
            pictureBox1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(77, 20);
            pictureBox1.TabIndex = 76;
            pictureBox1.TabStop = false;
            // 
            // pictureBox8
            // 
            pictureBox8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox8.BackColor = System.Drawing.Color.Transparent;
            pictureBox8.BackgroundImage = Properties.Resources.dogs;
            pictureBox8.Location = new System.Drawing.Point(96, 762);
            pictureBox8.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox8.Name = "pictureBox8";
            pictureBox8.Size = new System.Drawing.Size(51, 20);
            pictureBox8.TabIndex = 75;
            pictureBox8.TabStop = false;
            // 
            // pictureBox7
            // 
            pictureBox7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox7.BackColor = System.Drawing.Color.Transparent;
            pictureBox7.BackgroundImage = Properties.Resources.cats;
            pictureBox7.Location = new System.Drawing.Point(14, 762);
            pictureBox7.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox7.Name = "pictureBox7";
            pictureBox7.Size = new System.Drawing.Size(43, 20);
            pictureBox7.TabIndex = 74;
            pictureBox7.TabStop = false;
            // 
            // pictureBox6
            // 
            pictureBox6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox6.BackColor = System.Drawing.Color.Transparent;
            pictureBox6.BackgroundImage = Properties.Resources.you3FavoriteBands;
            pictureBox6.Location = new System.Drawing.Point(12, 700);
            pictureBox6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox6.Name = "pictureBox6";
            pictureBox6.Size = new System.Drawing.Size(171, 20);
            pictureBox6.TabIndex = 73;
            pictureBox6.TabStop = false;
            // 
            // pictureBox5
            // 
            pictureBox5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox5.BackColor = System.Drawing.Color.Transparent;
            pictureBox5.BackgroundImage = Properties.Resources.hobbys;
            pictureBox5.Location = new System.Drawing.Point(14, 634);
            pictureBox5.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox5.Name = "pictureBox5";
            pictureBox5.Size = new System.Drawing.Size(67, 20);
            pictureBox5.TabIndex = 72;
            pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            pictureBox4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox4.BackColor = System.Drawing.Color.Transparent;
            pictureBox4.BackgroundImage = Properties.Resources.job;
            pictureBox4.Location = new System.Drawing.Point(12, 568);
            pictureBox4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new System.Drawing.Size(35, 20);
            pictureBox4.TabIndex = 71;
            pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox3.BackColor = System.Drawing.Color.Transparent;
            pictureBox3.BackgroundImage = Properties.Resources.city;
            pictureBox3.Location = new System.Drawing.Point(13, 502);
            pictureBox3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(37, 20);
            pictureBox3.TabIndex = 70;
            pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox2.BackColor = System.Drawing.Color.Transparent;
            pictureBox2.BackgroundImage = Properties.Resources.country;
            pictureBox2.Location = new System.Drawing.Point(12, 437);
            pictureBox2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(69, 20);
            pictureBox2.TabIndex = 69;
            pictureBox2.TabStop = false;
            // 
            // pictureBox11
            // 
            pictureBox11.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            pictureBox11.BackColor = System.Drawing.Color.Transparent;
            pictureBox11.BackgroundImage = Properties.Resources.surename;
            pictureBox11.Location = new System.Drawing.Point(14, 371);
            pictureBox11.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureBox11.Name = "pictureBox11";
            pictureBox11.Size = new System.Drawing.Size(85, 20);
            pictureBox11.TabIndex = 68;
            pictureBox11.TabStop = false;
            // 
            // UserInfos2
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            BackgroundImage = Properties.Resources.Background;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(852, 862);
            Controls.Add(pictureBox10);
            Controls.Add(pictureBox1);
            Controls.Add(pictureBox8);
            Controls.Add(pictureBox7);
            Controls.Add(pictureBox6);
            Controls.Add(pictureBox5);
            Controls.Add(pictureBox4);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox2);
            Controls.Add(pictureBox11);
            Controls.Add(pictureBox9);
            Controls.Add(button3);
            Controls.Add(RealNameTextBox);
            Controls.Add(DogsCheckBox);
            Controls.Add(CatsCheckBox);
            Controls.Add(Band1);
            Controls.Add(Band2);
            Controls.Add(Band3);
            Controls.Add(Hobbys);
            Controls.Add(Job);
            Controls.Add(dateTimePicker1);
            Controls.Add(Banner);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(AboutYourselfRichTextBox);
            Controls.Add(CityTextBox);
            Controls.Add(CountryTextBox);
            Controls.Add(UserNameTEXT);
            Controls.Add(UserPicBox);
            Cursor = System.Windows.Forms.Cursors.Hand;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Name = "UserInfos2";
            Opacity = 0.97D;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "DorroRel";
            ((System.ComponentModel.ISupportInitialize)Banner).EndInit();
            ((System.ComponentModel.ISupportInitialize)UserPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox9).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox10).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox8).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox7).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox6).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox5).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox4).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox11).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
