// Stand-in for the Outlook interop library (Microsoft.Office.Interop.Outlook), holding only what the
// project's code calls. There is no Outlook: a mail item keeps its attachments in memory (by value:
// the file's bytes as they were when attached), and Display, which would open the draft in Outlook,
// writes the draft into a new folder of the outbox (OUTLOOK_OUTBOX, else <temp>/OutlookOutbox):
// mail.txt listing the draft, with the attachments beside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem
    }

    public enum OlAttachmentType
    {
        olByValue
    }

    public class Application
    {
        public object CreateItem(OlItemType itemType) => new MailItem();
    }

    public class MailItem
    {
        public Attachments Attachments { get; } = new Attachments();

        public void Display(object modal = null)
        {
            string outbox = Environment.GetEnvironmentVariable("OUTLOOK_OUTBOX");
            if (string.IsNullOrEmpty(outbox))
                outbox = Path.Combine(Path.GetTempPath(), "OutlookOutbox");
            string folder = Path.Combine(outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));
            Directory.CreateDirectory(folder);
            var text = new StringBuilder("Outlook stand-in: mail draft\n");
            foreach (Attachment attachment in Attachments)
            {
                File.WriteAllBytes(Path.Combine(folder, attachment.FileName), attachment.Content);
                text.Append("Attachment: " + attachment.FileName + " (" + attachment.Content.Length + " bytes)\n");
            }
            File.WriteAllText(Path.Combine(folder, "mail.txt"), text.ToString());
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> items = new List<Attachment>();

        public int Count => items.Count;

        /// <summary>Attaches a copy of the file, named displayName when one is given.</summary>
        public Attachment Add(object source, object type = null, object position = null, object displayName = null)
        {
            string path = (string)source;
            var attachment = new Attachment(displayName as string ?? Path.GetFileName(path), File.ReadAllBytes(path));
            items.Add(attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Attachment
    {
        internal Attachment(string fileName, byte[] content)
        {
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; }
        internal byte[] Content { get; }
    }
}
