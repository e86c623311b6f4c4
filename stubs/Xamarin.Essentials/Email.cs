// Stand-in for Xamarin.Essentials Email and Share: the message (or shared file) is written into
// <data>/Outbox/<timestamp>/ as message.txt / share.txt plus copies of the attached files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum EmailBodyFormat { PlainText }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath, string contentType)
        {
            FullPath = fullPath;
            ContentType = contentType;
        }
        public string FullPath { get; }
        public string ContentType { get; set; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public EmailBodyFormat BodyFormat { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<string> Cc { get; set; } = new List<string>();
        public List<string> Bcc { get; set; } = new List<string>();
        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        /// <summary>
        /// Nothing is shown or sent, unlike Xamarin.Essentials, which opens the mail composer; the
        /// message and copies of its attachments go into a new outbox folder before the task
        /// returns.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            string Folder = CDataFolder.CreateOutboxFolder();
            var sb = new StringBuilder();
            sb.AppendLine("To: " + String.Join(", ", message.To.FindAll(s => !String.IsNullOrEmpty(s))));
            sb.AppendLine("Cc: " + String.Join(", ", message.Cc.FindAll(s => !String.IsNullOrEmpty(s))));
            sb.AppendLine("Bcc: " + String.Join(", ", message.Bcc.FindAll(s => !String.IsNullOrEmpty(s))));
            sb.AppendLine("Subject: " + message.Subject);
            sb.AppendLine("Format: " + message.BodyFormat);
            foreach (var att in message.Attachments)
            {
                sb.AppendLine("Attachment: " + Path.GetFileName(att.FullPath) + " (" + att.ContentType + ")");
                CDataFolder.CopyInto(Folder, att.FullPath);
            }
            sb.AppendLine();
            sb.Append(message.Body);
            File.WriteAllText(Path.Combine(Folder, "message.txt"), sb.ToString());
            return Task.CompletedTask;
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }
        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
        public System.Drawing.Rectangle PresentationSourceBounds { get; set; }
    }

    public static class Share
    {
        /// <summary>
        /// No share sheet opens; only Title and the file name are recorded, and
        /// PresentationSourceBounds is ignored.
        /// </summary>
        public static Task RequestAsync(ShareFileRequest request)
        {
            string Folder = CDataFolder.CreateOutboxFolder();
            CDataFolder.CopyInto(Folder, request.File.FullPath);
            File.WriteAllText(Path.Combine(Folder, "share.txt"),
                "Title: " + request.Title + Environment.NewLine + "File: " + Path.GetFileName(request.File.FullPath) + Environment.NewLine);
            return Task.CompletedTask;
        }
    }
}
