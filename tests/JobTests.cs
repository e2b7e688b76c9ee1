using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DelayedSMSSender_CF2.Tests
{
    public class JobTests : FormTest
    {
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public void StartStoresInstallTimeAndPresetsFifteenMinutes()
        {
            Start();
            // The first run stores the install time under the program's key as a string of ticks.
            long installed = Int64.Parse((string)Registry.CurrentUser.OpenSubKey(RegPath).GetValue("key"));
            Assert.InRange((DateTime.Now - new DateTime(installed)).TotalSeconds, 0, 60);
            // It was stored within the last minute and Start kept the seconds off zero, so it
            // reads as a trial and not as a licence.
            Assert.Equal(Register.KeyStatus.TrialPeriod, Register.IsRegistered(installed));
            Assert.Equal("15 minutes", Get<ComboBox>(main, "deltaChoice").Text);
            DateTimePicker picker = Get<DateTimePicker>(main, "dateTimePicker");
            // The preset counts from when it was applied, so by now the gap is a little under 15
            // minutes; the range allows a minute of slack.
            Assert.InRange((picker.Value - DateTime.Now).TotalMinutes, 14, 15);
            Assert.False(picker.Enabled);
        }

        [Fact]
        public void ChooseRecipientOffersMobileContactsAndCancelKeepsChoice()
        {
            Start();
            // Only contacts with a mobile number are offered, because the form requires that
            // property and the stub filters on it; index 1 takes the second of them.
            Assert.Equal(new[] { "Alice Archer", "Bob Baker", "Dave Dunn" }, Choose(1));
            // The recipient box shows the name with the number in angle brackets.
            Assert.Equal("Bob Baker <+15550101>", Get<TextBox>(main, "recipient").Text);
            // Cancel leaves the earlier choice in place.
            Choose(2, "Cancel");
            Assert.Equal("Bob Baker <+15550101>", Get<TextBox>(main, "recipient").Text);
        }

        [Fact]
        public void PresetsSetPickerReadOnlyAndCustomMakesItEditable()
        {
            Start();
            ComboBox delay = Get<ComboBox>(main, "deltaChoice");
            DateTimePicker picker = Get<DateTimePicker>(main, "dateTimePicker");
            // Index 9 comes after the nine presets and is the only one that lets the user edit the
            // time.
            delay.SelectedIndex = 9;
            Assert.True(picker.Enabled);
            int[] minutes = { 5, 10, 15, 30, 60, 120, 300, 600, 1440 };
            // Each preset index maps to the minutes at the same position; for example, index 4
            // sets the picker just under 60 minutes ahead and locks it again.
            for (int i = 0; i < minutes.Length; i++)
            {
                delay.SelectedIndex = i;
                Assert.InRange((picker.Value - DateTime.Now).TotalMinutes, minutes[i] - 1, minutes[i]);
                Assert.False(picker.Enabled);
            }
        }

        [Fact]
        public void SendQueuesAndSendsOnceWhenDelayRunsOut()
        {
            Start();
            Assert.Equal("Message has been queued", Send(0, "hello", TimeSpan.FromSeconds(1)));
            // The message is due a second ahead, so nothing has gone out yet.
            Assert.Equal("", sent.ToString());
            Wait(3);
            // Exactly one line after three seconds shows the message was sent once.
            Assert.Equal("SMS to +15550100: hello" + NL, sent.ToString());
        }

        [Fact]
        public void SendAtAPassedTimeGoesAtOnceAndTooFarAheadIsRefused()
        {
            Start();
            // A due time a minute in the past is still accepted and sent at once.
            Assert.Equal("Message has been queued", Send(0, "late", TimeSpan.FromMinutes(-1)));
            Wait(1);
            Assert.Equal("SMS to +15550100: late" + NL, sent.ToString());
            // Twenty-five days is past the limit, so a box refuses it instead of queuing.
            Assert.Equal("Please choose a time less than 24 days ahead!", Send(1, "far", TimeSpan.FromDays(25)));
        }

        [Fact]
        public void FailedSendIsToldOnceAndNotRetried()
        {
            Start();
            Send(0, "hello", TimeSpan.FromSeconds(1));
            // A closed writer stands for a radio that can't send.
            sent.Close();
            // Writing to a closed StringWriter throws, so the send fails while Wait processes
            // messages, and the failure box opens then.
            Assert.StartsWith("SMS to Alice Archer <+15550100> could not be sent", Box(() => Wait(1.5)));
            // The single queued entry is left with its timer stopped and marked inactive, so it
            // cannot try again.
            delaytimer d = Get<List<delaytimer>>(main, "timers").Single();
            Assert.False(d.timer.Enabled || d.active);
        }

        [Fact]
        public void PendingListsQueuedRecipientsAndDoneCloses()
        {
            Start();
            // With nothing queued, a box is shown instead of the window.
            Assert.Equal("No messages pending.", Box(() => Click(main, "menuItem_Pending")));
            Send(1, "one", TimeSpan.FromHours(1));
            Send(2, "two", TimeSpan.FromHours(1));
            string[] listed = null;
            Form pending = null;
            // Done only hides the window, which the Visible check confirms.
            InPending((f, list) => { pending = f; listed = Listed(list); Click(f, "menuItem_Pending_Done"); });
            Assert.Equal(new[] { "Bob Baker <+15550101>", "Dave Dunn <+15550103>" }, listed);
            Assert.False(pending.Visible);
        }

        [Fact]
        public void DeleteStopsTheSelectedMessageBehindASentOne()
        {
            Start();
            Send(0, "sent", TimeSpan.FromSeconds(1));
            // This message goes out before the others are queued, so Pending lists only the two
            // later ones, and row 1 must map to the third message queued.
            Wait(2);
            Send(1, "kept", TimeSpan.FromSeconds(2));
            Send(2, "deleted", TimeSpan.FromSeconds(2));
            string[] listed = null, left = null;
            InPending((f, list) =>
            {
                listed = Listed(list);
                list.Items[1].Selected = true;
                Click(f, "menuItem_delete");
                left = Listed(list);
                f.Close();
            });
            // This waits past both due times; only the kept message should go out.
            Wait(3);
            Assert.Equal(new[] { "Bob Baker <+15550101>", "Dave Dunn <+15550103>" }, listed);
            Assert.Equal(new[] { "Bob Baker <+15550101>" }, left);
            Assert.Equal("SMS to +15550100: sent" + NL + "SMS to +15550101: kept" + NL, sent.ToString());
        }

        [Fact]
        public void RegisterRefusesWrongKeyAndTrialStays()
        {
            Start();
            string said = null;
            WhenShown(reg =>
            {
                // 99 is never drawn by Next(99), so this key is wrong whatever the first digits.
                Get<TextBox>(reg, "text_regkey").Text = "123499";
                // The registration form reports a wrong key in a box and stays open until Cancel
                // is clicked.
                said = Box(() => Click(reg, "menuItem_register"));
                Click(reg, "menuItem_cancel");
            });
            Click(main, "menuItem_register");
            Assert.Equal("Key not valid!", said);
            Assert.Equal(Register.KeyStatus.TrialPeriod, Register.IsRegistered(Register.LoadRegKey("DelayedSMSSender")));
            // The register item is still offered in the Options menu.
            Assert.Contains(Get<MenuItem>(main, "menuItem_register"), Get<MenuItem>(main, "menuItem_options").MenuItems.Cast<MenuItem>());
        }

        [Fact]
        public void QuitThanksTrialUserAndEndsTheProgram()
        {
            string said = null;
            WhenShown(f => said = Box(() => Click(f, "menuItem_quit")));
            // The program's entry point returns only when its forms close; the answer set up above
            // quits from inside that loop.
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            // A user still in the trial is thanked on quitting.
            Assert.StartsWith("Thank you for trying out DelayedSMSSender!", said);
            Assert.Empty(Application.OpenForms);
        }
    }
}
