/*
 * Lets the user pick a contact's mobile number, a delay and a message text, then queues an SMS on
 * a delaytimer whose tick sends it. At startup it writes a trial stamp, loads the stored key into
 * m_regkey, and adapts the title and menus to the key status through Register's static helpers.
 * That status is read again before sending, registering and quitting. Every queued delaytimer goes
 * into the timers list, which the Pending dialog receives as the same object and can shrink. The
 * picker value, set from the delay choice or edited by hand, is the send time that Send measures
 * against.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Forms;
using InTheHand.Win32;

namespace DelayedSMSSender_CF2
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Base window caption used by updateTitle and as the caption of the no-pending message.
        /// </summary>
        private string ApplicationTitle = "DelayedSMSSender";
        private const string RegVal = "key";
        /// <summary>
        /// Raw mobile number taken from the contact chooser; it stays empty until a contact is
        /// chosen, and Send rejects it while empty.
        /// </summary>
        private string recipient_number = "";
        /// <summary>
        /// Tick count read from the registry at load and after registering; every status check
        /// passes it to Register.
        /// </summary>
        private long m_regkey;
        /// <summary>
        /// Handed to the Pending dialog as the same list object, so deletions made there are seen
        /// here.
        /// </summary>
        private List<delaytimer> timers = new List<delaytimer>();
        
        public MainForm()
        {
            InitializeComponent();
        }

        private void menuItem_Send_Click(object sender, EventArgs e)
        {
            // Only an expired key blocks queuing; trial and licensed both pass.
            Register.KeyStatus keystatus = Register.IsRegistered(m_regkey);
            if (keystatus == Register.KeyStatus.Expired)
            {
                MessageBox.Show(
                    "Please register DelayedSMSSender at Handango.com!", "DelayedSMSSender",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }
            if (recipient_number.Length == 0)
            {
                MessageBox.Show(
                    "No recipient selected!", "DelayedSMSSender",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            DateTime now = DateTime.Now;
            // The delay is measured from now to the picker value, in milliseconds. For example, a
            // picker value 15 minutes ahead gives 900000, and 24 hours gives 86400000, which still
            // fits in an int; past about 24.8 days it does not. A time already passed sends at the
            // first tick.
            TimeSpan ts = dateTimePicker.Value - now;
            if (ts.TotalMilliseconds > Int32.MaxValue)
            {
                MessageBox.Show(
                    "Please choose a time less than 24 days ahead!", "DelayedSMSSender",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // Convert.ToInt32 rounds the double to a whole millisecond count; the upper bound was
            // checked just above.
            int interval = Convert.ToInt32(Math.Max(1, ts.TotalMilliseconds));
            // recipient.Text, the "name <number>" label, is kept for the Pending list, while the
            // SMS goes to the raw number; the body is read from the message box at this moment.
            delaytimer d = new delaytimer(recipient.Text, interval, new SmsMessage(recipient_number, smsmessage.Text));
            // Adding before fire means the Pending list and the quit prompt know about the message
            // from the start.
            timers.Add(d);
            d.fire();
            MessageBox.Show(
                    "Message has been queued", "DelayedSMSSender",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Index order matches the designer's item list: 0 to 8 are fixed offsets from the current
        /// time and 9 is custom. The offset is taken when the choice is made, while Send measures
        /// from its own click, so time spent typing shortens the delay: picking 15 minutes at 10:00
        /// and pressing Send at 10:04 leaves about 11 minutes.
        /// </summary>
        private void deltaChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Presets lock the picker so the value shown is the computed one.
            dateTimePicker.Enabled = false;
            DateTime now = DateTime.Now;
            switch (deltaChoice.SelectedIndex)
            {
                case 0:
                    dateTimePicker.Value = now.AddMinutes(5);
                    break;
                case 1:
                    dateTimePicker.Value = now.AddMinutes(10);
                    break;
                case 2:
                    dateTimePicker.Value = now.AddMinutes(15);
                    break;
                case 3:
                    dateTimePicker.Value = now.AddMinutes(30);
                    break;
                case 4:
                    dateTimePicker.Value = now.AddHours(1);
                    break;
                case 5:
                    dateTimePicker.Value = now.AddHours(2);
                    break;
                case 6:
                    dateTimePicker.Value = now.AddHours(5);
                    break;
                case 7:
                    dateTimePicker.Value = now.AddHours(10);
                    break;
                case 8:
                    dateTimePicker.Value = now.AddHours(24);
                    break;
                case 9:
                    // Custom does not change the picker value; it only lets the user edit it.
                    dateTimePicker.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// The box is read-only, so any key press opens the contact chooser instead of typing; only
        /// contacts with a mobile number are offered.
        /// </summary>
        private void recipient_KeyPress(object sender, KeyPressEventArgs e)
        {
            ChooseContactDialog ccd = new ChooseContactDialog();
            ccd.Title = "Choose a Contact below:";
            ccd.ChooseContactOnly = true;
            ccd.RequiredProperties = new ContactProperty[] { ContactProperty.MobileTelephoneNumber };
            DialogResult result = ccd.ShowDialog();
            // Cancelling leaves the previous recipient in place.
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                recipient_number = ccd.SelectedPropertyValue;
                recipient.Text = String.Format("{0} <{1}>", ccd.SelectedContact.FileAs, ccd.SelectedPropertyValue);
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            SmsMessage sms = new SmsMessage(recipient_number, smsmessage.Text);
            sms.Send();
            Application.Exit();
        }

        /// <summary>
        /// TrialKey must run before LoadRegKey so that on first run the install stamp exists to be
        /// read.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Register.TrialKey("DelayedSMSSender");
            m_regkey = Register.LoadRegKey("DelayedSMSSender");
            UIAccordingtoLic();
        }

        /// <summary>
        /// Refreshes the title and hides the Register entry and its separator once licensed. Unless
        /// the key is expired, it selects the 15-minute preset and stretches the inputs to the form
        /// width less 17 pixels. Selecting the preset raises deltaChoice_SelectedIndexChanged, so
        /// each call resets the send time to 15 minutes from now; when expired, no preset is
        /// chosen.
        /// </summary>
        private void UIAccordingtoLic()
        {
            this.updateTitle();
            Register.KeyStatus KeyStatusRes;
            KeyStatusRes = Register.IsRegistered(m_regkey);
            if (KeyStatusRes == Register.KeyStatus.Licensed)
            {
                menuItem_register.Text = "licensed :)";
                menuItem_options.MenuItems.Remove(menuItem_sep);
                menuItem_options.MenuItems.Remove(menuItem_register);
            }
            if (KeyStatusRes != Register.KeyStatus.Expired)
            {
                deltaChoice.SelectedIndex = 2;
                int newWidth = this.Width - 17;
                recipient.Width = newWidth;
                dateTimePicker.Width = newWidth;
                deltaChoice.Width = newWidth;
                smsmessage.Width = newWidth;
            }
        }

        /// <summary>
        /// The Register dialog writes the key to the registry itself on success, so after it closes
        /// the key is reloaded here and checked again.
        /// </summary>
        private void menuItem_register_Click(object sender, EventArgs e)
        {
            Register.KeyStatus keystatus = Register.IsRegistered(m_regkey);
            if (keystatus == Register.KeyStatus.Licensed)
            {
                MessageBox.Show(
                    "Thank you for registering DelayedSMSSender!", "DelayedSMSSender",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            else
            {
                Register prompt = new Register();
                // The dialog's key check depends on this base value, so it must be set before
                // ShowDialog.
                prompt.m_basekey = 5678;
                prompt.ShowDialog();
                prompt.Dispose();
                m_regkey = Register.LoadRegKey("DelayedSMSSender");
                Register.KeyStatus keystatus_1 = Register.IsRegistered(m_regkey);
                if (keystatus_1 == Register.KeyStatus.Licensed)
                {
                    menuItem_register.Text = "licensed :)";
                    menuItem_options.MenuItems.Remove(menuItem_sep);
                    menuItem_options.MenuItems.Remove(menuItem_register);
                }
            }
            // Runs in both branches, so using this menu also resets the delay choice to 15 minutes
            // when the key is not expired.
            this.UIAccordingtoLic();
        }

        /// <summary>
        /// Without a license the app exits after a notice even if messages are queued. With a
        /// license it asks first whenever the timers list is not empty, because queued messages are
        /// sent by timers in this process.
        /// </summary>
        private void menuItem_quit_Click_1(object sender, EventArgs e)
        {
            Register.KeyStatus keystatus = Register.IsRegistered(m_regkey);
            if (keystatus != Register.KeyStatus.Licensed)
            {
                MessageBoxButtons mbb = MessageBoxButtons.OK;
                MessageBox.Show(
                    "Thank you for trying out DelayedSMSSender!\n\n" + "Don't forget to register DelayedSMSSender at Handango.com",
                    "Quit", mbb, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                Application.Exit();
            }
            else
            {
                if (timers.Count > 0)
                {
                    MessageBoxButtons mbb = MessageBoxButtons.YesNo;
                    DialogResult dr = MessageBox.Show(
                        "Are you sure?\n\n" + "Pending SMSs will not be sent if you exit.",
                        "Quit", mbb, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.Yes)
                    {
                        Application.Exit();
                    }
                }
                else
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Licensed shows the plain title. A trial shows the remaining days only when fewer than 4
        /// are left; otherwise the caption keeps its current text. Example: DaysLeft 3 gives
        /// "DelayedSMSSender - 3 days left"; DaysLeft 1 first gets the plural text, which is then
        /// overwritten with "1 day left".
        /// </summary>
        private void updateTitle()
        {
            Register.KeyStatus keystatus = Register.IsRegistered(m_regkey);
            if (keystatus == Register.KeyStatus.Licensed)
            {
                int days_left_1 = Register.DaysLeft(m_regkey);
                this.Text = ApplicationTitle;
            }
            if (keystatus == Register.KeyStatus.TrialPeriod)
            {
                int days_left_2 = Register.DaysLeft(m_regkey);
                if (days_left_2 < 4)
                {
                    this.Text = String.Format("{0} - {1} days left", ApplicationTitle, days_left_2);
                }
                if (days_left_2 == 1)
                {
                    this.Text = String.Format("{0} - {1} day left", ApplicationTitle, days_left_2);
                }
            }
            if (keystatus == Register.KeyStatus.Expired)
            {
                int days_left_3 = Register.DaysLeft(m_regkey);
                this.Text = String.Format("{0} - Expired!", ApplicationTitle);
            }

        }

        /// <summary>
        /// Passes the list itself, so entries removed in the dialog are also gone from MainForm.
        /// </summary>
        private void menuItem_Pending_Click(object sender, EventArgs e)
        {
            if (timers.Count == 0)
            {
                MessageBox.Show(
                    "No messages pending.", ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            else
            {
                Pending p = new Pending();
                p.timers = timers;
                p.ShowDialog();
                p.Dispose();
            }
        }
    }
}
