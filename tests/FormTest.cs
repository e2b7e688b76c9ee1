using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DelayedSMSSender_CF2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DelayedSMSSender_CF2.Tests
{
    /// <summary>
    /// Each test starts as a first run of a new user: the program's registry key is removed, and
    /// what the stand-in radio sends is caught from standard output.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected const string RegPath = "Software\\DelayedSMSSender";
        protected MainForm main;
        protected StringWriter sent = new StringWriter();
        private TextWriter stdout = Console.Out;
        private static List<System.Windows.Forms.Timer> answers = new List<System.Windows.Forms.Timer>();

        protected FormTest()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegPath, false);
            Console.SetOut(sent);
        }

        public void Dispose()
        {
            Console.SetOut(stdout);
            // An answer left waiting by a failed test must not answer the next test's forms.
            answers.ForEach(t => t.Stop());
            answers.Clear();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
        }

        /// <summary>Ticks of a time this long ago, with nonzero seconds, so never read as licensed.</summary>
        protected static long Ago(TimeSpan span)
        {
            DateTime t = DateTime.Now - span;
            return (t.Second == 0 ? t.AddSeconds(-1) : t).Ticks;
        }

        /// <summary>Stores an install time this long ago, as an earlier first run left it.</summary>
        protected static void Installed(TimeSpan ago)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RegPath))
            {
                k.SetValue("key", Ago(ago).ToString());
            }
        }

        protected MainForm Start()
        {
            // A first run at zero seconds (or one that rolls over to it) would store what the
            // program reads as a licence.
            while (DateTime.Now.Second % 59 == 0)
            {
                Thread.Sleep(100);
            }
            main = new MainForm();
            main.Show();
            return main;
        }

        protected static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Raises a control's event through its On method, as the window system does.</summary>
        protected static void Raise(Control c, string on, EventArgs e)
        {
            c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        protected static void Click(object form, string menuItem)
        {
            Get<MenuItem>(form, menuItem).PerformClick();
        }

        /// <summary>Calls answer with the next form that opens, from inside the modal loop showing it.</summary>
        protected static void WhenShown(Action<Form> answer)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !before.Contains(x));
                if (f != null)
                {
                    t.Stop();
                    answer(f);
                }
            };
            t.Start();
            answers.Add(t);
        }

        /// <summary>Runs open, closes the message box it shows and returns the box's text.</summary>
        protected static string Box(Action open)
        {
            string text = null;
            WhenShown(f => { text = Get<string>(f, "msgbox_text"); f.Close(); });
            open();
            return text;
        }

        /// <summary>Presses a key in the Recipient box and picks the contact offered at index.</summary>
        protected List<string> Choose(int index, string button = "OK")
        {
            List<string> offered = new List<string>();
            WhenShown(f =>
            {
                ListBox list = f.Controls.OfType<ListBox>().Single();
                offered.AddRange(list.Items.Cast<object>().Select(c => c.ToString()));
                list.SelectedIndex = index;
                f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            });
            Raise(Get<TextBox>(main, "recipient"), "OnKeyPress", new KeyPressEventArgs('a'));
            return offered;
        }

        /// <summary>Queues text to the contact offered at index, due after delay; returns the box's text.</summary>
        protected string Send(int contact, string text, TimeSpan delay)
        {
            Choose(contact);
            Get<ComboBox>(main, "deltaChoice").SelectedIndex = 9;
            Get<DateTimePicker>(main, "dateTimePicker").Value = DateTime.Now + delay;
            Get<TextBox>(main, "smsmessage").Text = text;
            return Box(() => Click(main, "menuItem_Send"));
        }

        /// <summary>Opens Pending, where act gets the window and its list.</summary>
        protected void InPending(Action<Form, ListView> act)
        {
            WhenShown(f =>
            {
                // Xvfb has no window manager to activate the window, so the test does.
                Raise(f, "OnActivated", EventArgs.Empty);
                act(f, Get<ListView>(f, "listView_pending"));
            });
            Click(main, "menuItem_Pending");
        }

        protected static string[] Listed(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        protected static void Wait(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
