namespace DelayedSMSSender_CF2
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.TextBox recipient;
        private System.Windows.Forms.TextBox smsmessage;
        private System.Windows.Forms.MenuItem menuItem_Send;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.ComboBox deltaChoice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuItem menuItem_options;
        private System.Windows.Forms.MenuItem menuItem_quit;
        private System.Windows.Forms.MenuItem menuItem_register;
        private System.Windows.Forms.MenuItem menuItem_sep;
        private System.Windows.Forms.MenuItem menuItem_Pending;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem_Send = new System.Windows.Forms.MenuItem();
            this.menuItem_options = new System.Windows.Forms.MenuItem();
            this.menuItem_register = new System.Windows.Forms.MenuItem();
            this.menuItem_sep = new System.Windows.Forms.MenuItem();
            this.menuItem_Pending = new System.Windows.Forms.MenuItem();
            this.menuItem_quit = new System.Windows.Forms.MenuItem();
            this.recipient = new System.Windows.Forms.TextBox();
            this.smsmessage = new System.Windows.Forms.TextBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.deltaChoice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItem_Send);
            this.mainMenu.MenuItems.Add(this.menuItem_options);
            // 
            // menuItem_Send
            // 
            this.menuItem_Send.Text = "Send";
            this.menuItem_Send.Click += new System.EventHandler(this.menuItem_Send_Click);
            // 
            // menuItem_options
            // 
            this.menuItem_options.MenuItems.Add(this.menuItem_register);
            this.menuItem_options.MenuItems.Add(this.menuItem_sep);
            this.menuItem_options.MenuItems.Add(this.menuItem_Pending);
            this.menuItem_options.MenuItems.Add(this.menuItem_quit);
            this.menuItem_options.Text = "Options";
            // 
            // menuItem_register
            // 
            this.menuItem_register.Text = "Register";
            this.menuItem_register.Click += new System.EventHandler(this.menuItem_register_Click);
            // 
            // menuItem_sep
            // 
            this.menuItem_sep.Text = "-";
            // 
            // menuItem_Pending
            // 
            this.menuItem_Pending.Text = "Pending";
            this.menuItem_Pending.Click += new System.EventHandler(this.menuItem_Pending_Click);
            // 
            // menuItem_quit
            // 
            this.menuItem_quit.Text = "Quit";
            this.menuItem_quit.Click += new System.EventHandler(this.menuItem_quit_Click_1);
            // 
            // recipient
            // 
            this.recipient.Location = new System.Drawing.Point(4, 21);
            this.recipient.Name = "recipient";
            this.recipient.ReadOnly = true;
            this.recipient.Size = new System.Drawing.Size(166, 22);
            this.recipient.TabIndex = 0;
            this.recipient.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.recipient_KeyPress);
            // 
            // smsmessage
            // 
            this.smsmessage.Location = new System.Drawing.Point(4, 142);
            this.smsmessage.Multiline = true;
            this.smsmessage.Name = "smsmessage";
            this.smsmessage.Size = new System.Drawing.Size(165, 60);
            this.smsmessage.TabIndex = 3;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = "MMM-d hh:mm tt";
            this.dateTimePicker.Enabled = false;
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(4, 95);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(165, 23);
            this.dateTimePicker.TabIndex = 2;
            // 
            // deltaChoice
            // 
            this.deltaChoice.Items.Add("5 minutes");
            this.deltaChoice.Items.Add("10 minutes");
            this.deltaChoice.Items.Add("15 minutes");
            this.deltaChoice.Items.Add("30 minutes");
            this.deltaChoice.Items.Add("1 hour");
            this.deltaChoice.Items.Add("2 hours");
            this.deltaChoice.Items.Add("5 hours");
            this.deltaChoice.Items.Add("10 hours");
            this.deltaChoice.Items.Add("24 hours");
            this.deltaChoice.Items.Add("custom");
            this.deltaChoice.Location = new System.Drawing.Point(3, 67);
            this.deltaChoice.Name = "deltaChoice";
            this.deltaChoice.Size = new System.Drawing.Size(165, 22);
            this.deltaChoice.TabIndex = 1;
            this.deltaChoice.SelectedIndexChanged += new System.EventHandler(this.deltaChoice_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 18);
            this.label1.Text = "Recipient:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 18);
            this.label2.Text = "Delay";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 18);
            this.label3.Text = "Message:";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(169, 173);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.deltaChoice);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.smsmessage);
            this.Controls.Add(this.recipient);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.Text = "Delayed SMS Sender";
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
