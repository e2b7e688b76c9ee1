using System;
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
            long installed = Int64.Parse((string)Registry.CurrentUser.OpenSubKey(RegPath).GetValue("key"));
            Assert.InRange((DateTime.Now - new DateTime(installed)).TotalSeconds, 0, 60);
            Assert.Equal(Register.KeyStatus.TrialPeriod, Register.IsRegistered(installed));
            Assert.Equal("15 minutes", Get<ComboBox>(main, "deltaChoice").Text);
            DateTimePicker picker = Get<DateTimePicker>(main, "dateTimePicker");
            Assert.InRange((picker.Value - DateTime.Now).TotalMinutes, 14, 15);
            Assert.False(picker.Enabled);
        }
    }
}
