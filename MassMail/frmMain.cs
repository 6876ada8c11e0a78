/*
 * A Windows Forms front end over the MassMail.Core types, with tabs for sending a message,
 * managing groups, editing and subscribing recipients, and keeping email templates and mail
 * servers. After every change, the matching Load method clears its controls and refills them from
 * the store, so the screen shows what was saved rather than the objects that were edited. The
 * template and server tabs work the same way: Show puts one object into a field and its controls,
 * Save copies the controls back onto that same object, and New shows a blank one. Sending is
 * handed to the static SendMail class, whose progress comes back through an event this form
 * subscribes to for its lifetime.
 */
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
            // The combo boxes are bound to the enum values themselves, so SelectedItem can later
            // be unboxed straight to EmailType, GroupAction or EmailTemplateType with a cast.
            cboEmailType.DataSource = Enum.GetValues(typeof(EmailType));
            cboGroupAction.DataSource = Enum.GetValues(typeof(GroupAction));
            cboTemplateType.DataSource = Enum.GetValues(typeof(EmailTemplateType));
            // SendMail's event is static, so this subscription would outlive the form; it is
            // removed again in OnFormClosed.
            SendMail.ReportProgressEvent += new SendMail.ReportProgressEventHandler(SendMail_ReportProgressEvent);
            // Each loader clears its controls first, so all of them can be called again after any
            // save or delete.
            LoadServers();
            LoadGroups();
            LoadTemplates();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A new delegate for the same method and target compares equal to the one added in the
            // constructor, so this removes it; without it, the static event would keep calling
            // into a closed form.
            SendMail.ReportProgressEvent -= new SendMail.ReportProgressEventHandler(SendMail_ReportProgressEvent);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Fills the send tab's server list and the servers tab, then shows a new server.
        /// </summary>
        private void LoadServers()
        {
            cboServer.Items.Clear();
            lstServers.Items.Clear();
            foreach (Server server in Servers.Load())
            {
                cboServer.Items.Add(server);
                lstServers.Items.Add(server);
            }
            // An empty store leaves the combo with no selection, and btnSend_Click then sees a
            // null server and stops.
            if (cboServer.Items.Count > 0)
            {
                cboServer.SelectedIndex = 0;
            }
            // The editor starts on a blank Server rather than the first listed one, so a Save
            // without picking from the list works on that new object.
            ShowServer(new Server());
        }

        /// <summary>
        /// Fills every list of groups; the send and recipients lists start with "All recipients".
        /// </summary>
        private void LoadGroups()
        {
            cboGroup.Items.Clear();
            cboRecipientGroup.Items.Clear();
            lstGroups.Items.Clear();
            cboMoveTo.Items.Clear();
            clbGroups.Items.Clear();
            // This string sits at index 0 in both combos; because it is not a Group, the "as
            // Group" casts in btnSend_Click and LoadRecipients turn it into null.
            cboGroup.Items.Add("All recipients");
            cboRecipientGroup.Items.Add("All recipients");
            foreach (Group group in Groups.Load())
            {
                cboGroup.Items.Add(group);
                cboRecipientGroup.Items.Add(group);
                lstGroups.Items.Add(group);
                cboMoveTo.Items.Add(group);
                clbGroups.Items.Add(group);
            }
            // The Clear calls leave these combos with no selection, so index 0 picks "All
            // recipients" again.
            cboGroup.SelectedIndex = 0;
            cboRecipientGroup.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the grid with all recipients, or with those of the chosen group.
        /// </summary>
        private void LoadRecipients()
        {
            Group group = cboRecipientGroup.SelectedItem as Group;
            // Example: with "All recipients" chosen, SelectedItem is a string, group is null, and
            // the unfiltered Load() fills the grid; choosing a Group filters by its Guid.
            dgvRecipients.DataSource = group == null ? Recipients.Load() : Recipients.Load(group.Guid);
        }

        private void LoadTemplates()
        {
            lstTemplates.Items.Clear();
            foreach (EmailTemplate template in EmailTemplates.Load())
            {
                lstTemplates.Items.Add(template);
            }
            // Resetting to a blank template also replaces _template after a delete, so a second
            // Delete click acts on a fresh object and not on the removed one.
            ShowTemplate(new EmailTemplate());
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
                    // The content ID is the bare file name: a picked C:\img\logo.png gets CID
                    // logo.png, which the HTML body refers to as cid:logo.png.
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
            // Only one send runs at a time; while one is running, no message is built.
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
            // The cast unboxes the EmailType bound to the combo in the constructor.
            if ((EmailType)cboEmailType.SelectedItem == EmailType.HTML)
            {
                // Each embedded file becomes a LinkedResource of this view, tied to the HTML
                // through its ContentId.
                AlternateView view = AlternateView.CreateAlternateViewFromString(txtBody.Text, null, MediaTypeNames.Text.Html);
                foreach (Content content in lstEmbedded.Items)
                {
                    // This constructor reads from content.Path, so the file must still exist at
                    // the path it was added from.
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

            // The log and bar are reset before Send; its reports then set the bar's Maximum and
            // step it, as handled in SendMail_ReportProgressEvent.
            txtLog.Clear();
            progressBar.Value = 0;
            try
            {
                // Only a FormatException thrown by Send is turned into a message box here.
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
                // BeginInvoke queues the same call on the UI thread without blocking the sender,
                // and the return keeps this call from touching controls from the wrong thread.
                BeginInvoke(new SendMail.ReportProgressEventHandler(SendMail_ReportProgressEvent), message, progress);
                return;
            }

            // Two reserved strings drive the bar and any other text becomes a log line. Example:
            // ("SETPROGRESS", 50) sets Maximum to 50 and the bar to 0, then each
            // ("UPDATEPROGRESS", 1) moves it one step.
            if (message == "SETPROGRESS")
            {
                progressBar.Maximum = progress;
                progressBar.Value = 0;
            }
            else if (message == "UPDATEPROGRESS")
            {
                // Increment stops at Maximum, so extra steps do not throw.
                progressBar.Increment(progress);
            }
            else
            {
                txtLog.AppendText(message + Environment.NewLine);
            }
        }

        #endregion

        #region Groups

        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            Group group = new Group();
            group.Name = txtGroupName.Text;
            group.Save();
            txtGroupName.Clear();
            // Reloading refills every group control, including cboMoveTo and the subscribe
            // checklist, so the new group shows up in all of them.
            LoadGroups();
        }

        /// <summary>
        /// Deletes, moves or keeps the removed group's recipients, as the chosen GroupAction says,
        /// then deletes the group.
        /// </summary>
        private void btnRemoveGroup_Click(object sender, EventArgs e)
        {
            Group group = lstGroups.SelectedItem as Group;
            if (group == null)
            {
                return;
            }
            GroupAction action = (GroupAction)cboGroupAction.SelectedItem;
            Group target = cboMoveTo.SelectedItem as Group;
            // Moving into the same group would remove the link and then add it back, leaving the
            // recipients in a group that is about to be deleted, so the move is refused.
            if (action == GroupAction.MOVE && (target == null || target.Guid == group.Guid))
            {
                MessageBox.Show("Choose another group to move the recipients to.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The recipients are read while the group still exists. For an action other than
            // DELETE or MOVE, the loop leaves each recipient unchanged.
            foreach (Recipient recipient in Recipients.Load(group.Guid))
            {
                if (action == GroupAction.DELETE)
                {
                    recipient.Delete();
                }
                else if (action == GroupAction.MOVE)
                {
                    recipient.Groups.Remove(group);
                    // The IsMember check keeps a recipient that is already in the target from
                    // getting that group twice.
                    if (!recipient.Groups.IsMember(target))
                    {
                        recipient.Groups.Add(target);
                    }
                    recipient.Save();
                }
            }
            // The group is deleted only after its recipients have been handled.
            group.Delete();
            LoadGroups();
        }

        #endregion

        #region Recipients

        private void cboRecipientGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadRecipients();
        }

        /// <summary>
        /// Saves every row that the grid shows, so that an edit already committed by moving to
        /// another row is kept too.
        /// </summary>
        private void btnSaveRecipient_Click(object sender, EventArgs e)
        {
            // EndEdit commits the cell being edited; without it, that value would still be pending
            // and would not reach the bound Recipient.
            dgvRecipients.EndEdit();
            // Each row's DataBoundItem is cast to Recipient, which relies on the grid being bound
            // by LoadRecipients.
            foreach (DataGridViewRow row in dgvRecipients.Rows)
            {
                ((Recipient)row.DataBoundItem).Save();
            }
            LoadRecipients();
        }

        private void btnDeleteRecipient_Click(object sender, EventArgs e)
        {
            if (dgvRecipients.CurrentRow != null)
            {
                ((Recipient)dgvRecipients.CurrentRow.DataBoundItem).Delete();
                // The grid is reloaded because it would otherwise still show the deleted object.
                LoadRecipients();
            }
        }

        #endregion

        #region Subscribe

        private RecipientParser ParseLines(Groups groups)
        {
            // The checked groups are added to the caller's Groups object, which goes to the parser
            // and stays filled for the caller; btnSubscribe_Click then passes it on to Save.
            foreach (Group group in clbGroups.CheckedItems)
            {
                groups.Add(group);
            }
            RecipientParser parser = new RecipientParser();
            parser.SendEmail = chkSendEmail.Checked;
            parser.Parse(txtLines.Text, groups);
            return parser;
        }

        private void btnSubscribe_Click(object sender, EventArgs e)
        {
            Groups groups = new Groups();
            Recipients recipients = ParseLines(groups).Recipients;
            // The duplicate check box is passed on to Save, and the counts shown below are read
            // from this same Recipients object after Save returns.
            recipients.Save(chkCheckDuplicates.Checked, groups);
            LoadRecipients();
            MessageBox.Show(recipients.ValidRecipients + " valid recipient(s).\n" + recipients.InvalidRecipients + " invalid recipient(s):\n"
                + recipients.GetInvalidRecipients() + recipients.Duplicates + " duplicate(s).", "Subscribe", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnUnsubscribe_Click(object sender, EventArgs e)
        {
            // The Groups filled by ParseLines is not kept; only the parsed Recipients are used.
            Recipients recipients = ParseLines(new Groups()).Recipients;
            // The deleted and not-found counts shown below come from this call.
            recipients.Delete();
            LoadRecipients();
            MessageBox.Show(recipients.DeletedRecipients + " recipient(s) unsubscribed.\n" + recipients.RecipientNotFound + " recipient(s) not found.",
                "Unsubscribe", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion

        #region Templates

        /// <summary>
        /// The template on screen; Save and Delete act on this object, not on the list's current
        /// selection.
        /// </summary>
        private EmailTemplate _template;

        private void ShowTemplate(EmailTemplate template)
        {
            _template = template;
            cboTemplateType.SelectedItem = template.Type;
            txtTemplateSubject.Text = template.Subject;
            txtTemplateBody.Text = template.Body;
        }

        private void lstTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The check skips the event that fires when the list is cleared and nothing is
            // selected.
            if (lstTemplates.SelectedItem != null)
            {
                ShowTemplate((EmailTemplate)lstTemplates.SelectedItem);
            }
        }

        private void btnNewTemplate_Click(object sender, EventArgs e)
        {
            ShowTemplate(new EmailTemplate());
        }

        /// <summary>
        /// Saves the shown template; the database keeps one template of each type.
        /// </summary>
        private void btnSaveTemplate_Click(object sender, EventArgs e)
        {
            // The edited fields are copied onto the object being shown, so a template picked from
            // the list is changed in place and then saved.
            _template.Type = (EmailTemplateType)cboTemplateType.SelectedItem;
            _template.Subject = txtTemplateSubject.Text;
            _template.Body = txtTemplateBody.Text;
            _template.Save();
            // After a template is saved over another of the same type, the reload lists only one
            // of them, because the database removes the other.
            LoadTemplates();
        }

        private void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            // When nothing was picked from the list, _template is the blank one set by
            // ShowTemplate.
            _template.Delete();
            LoadTemplates();
        }

        #endregion

        #region Servers

        /// <summary>
        /// The server being edited, like _template; only ShowServer sets it.
        /// </summary>
        private Server _server;

        private void ShowServer(Server server)
        {
            _server = server;
            txtHost.Text = server.Host;
            // Assigning a port outside numPort's Minimum..Maximum range throws.
            numPort.Value = server.Port;
            chkAuthentication.Checked = server.Authentication;
            txtUsername.Text = server.Username;
            txtPassword.Text = server.Password;
            txtFrom.Text = server.From;
        }

        private void lstServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstServers.SelectedItem != null)
            {
                ShowServer((Server)lstServers.SelectedItem);
            }
        }

        private void btnNewServer_Click(object sender, EventArgs e)
        {
            ShowServer(new Server());
        }

        private void btnSaveServer_Click(object sender, EventArgs e)
        {
            _server.Host = txtHost.Text;
            // NumericUpDown.Value is a decimal, so it is cast back to the int Port.
            _server.Port = (int)numPort.Value;
            _server.Authentication = chkAuthentication.Checked;
            _server.Username = txtUsername.Text;
            _server.Password = txtPassword.Text;
            _server.From = txtFrom.Text;
            _server.Save();
            // LoadServers ends by showing a blank Server, so after a save the editor no longer
            // holds the saved object.
            LoadServers();
        }

        private void btnDeleteServer_Click(object sender, EventArgs e)
        {
            _server.Delete();
            // As after a save, the reload puts a blank Server into _server, so a second click does
            // not act on the deleted one.
            LoadServers();
        }

        #endregion
    }
}
