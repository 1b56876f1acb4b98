// Stand-in for Xamarin.Essentials.Launcher, Browser, Email and Share and their requests: each hands
// the request to the device (DeviceRequests).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri) => DeviceRequests.Hand("Launcher: " + uri);

        public static Task OpenAsync(Uri uri) => DeviceRequests.Hand("Launcher: " + uri);

        public static Task OpenAsync(OpenFileRequest request) => DeviceRequests.Hand("Launcher: file " + request.File.FullPath);
    }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => DeviceRequests.Hand("Browser (" + launchMode + "): " + uri);
    }

    /// <summary>
    /// The real enum also has SystemPreferred; only External exists here.
    /// </summary>
    public enum BrowserLaunchMode
    {
        External
    }

    public static class Email
    {
        /// <summary>
        /// Never throws here, whereas the real ComposeAsync throws FeatureNotSupportedException on
        /// a device that cannot send email.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            var attachments = new List<string>();
            foreach (var attachment in message.Attachments)
            {
                attachments.Add(attachment.FullPath);
            }
            return DeviceRequests.Hand("Email: to " + string.Join(", ", message.To) + "; subject " + message.Subject + "; body " + message.Body + "; attachments " + string.Join(", ", attachments));
        }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request) => DeviceRequests.Hand("Share: " + request.Title + "; file " + request.File.FullPath);
    }

    public class FileBase
    {
        public FileBase(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath)
            : base(fullPath)
        {
        }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath)
            : base(fullPath)
        {
        }
    }

    public class EmailAttachment : FileBase
    {
        public EmailAttachment(string fullPath)
            : base(fullPath)
        {
        }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; }

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }
}
