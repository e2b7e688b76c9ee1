// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the phone's messaging and contacts. The radio
// is a device: Send writes one line with the number and the text to standard output instead.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum ContactProperty
    {
        MobileTelephoneNumber
    }

    public class Contact
    {
        public string FileAs;
        public string MobileTelephoneNumber;

        public override string ToString()
        {
            return FileAs;
        }
    }

    public class SmsMessage
    {
        private string to;
        private string body;

        public SmsMessage(string to, string body)
        {
            this.to = to;
            this.body = body;
        }

        public void Send()
        {
            Console.WriteLine("SMS to {0}: {1}", to, body);
        }
    }
}
