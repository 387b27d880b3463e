/*
 * Sends one HTML email from a site address to a single recipient, with a display name on each
 * address. Subject, body and headers all use the system default encoding. The delivery method and
 * pickup folder come from the application's smtp mailSettings section.
 */
using System.Text;
using System.Net.Mail;
/// <summary>
/// Imail 的摘要说明

/// 发送邮件
/// </summary>
public class Imail
{
    public Imail()
    {
    }
    public void sendemail(string _webemail, string _useremail, string _emailtitle, string _emailinfo, string fauser, string shouuser)
    {
        Encoding myEncoding = Encoding.Default;
        MailAddress from = new MailAddress(_webemail, fauser, myEncoding);
        MailAddress toList = new MailAddress(_useremail, shouuser, myEncoding);

        MailMessage message = new MailMessage(from, toList);

        message.Subject = _emailtitle;
        message.Body = _emailinfo;

        message.IsBodyHtml = true;
        message.BodyEncoding = myEncoding;
        message.SubjectEncoding = myEncoding;
        message.HeadersEncoding = myEncoding;

        SmtpClient sc = new SmtpClient();
        // Mono's SmtpClient does not take the delivery method and pickup folder from mailSettings.
        System.Net.Configuration.SmtpSection smtp = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
        // When the configured method is a pickup directory, Send writes the message as a file into
        // that folder instead of contacting a server.
        sc.DeliveryMethod = smtp.DeliveryMethod;
        sc.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
        sc.Send(message);

    }

}
