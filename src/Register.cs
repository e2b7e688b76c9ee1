/*
 * Keeps the license state as one tick count, stored as a string in the value "key" under HKCU
 * Software\<name>. TrialKey writes the first-run time once, and RegisterKey overwrites it with a
 * time whose seconds are zero. IsRegistered reads the value back as a DateTime: a year before 2005
 * is expired, zero seconds means licensed, and anything else is a trial of maxtrial days. The form
 * checks an entered key against m_basekey and records the license on success.
 */
using System;
using System.Windows.Forms;
using InTheHand.Win32;

namespace DelayedSMSSender_CF2
{
    public class Register : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu register_menu;
        private Label label1;
        private TextBox text_regkey;
        private MenuItem menuItem_register;
        private MenuItem menuItem_cancel;
        private Label label2;
        /// <summary>
        /// Seed offset for testkey; the caller sets it before showing the dialog.
        /// </summary>
        public int m_basekey;
        public enum KeyStatus
        {
            Licensed = 0,
            TrialPeriod,
            Expired
        }
        /// <summary>
        /// Trial length in whole days, used by IsRegistered and DaysLeft.
        /// </summary>
        private const int maxtrial = 5;
        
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
            this.register_menu = new System.Windows.Forms.MainMenu();
            this.menuItem_register = new System.Windows.Forms.MenuItem();
            this.menuItem_cancel = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.text_regkey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // register_menu
            // 
            this.register_menu.MenuItems.Add(this.menuItem_register);
            this.register_menu.MenuItems.Add(this.menuItem_cancel);
            // 
            // menuItem_register
            // 
            this.menuItem_register.Text = "Register";
            this.menuItem_register.Click += new System.EventHandler(this.menuItem_register_Click);
            // 
            // menuItem_cancel
            // 
            this.menuItem_cancel.Text = "Cancel";
            this.menuItem_cancel.Click += new System.EventHandler(this.menuItem_cancel_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(3, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 22);
            this.label1.Text = "Enter license key below:";
            // 
            // text_regkey
            // 
            this.text_regkey.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.text_regkey.Location = new System.Drawing.Point(3, 85);
            this.text_regkey.MaxLength = 12;
            this.text_regkey.Name = "text_regkey";
            this.text_regkey.Size = new System.Drawing.Size(151, 22);
            this.text_regkey.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 51);
            this.label2.Text = "Please register Pririro\'s DelayedSMSSender at Handango.com!";
            // 
            // Register
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.text_regkey);
            this.Controls.Add(label1);
            this.Menu = this.register_menu;
            this.Name = "Register";
            this.Text = "Register";
            this.ResumeLayout(false);
        }

        public Register()
        {
            InitializeComponent();
            this.label2.Width = this.Width - 5;
        }

        private void menuItem_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A valid key is written to the registry and the dialog closes; an invalid one leaves the
        /// dialog open for another try.
        /// </summary>
        private void menuItem_register_Click(object sender, EventArgs e)
        {
            if (testkey(m_basekey, text_regkey.Text))
            {
                MessageBox.Show(
                    "Thank you for registering Pririro's DelayedSMSSender!", "DelayedSMSSender", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                RegisterKey("DelayedSMSSender");
                this.Close();
                return;
            }
            else
            {
                MessageBox.Show(
                    "Key not valid!", "Register",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
        }

        public static KeyStatus IsRegistered(long regkey)
        {
            // new DateTime throws ArgumentOutOfRangeException for tick counts outside its range.
            DateTime installed = new DateTime(regkey);
            if (installed.Year < 2005)
            {
                return KeyStatus.Expired;
            }
            // RegisterKey clears the seconds, so a whole-minute stamp reads as licensed.
            if (installed.Second == 0)
            {
                return KeyStatus.Licensed;
            }
            DateTime now = DateTime.Now;
            TimeSpan ts = now - installed;
            // TimeSpan.Days counts whole days, so 4 days 23 hours is still a trial and exactly 5
            // days is expired.
            if (ts.Days < maxtrial)
            {
                return KeyStatus.TrialPeriod;
            }
            else
            {
                return KeyStatus.Expired;
            }
        }

        public static int DaysLeft(long regkey)
        {
            DateTime installed = new DateTime(regkey);
            DateTime now = DateTime.Now;
            TimeSpan ts = now - installed;
            // Example: an install 2 days 6 hours ago gives 5 - 2 = 3; after the trial the result
            // is zero or negative.
            return (maxtrial - ts.Days);
        }

        public static void TrialKey(string path)
        {
            String regpath = "Software\\" + path;
            DateTime now = DateTime.Now;
            
            // The stamp is written only when the subkey is missing, so later runs keep the first
            // install time and a stored license.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(regpath);
            if (rk == null)
            {
                RegistryKey my_key = Registry.CurrentUser.CreateSubKey(regpath);
                my_key.SetValue("key", now.Ticks.ToString(), InTheHand.Win32.RegistryValueKind.String);
                my_key.Close();
            }
            else
            {
                rk.Close();
            }
        }

        private static Boolean testkey(int basekey, String lic)
        {
            try
            {
                // The key is four digits then two. For "123445", x is 1234 and y is 45, and the
                // key is valid when Random seeded with 1234 + basekey returns 45 first. Next(99)
                // yields 0 to 98, and a parse error falls to the catch and returns false.
                if (lic.Length != 6)
                {
                    return false;
                }
                int x = Int32.Parse(lic.Substring(0, 4));
                int y = Int32.Parse(lic.Substring(4));
                int seed = x + basekey;
                Random r = new Random(seed);
                int z = r.Next(99);
                if (z == y)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return false;
        }

        public static void RegisterKey(string path)
        {
            string regpath = "Software\\" + path;
            DateTime now = DateTime.Now;
            // Example: 10:42:37 becomes 10:42:00, which IsRegistered then reads as licensed.
            now = now.AddSeconds(-now.Second);
            RegistryKey my_key = Registry.CurrentUser.CreateSubKey(regpath);
            my_key.SetValue("key", now.Ticks.ToString(), RegistryValueKind.String);
            my_key.Close();
        }

        public static long LoadRegKey(string path)
        {
            // Returned unchanged when the value is missing or not a number, because Int64.Parse
            // then throws into the catch.
            long retval = 111111111110000000;
            try
            {
                string regpath = "Software\\" + path;
                // CreateSubKey opens the key if it exists and creates it otherwise.
                RegistryKey my_key = Registry.CurrentUser.CreateSubKey(regpath);
                string value = (String)my_key.GetValue("key");
                my_key.Close();
                retval = Int64.Parse(value);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return retval;
        }
    }
}
