/*
 * Sends mail two ways. SendTemplate delivers one stored template synchronously through the first
 * stored server. Send mails one message to every recipient of a group, or to everyone, on a
 * BackgroundWorker. Send fills the static _recipients and _client fields and starts the worker,
 * whose DoWork handler reads them, so these are shared state that each Send overwrites. Progress
 * leaves through ReportProgressEvent: "SETPROGRESS" with the recipient total, "UPDATEPROGRESS"
 * with 1 after each recipient, and timestamped log lines with -1.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Reflection;

using MassMail.Core;

namespace MassMail.Core
{
    /// <summary>
    /// Class to send mail.
    /// </summary>
    public static class SendMail
    {
        /// <summary>
        /// message is either a control word or a log line; progress is a count for the control
        /// words and -1 for log lines.
        /// </summary>
        public delegate void ReportProgressEventHandler(string message, int progress);

        private static Recipients _recipients = null;
        private static SmtpClient _client = null;
        private static BackgroundWorker _worker = null;
        private static List<string> _log = null;

        private static event ReportProgressEventHandler _evtReportProgress;
        public static event ReportProgressEventHandler ReportProgressEvent
        {
            add { _evtReportProgress += value; }
            remove { _evtReportProgress -= value; }
        }

        private static void OnReportProgress(string message, int progress)
        {
            // Skips raising when nothing is subscribed. During a bulk send this runs on the
            // BackgroundWorker's thread, so handlers that touch UI must marshal back themselves.
            if (_evtReportProgress != null)
            {
                _evtReportProgress(message, progress);
            }
        }

        /// <summary>
        /// Sends the specified template.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="recipient">The recipient.</param>
        public static void SendTemplate(EmailTemplateType type, Recipient recipient)
        {
            // Sent through the first stored server; with no template or no server nothing is sent.
            EmailTemplate template = EmailTemplate.Load(type);
            // Both the template and the server list are read from the database on every call.
            Servers servers = Servers.Load();
            if (template == null || servers.Count == 0)
            {
                return;
            }

            // ToMailAddress or GetFromAddress may throw FormatException, and a failed client.Send
            // propagates too, since nothing here catches.
            MailMessage message = new MailMessage(servers[0].GetFromAddress(), recipient.ToMailAddress());
            message.Subject = template.Subject;
            message.Body = template.Body;
            SmtpClient client = servers[0].ToSmtpClient();
            client.Send(message);
            client.Dispose();
            message.Dispose();
        }

        /// <summary>
        /// Sends the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="server">The server.</param>
        /// <param name="message">The message.</param>
        public static void Send(Group group, Server server, MailMessage message)
        {
            _log = new List<string>();

            if (group == null)
            {
                _recipients = Recipients.Load();
            }
            else
            {
                _recipients = Recipients.Load(group.Guid);
                WriteLog("Recipient Group is '" + group.Name + "'.", -1);
            }

            int total = _recipients.Count;
            WriteLog(total.ToString() + " recipients.", -1); 

            // The client is built here on the calling thread but used and disposed by the worker.
            _client = server.ToSmtpClient();
            WriteLog("Messages will be sent through '" + server.Host
                    + "' as '" + server.From + "'.", -1);

            // Overwrites any From on the caller's message with the server's address.
            message.From = server.GetFromAddress();

            _worker = new BackgroundWorker();
            // Progress goes through ReportProgressEvent rather than
            // BackgroundWorker.ReportProgress, so that is left off; cancellation stays on for
            // CancelSend.
            _worker.WorkerReportsProgress = false;
            _worker.WorkerSupportsCancellation = true;

            _worker.DoWork += new DoWorkEventHandler(_worker_DoWork);

            // Send returns as soon as the worker starts; the message reaches DoWork as e.Argument.
            _worker.RunWorkerAsync(message);
        }

        /// <summary>
        /// Handles the DoWork event of the _worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private static void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Send messages to recipients
            int total = _recipients.Count;

            MailMessage message = (MailMessage)e.Argument;
            message.Headers.Add("X-APPLICATION", "MassMail Version " + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());
            message.Headers.Add("X-CREATER", "Alex Sample (alex.sample@mail.example");
            message.Headers.Add("X-URL", "http://www.newsletter-author.example");
            message.Headers.Add("X-POLICY", "Alex Sample, Sample Site and SampleDev are not responsible for the content of this email. MassMail is a newsletter management application and must not be used for spam or any unlawful use. By using this software you accept this agreement.");

            // SETPROGRESS carries the total so a listener can size its progress range before the
            // per-recipient UPDATEPROGRESS steps of 1.
            OnReportProgress("SETPROGRESS", _recipients.Count);

            for (int i = 0; i < _recipients.Count; i++)
            {
                // Cancellation is checked once per recipient, before sending, so a send already
                // under way finishes.
                if (_worker.CancellationPending)
                {
                    OnReportProgress("Send cancelled by user.", -1);
                    break;
                }

                // Clearing To leaves exactly one address per send, so no recipient sees another.
                message.To.Clear();
                // Mono's SmtpClient reads each view and linked resource from where the last send
                // left its stream, so they are rewound for every recipient.
                foreach (AlternateView view in message.AlternateViews)
                {
                    view.ContentStream.Position = 0;
                    foreach (LinkedResource resource in view.LinkedResources)
                    {
                        resource.ContentStream.Position = 0;
                    }
                }

                try
                {
                    message.To.Add(_recipients[i].ToMailAddress());
                    _client.Send(message);
                    WriteLog(message.To[0].Address + " sent.", -1);
                }
                catch (Exception ex)
                {
                    // error sending to recipient, or an address that MailAddress rejects
                    WriteLog(_recipients[i].Email + " failed.", -1);
                    WriteLog("Exception :" + ex.Message, -1);
                }

                // Counts down whether or not the send succeeded; with 3 recipients the queue lines
                // read 2, 1, 0.
                total -= 1;
                WriteLog(total.ToString() + " recipient(s) in queue.", -1);

                OnReportProgress("UPDATEPROGRESS", 1);
            }

            // Reached after a full run or a cancel break; the next Send builds a new client.
            _client.Dispose();
            WriteLog("Queue completed.", -1);
        }

        private static void WriteLog(string message, int progress)
        {
            // hh is the 12-hour clock and the format has no AM/PM marker, e.g. 15:04 prints as
            // 03:04.
            OnReportProgress(DateTime.Now.ToString("dd/MM/yy hh:mm:ss") + ": " + message, progress);
        }

        public static bool IsBusy
        {
            get
            {
                if (_worker == null)
                {
                    return false;
                }
                else
                {
                    return _worker.IsBusy;
                }
            }
        }

        public static void CancelSend()
        {
            if (_worker == null)
            {
                return;
            }

            if (!_worker.IsBusy)
            {
                return;
            }

            // CancelAsync only sets CancellationPending; the loop stops at its next per-recipient
            // check.
            _worker.CancelAsync();
            OnReportProgress("Cancellation request pending..", -1);
        }

    }
}
