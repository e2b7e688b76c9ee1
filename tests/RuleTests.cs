/*
 * Checks the rules that keep a message from being queued and the rules of the trial. A send with
 * no recipient, or after the trial ends, leaves Pending empty. The trial status follows the stored
 * install time, the title counts down near the end of the trial, and keys of the wrong shape are
 * refused without anything being written.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace DelayedSMSSender_CF2.Tests
{
    public class RuleTests : FormTest
    {
        [Fact]
        public void SendWithoutRecipientQueuesNothing()
        {
            Start();
            Assert.Equal("No recipient selected!", Box(() => Click(main, "menuItem_Send")));
            Assert.Equal("No messages pending.", Box(() => Click(main, "menuItem_Pending")));
        }

        [Fact]
        public void SendWhenExpiredQueuesNothing()
        {
            // Six days ago is past the five-day trial, so the send is refused even with a
            // recipient chosen.
            Installed(TimeSpan.FromDays(6));
            Start();
            Choose(0);
            Assert.Equal("Please register DelayedSMSSender at Handango.com!", Box(() => Click(main, "menuItem_Send")));
            Assert.Equal("No messages pending.", Box(() => Click(main, "menuItem_Pending")));
        }

        [Fact]
        public void TrialStatusFollowsStoredInstallTime()
        {
            // Before 2005 is expired even where zero seconds would otherwise read as licensed.
            Assert.Equal(Register.KeyStatus.Expired, Register.IsRegistered(new DateTime(2004, 12, 31, 23, 59, 0).Ticks));
            // A minute short of five days is still the trial; five days exactly has expired.
            Assert.Equal(Register.KeyStatus.TrialPeriod, Register.IsRegistered(Ago(new TimeSpan(4, 23, 59, 0))));
            Assert.Equal(Register.KeyStatus.Expired, Register.IsRegistered(Ago(TimeSpan.FromDays(5))));
            // A key with no value, and then a value that is not a number, both read as expired.
            Registry.CurrentUser.CreateSubKey(RegPath).Close();
            Assert.Equal(Register.KeyStatus.Expired, Register.IsRegistered(Register.LoadRegKey("DelayedSMSSender")));
            Registry.CurrentUser.CreateSubKey(RegPath).SetValue("key", "soon");
            Assert.Equal(Register.KeyStatus.Expired, Register.IsRegistered(Register.LoadRegKey("DelayedSMSSender")));
        }

        /// <summary>
        /// Days left are five minus the days since install: installed 2 days ago gives 3 left and 4
        /// days ago gives 1, while a fresh install shows the plain title and 5 days ago reads
        /// Expired.
        /// </summary>
        [Theory]
        [InlineData(0, "Delayed SMS Sender")]
        [InlineData(2, "DelayedSMSSender - 3 days left")]
        [InlineData(4, "DelayedSMSSender - 1 day left")]
        [InlineData(5, "DelayedSMSSender - Expired!")]
        public void TitleCountsOnlyTheLastThreeDays(int daysAgo, string title)
        {
            Installed(TimeSpan.FromDays(daysAgo));
            Assert.Equal(title, Start().Text);
        }

        [Theory]
        [InlineData("12345")]
        [InlineData("12ab56")]
        public void MalformedKeyIsRefusedAndNothingStored(string key)
        {
            Register reg = new Register();
            // This is set directly, so the check runs against a known base key.
            reg.m_basekey = 5678;
            reg.Show();
            Get<System.Windows.Forms.TextBox>(reg, "text_regkey").Text = key;
            // Five digits, or six with letters among them, are refused for their shape alone.
            Assert.Equal("Key not valid!", Box(() => Click(reg, "menuItem_register")));
            // Nothing is written, so the program's key, removed at the start of the test, is still
            // absent.
            Assert.Null(Registry.CurrentUser.OpenSubKey(RegPath));
        }
    }
}
