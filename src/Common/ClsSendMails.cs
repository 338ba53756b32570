/*
 * Builds one message and sends it through the given SMTP host with the given credentials, either
 * on the calling thread or queued to the thread pool.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading;

/// <summary>
/// 发送邮件
/// </summary>
public class ClsSendMails
{
    //vAsync为"1"时异步发送, 不等待发送完成
    public void SendMails(string vFrom, string vTo, string vSmtpHost, string vUser, string vPassword, string vSubject, string vBody, string vAsync)
    {
        MailMessage myMail = new MailMessage(vFrom, vTo, vSubject, vBody);
        SmtpClient mySmtp = new SmtpClient(vSmtpHost);
        mySmtp.Credentials = new NetworkCredential(vUser, vPassword);
        // Any value other than "1" sends on the calling thread, so send errors reach the caller.
        if (vAsync == "1")
            ThreadPool.QueueUserWorkItem(delegate
            {
                //无人等待异步发送, 发送失败时丢弃, 不让异常结束整个站点
                try { mySmtp.Send(myMail); }
                catch (SmtpException) { }
            });
        else
            mySmtp.Send(myMail);
    }
}
