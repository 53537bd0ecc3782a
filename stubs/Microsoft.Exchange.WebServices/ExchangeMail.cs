// Stand-in for the Exchange Web Services client (Microsoft.Exchange.WebServices.Data), holding only
// what DalbeRa's Utils.SendEmail calls. No mail server is reached: Send writes the message as a
// readable text file into a local outbox folder (EXCHANGE_OUTBOX, else <temp>/ExchangeOutbox).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Send checks only that Url is set. The From line is built as username@domain from the
    /// credentials, or left empty without them, and each message gets its own file named from the
    /// UTC time of sending.
    /// </summary>
    public enum ExchangeVersion
    {
        Exchange2007_SP1
    }

    public enum BodyType
    {
        HTML
    }

    public class WebCredentials
    {
        public WebCredentials(string username, string password, string domain)
        {
            Username = username;
            Password = password;
            Domain = domain;
        }

        internal string Username { get; }
        internal string Password { get; }
        internal string Domain { get; }
    }

    public class ExchangeService
    {
        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            RequestedServerVersion = requestedServerVersion;
        }

        internal ExchangeVersion RequestedServerVersion { get; }

        public WebCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        internal string OutboxFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("EXCHANGE_OUTBOX");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "ExchangeOutbox") : folder;
            }
        }
    }

    public class MessageBody
    {
        public MessageBody(string text)
        {
            Text = text;
        }

        internal string Text { get; }

        public BodyType BodyType { get; set; }
    }

    public class EmailMessage
    {
        private readonly ExchangeService service;

        public EmailMessage(ExchangeService service)
        {
            if (service == null)
                throw new ArgumentNullException(nameof(service));
            this.service = service;
        }

        public List<string> ToRecipients { get; } = new List<string>();

        public List<string> CcRecipients { get; } = new List<string>();

        public string Subject { get; set; }

        public MessageBody Body { get; set; }

        public void Send()
        {
            if (service.Url == null)
                throw new InvalidOperationException("The service has no Url.");

            var text = new StringBuilder();
            string from = service.Credentials == null ? "" : service.Credentials.Username + "@" + service.Credentials.Domain;
            text.AppendLine("Server: " + service.Url);
            text.AppendLine("From: " + from);
            text.AppendLine("To: " + string.Join("; ", ToRecipients));
            text.AppendLine("Cc: " + string.Join("; ", CcRecipients));
            text.AppendLine("Subject: " + Subject);
            text.AppendLine("Content-Type: " + (Body != null && Body.BodyType == BodyType.HTML ? "text/html" : "text/plain"));
            text.AppendLine();
            text.AppendLine(Body == null ? "" : Body.Text);

            Directory.CreateDirectory(service.OutboxFolder);
            string file = Path.Combine(service.OutboxFolder, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fffffff") + ".eml");
            File.WriteAllText(file, text.ToString());
        }
    }
}
