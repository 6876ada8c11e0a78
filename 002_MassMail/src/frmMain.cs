using System;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using MassMail.Core;

namespace MassMail
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
            cboEmailType.DataSource = Enum.GetValues(typeof(EmailType));
            SendMail.ReportProgressEvent += new SendMail.ReportProgressEventHandler(SendMail_ReportProgressEvent);
            LoadServers();
            LoadGroups();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SendMail.ReportProgressEvent -= new SendMail.ReportProgressEventHandler(SendMail_ReportProgressEvent);
            base.OnFormClosed(e);
        }

        private void LoadServers()
        {
            cboServer.DataSource = Servers.Load();
        }

        /// <summary>
        /// Fills every list of groups; the send list starts with "All recipients".
        /// </summary>
        private void LoadGroups()
        {
            cboGroup.Items.Clear();
            cboGroup.Items.Add("All recipients");
            foreach (Group group in Groups.Load())
            {
                cboGroup.Items.Add(group);
            }
            cboGroup.SelectedIndex = 0;
        }

        #region Send

        private void btnAddEmbedded_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Content content = new Content();
                    content.Path = dialog.FileName;
                    content.CID = Path.GetFileName(dialog.FileName);
                    lstEmbedded.Items.Add(content);
                }
            }
        }

        private void btnRemoveEmbedded_Click(object sender, EventArgs e)
        {
            if (lstEmbedded.SelectedItem != null)
            {
                lstEmbedded.Items.Remove(lstEmbedded.SelectedItem);
            }
        }

        /// <summary>
        /// Builds the message: an HTML view that carries the embedded files as linked resources,
        /// or a plain body. A group of null sends to all recipients.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (SendMail.IsBusy)
            {
                MessageBox.Show("A send is already running.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Server server = cboServer.SelectedItem as Server;
            if (server == null)
            {
                MessageBox.Show("Choose a server to send through.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MailMessage message = new MailMessage();
            message.Subject = txtSubject.Text;
            if ((EmailType)cboEmailType.SelectedItem == EmailType.HTML)
            {
                AlternateView view = AlternateView.CreateAlternateViewFromString(txtBody.Text, null, MediaTypeNames.Text.Html);
                foreach (Content content in lstEmbedded.Items)
                {
                    LinkedResource resource = new LinkedResource(content.Path);
                    resource.ContentId = content.CID;
                    view.LinkedResources.Add(resource);
                }
                message.AlternateViews.Add(view);
                // An empty plain body, as .NET's default: Mono's SmtpClient sends a lone view
                // without its linked resources.
                message.Body = string.Empty;
            }
            else
            {
                message.Body = txtBody.Text;
            }

            txtLog.Clear();
            progressBar.Value = 0;
            try
            {
                SendMail.Send(cboGroup.SelectedItem as Group, server, message);
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            SendMail.CancelSend();
        }

        /// <summary>
        /// Called on the send's worker thread too, so each report is handed to the UI thread.
        /// </summary>
        private void SendMail_ReportProgressEvent(string message, int progress)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SendMail.ReportProgressEventHandler(SendMail_ReportProgressEvent), message, progress);
                return;
            }

            if (message == "SETPROGRESS")
            {
                progressBar.Maximum = progress;
                progressBar.Value = 0;
            }
            else if (message == "UPDATEPROGRESS")
            {
                progressBar.Increment(progress);
            }
            else
            {
                txtLog.AppendText(message + Environment.NewLine);
            }
        }

        #endregion
    }
}
