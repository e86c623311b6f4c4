/*
 * Opens the device mail composer with a plain-text message built from the fields, with one entry
 * each for To, Cc and Bcc and an optional attachment path. The private Sende returns null on
 * success or an error text. The public Sende wraps it, switching the page's iOS keyboard handling
 * off while composing and showing any error in an alert.
 */
namespace ObbeNex.Base
{
    using ObbeNex.Pages;
    using PlattformSpecific;
    using System;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class CEmail
    {
        public string m_Subject = "";
        public string m_Body = "";
        public string m_Recipient = "";
        public string m_CC = "";
        public string m_BCC = "";
        public string m_Attachment = null;
        public CEmail()
        {
        }

        async Task<string> Sende()
        {
            try
            {
                EmailMessage msg = new EmailMessage()
                {
                    Subject = m_Subject,
                    Body = m_Body,
                    BodyFormat = EmailBodyFormat.PlainText,
                    To = { m_Recipient },
                    Cc = { m_CC },
                    Bcc = { m_BCC },
                };
                if (!string.IsNullOrEmpty(m_Attachment))
                {
                    // The attachment is always sent with a generic binary content type.
                    EmailAttachment att = new EmailAttachment(m_Attachment, "application/octet-stream");
                    msg.Attachments.Add(att);
                }
                await Email.ComposeAsync(msg);
            }
            catch (Exception e)
            {
                string fehlermeldung = e.Message;
                // An unsupported feature gets a German explanation, plus an extra note on iOS.
                if(e is FeatureNotSupportedException)
                {
                    fehlermeldung = "Das Feature wird nicht vom Gerät unterstützt.";
                    if (Device.RuntimePlatform == Device.iOS)
                        fehlermeldung += "\nz.Zt. funktioniert nur das Senden per Apple-Mail.";
                }
                return fehlermeldung;
            }
            return null;
        }

        public async Task<bool> Sende( PageBaseWithProgress Parent)
        {
            KeyboardResizingAwareContentPage.T_IOS_ON_KEYBOARD_SHOW OldMode = Parent.m_IOS_ON_KEYBOARD_SHOW;
            // The old mode is restored once the composer returns. The inner Sende catches every
            // exception, so the restore always runs.
            Parent.m_IOS_ON_KEYBOARD_SHOW = KeyboardResizingAwareContentPage.T_IOS_ON_KEYBOARD_SHOW.NOTHING_ON_KEYBOARD_SHOW;
            string fehlermeldung = await Sende();
            Parent.m_IOS_ON_KEYBOARD_SHOW = OldMode;
            if (fehlermeldung == null)
                return true;

            await Parent.DisplayAlert("Information", fehlermeldung, "OK");
            return false;
        }
    }
}
