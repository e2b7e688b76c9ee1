using System;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace DelayedSMSSender_CF2
{
    /// <summary>
    /// Holds one queued message and its one-shot timer. The Forms timer ticks through the UI
    /// message loop, so nothing is sent once the application exits.
    /// </summary>
    public class delaytimer
    {
        public Timer timer;
        public SmsMessage sms;
        public bool active;
        public string recipient;
        public delaytimer(string recip, int _interval, SmsMessage _sms)
        {
            recipient = recip;
            timer = new Timer();
            timer.Enabled = false;
            timer.Interval = _interval;
            sms = _sms;
        }

        public void fire()
        {
            this.active = true;
            this.timer.Enabled = true;
            // Ticks arrive through the message loop, so attaching the handler after enabling still
            // catches the first tick.
            this.timer.Tick += new System.EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes the message go once, even when sending fails.
            // Clearing active hides it from the Pending list, but it stays in the timers list.
            timer.Enabled = false;
            this.active = false;
            try
            {
                sms.Send();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    String.Format("SMS to {0} could not be sent: {1}", recipient, ex.Message), "DelayedSMSSender",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
