// Stand-in for Microsoft.WindowsMobile.Forms.ChooseContactDialog, the phone's contact store and
// picker: a small modal form listing the contacts of contacts.txt beside the program, one a line,
// the FileAs name, a tab and the mobile number (empty where there is none).
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Microsoft.WindowsMobile.Forms
{
    public class ChooseContactDialog : Form
    {
        private ListBox list = new ListBox();
        private Button ok = new Button();
        public bool ChooseContactOnly;
        public ContactProperty[] RequiredProperties = new ContactProperty[0];
        public Contact SelectedContact;
        public string SelectedPropertyValue;

        public ChooseContactDialog()
        {
            Button cancel = new Button();
            list.Dock = DockStyle.Fill;
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            ok.Click += new EventHandler(ok_Click);
            cancel.Text = "Cancel";
            cancel.Dock = DockStyle.Bottom;
            cancel.DialogResult = DialogResult.Cancel;
            Controls.Add(list);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            bool mobileOnly = Array.IndexOf(RequiredProperties, ContactProperty.MobileTelephoneNumber) >= 0;
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contacts.txt")))
            {
                string[] parts = line.Split('\t');
                Contact contact = new Contact();
                contact.FileAs = parts[0];
                contact.MobileTelephoneNumber = parts.Length > 1 ? parts[1] : "";
                if (!mobileOnly || contact.MobileTelephoneNumber.Length > 0)
                {
                    list.Items.Add(contact);
                }
            }
            ok.Enabled = list.Items.Count > 0;
            if (ok.Enabled)
            {
                list.SelectedIndex = 0;
            }
            base.OnLoad(e);
        }

        private void ok_Click(object sender, EventArgs e)
        {
            SelectedContact = (Contact)list.SelectedItem;
            // This stub always fills in the mobile number here, whatever RequiredProperties lists,
            // while the real dialog gives the value of the property chosen.
            SelectedPropertyValue = SelectedContact.MobileTelephoneNumber;
        }
    }
}
