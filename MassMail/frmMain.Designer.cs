namespace MassMail
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabSend = new System.Windows.Forms.TabPage();
            this.lblServer = new System.Windows.Forms.Label();
            this.cboServer = new System.Windows.Forms.ComboBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cboGroup = new System.Windows.Forms.ComboBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblEmailType = new System.Windows.Forms.Label();
            this.cboEmailType = new System.Windows.Forms.ComboBox();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.lblEmbedded = new System.Windows.Forms.Label();
            this.lstEmbedded = new System.Windows.Forms.ListBox();
            this.btnAddEmbedded = new System.Windows.Forms.Button();
            this.btnRemoveEmbedded = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.tabGroups = new System.Windows.Forms.TabPage();
            this.lstGroups = new System.Windows.Forms.ListBox();
            this.lblGroupName = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.lblGroupAction = new System.Windows.Forms.Label();
            this.cboGroupAction = new System.Windows.Forms.ComboBox();
            this.lblMoveTo = new System.Windows.Forms.Label();
            this.cboMoveTo = new System.Windows.Forms.ComboBox();
            this.btnRemoveGroup = new System.Windows.Forms.Button();
            this.tabRecipients = new System.Windows.Forms.TabPage();
            this.lblRecipientGroup = new System.Windows.Forms.Label();
            this.cboRecipientGroup = new System.Windows.Forms.ComboBox();
            this.dgvRecipients = new System.Windows.Forms.DataGridView();
            this.btnSaveRecipient = new System.Windows.Forms.Button();
            this.btnDeleteRecipient = new System.Windows.Forms.Button();
            this.tabSubscribe = new System.Windows.Forms.TabPage();
            this.lblLines = new System.Windows.Forms.Label();
            this.txtLines = new System.Windows.Forms.TextBox();
            this.lblSubscribeGroups = new System.Windows.Forms.Label();
            this.clbGroups = new System.Windows.Forms.CheckedListBox();
            this.chkCheckDuplicates = new System.Windows.Forms.CheckBox();
            this.chkSendEmail = new System.Windows.Forms.CheckBox();
            this.btnSubscribe = new System.Windows.Forms.Button();
            this.btnUnsubscribe = new System.Windows.Forms.Button();
            this.tabTemplates = new System.Windows.Forms.TabPage();
            this.lstTemplates = new System.Windows.Forms.ListBox();
            this.lblTemplateType = new System.Windows.Forms.Label();
            this.cboTemplateType = new System.Windows.Forms.ComboBox();
            this.lblTemplateSubject = new System.Windows.Forms.Label();
            this.txtTemplateSubject = new System.Windows.Forms.TextBox();
            this.txtTemplateBody = new System.Windows.Forms.TextBox();
            this.btnNewTemplate = new System.Windows.Forms.Button();
            this.btnSaveTemplate = new System.Windows.Forms.Button();
            this.btnDeleteTemplate = new System.Windows.Forms.Button();
            this.tabServers = new System.Windows.Forms.TabPage();
            this.lstServers = new System.Windows.Forms.ListBox();
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.chkAuthentication = new System.Windows.Forms.CheckBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.btnNewServer = new System.Windows.Forms.Button();
            this.btnSaveServer = new System.Windows.Forms.Button();
            this.btnDeleteServer = new System.Windows.Forms.Button();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabMain.SuspendLayout();
            this.tabSend.SuspendLayout();
            this.tabGroups.SuspendLayout();
            this.tabRecipients.SuspendLayout();
            this.tabSubscribe.SuspendLayout();
            this.tabTemplates.SuspendLayout();
            this.tabServers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecipients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabSend);
            this.tabMain.Controls.Add(this.tabGroups);
            this.tabMain.Controls.Add(this.tabRecipients);
            this.tabMain.Controls.Add(this.tabSubscribe);
            this.tabMain.Controls.Add(this.tabTemplates);
            this.tabMain.Controls.Add(this.tabServers);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(704, 561);
            this.tabMain.TabIndex = 0;
            // 
            // tabSend
            // 
            this.tabSend.Controls.Add(this.lblServer);
            this.tabSend.Controls.Add(this.cboServer);
            this.tabSend.Controls.Add(this.lblGroup);
            this.tabSend.Controls.Add(this.cboGroup);
            this.tabSend.Controls.Add(this.lblSubject);
            this.tabSend.Controls.Add(this.txtSubject);
            this.tabSend.Controls.Add(this.lblEmailType);
            this.tabSend.Controls.Add(this.cboEmailType);
            this.tabSend.Controls.Add(this.txtBody);
            this.tabSend.Controls.Add(this.lblEmbedded);
            this.tabSend.Controls.Add(this.lstEmbedded);
            this.tabSend.Controls.Add(this.btnAddEmbedded);
            this.tabSend.Controls.Add(this.btnRemoveEmbedded);
            this.tabSend.Controls.Add(this.btnSend);
            this.tabSend.Controls.Add(this.btnCancel);
            this.tabSend.Controls.Add(this.progressBar);
            this.tabSend.Controls.Add(this.txtLog);
            this.tabSend.Location = new System.Drawing.Point(4, 22);
            this.tabSend.Name = "tabSend";
            this.tabSend.Padding = new System.Windows.Forms.Padding(3);
            this.tabSend.Size = new System.Drawing.Size(696, 535);
            this.tabSend.TabIndex = 0;
            this.tabSend.Text = "Send";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(12, 15);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(72, 20);
            this.lblServer.Text = "Server:";
            // 
            // cboServer
            // 
            this.cboServer.DisplayMember = "Host";
            this.cboServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboServer.Location = new System.Drawing.Point(90, 12);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new System.Drawing.Size(250, 21);
            this.cboServer.TabIndex = 1;
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new System.Drawing.Point(360, 15);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(60, 20);
            this.lblGroup.Text = "Group:";
            // 
            // cboGroup
            // 
            this.cboGroup.DisplayMember = "Name";
            this.cboGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup.Location = new System.Drawing.Point(420, 12);
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new System.Drawing.Size(260, 21);
            this.cboGroup.TabIndex = 2;
            // 
            // lblSubject
            // 
            this.lblSubject.Location = new System.Drawing.Point(12, 45);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(72, 20);
            this.lblSubject.Text = "Subject:";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(90, 42);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(590, 20);
            this.txtSubject.TabIndex = 3;
            // 
            // lblEmailType
            // 
            this.lblEmailType.Location = new System.Drawing.Point(12, 75);
            this.lblEmailType.Name = "lblEmailType";
            this.lblEmailType.Size = new System.Drawing.Size(72, 20);
            this.lblEmailType.Text = "Format:";
            // 
            // cboEmailType
            // 
            this.cboEmailType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEmailType.Location = new System.Drawing.Point(90, 72);
            this.cboEmailType.Name = "cboEmailType";
            this.cboEmailType.Size = new System.Drawing.Size(120, 21);
            this.cboEmailType.TabIndex = 4;
            // 
            // txtBody
            // 
            this.txtBody.Location = new System.Drawing.Point(12, 102);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBody.Size = new System.Drawing.Size(668, 200);
            this.txtBody.TabIndex = 5;
            // 
            // lblEmbedded
            // 
            this.lblEmbedded.Location = new System.Drawing.Point(12, 310);
            this.lblEmbedded.Name = "lblEmbedded";
            this.lblEmbedded.Size = new System.Drawing.Size(500, 18);
            this.lblEmbedded.Text = "Embedded files (an HTML body shows one as <img src=\"cid:name\">):";
            // 
            // lstEmbedded
            // 
            this.lstEmbedded.DisplayMember = "CID";
            this.lstEmbedded.Location = new System.Drawing.Point(12, 330);
            this.lstEmbedded.Name = "lstEmbedded";
            this.lstEmbedded.Size = new System.Drawing.Size(540, 56);
            this.lstEmbedded.TabIndex = 6;
            // 
            // btnAddEmbedded
            // 
            this.btnAddEmbedded.Location = new System.Drawing.Point(560, 330);
            this.btnAddEmbedded.Name = "btnAddEmbedded";
            this.btnAddEmbedded.Size = new System.Drawing.Size(120, 23);
            this.btnAddEmbedded.TabIndex = 7;
            this.btnAddEmbedded.Text = "Add file...";
            this.btnAddEmbedded.Click += new System.EventHandler(this.btnAddEmbedded_Click);
            // 
            // btnRemoveEmbedded
            // 
            this.btnRemoveEmbedded.Location = new System.Drawing.Point(560, 360);
            this.btnRemoveEmbedded.Name = "btnRemoveEmbedded";
            this.btnRemoveEmbedded.Size = new System.Drawing.Size(120, 23);
            this.btnRemoveEmbedded.TabIndex = 8;
            this.btnRemoveEmbedded.Text = "Remove file";
            this.btnRemoveEmbedded.Click += new System.EventHandler(this.btnRemoveEmbedded_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(12, 396);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(80, 23);
            this.btnSend.TabIndex = 9;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(100, 396);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(190, 396);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(490, 23);
            this.progressBar.Step = 1;
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 427);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(668, 100);
            this.txtLog.TabIndex = 11;
            // 
            // tabGroups
            // 
            this.tabGroups.Controls.Add(this.lstGroups);
            this.tabGroups.Controls.Add(this.lblGroupName);
            this.tabGroups.Controls.Add(this.txtGroupName);
            this.tabGroups.Controls.Add(this.btnAddGroup);
            this.tabGroups.Controls.Add(this.lblGroupAction);
            this.tabGroups.Controls.Add(this.cboGroupAction);
            this.tabGroups.Controls.Add(this.lblMoveTo);
            this.tabGroups.Controls.Add(this.cboMoveTo);
            this.tabGroups.Controls.Add(this.btnRemoveGroup);
            this.tabGroups.Location = new System.Drawing.Point(4, 22);
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.Padding = new System.Windows.Forms.Padding(3);
            this.tabGroups.Size = new System.Drawing.Size(696, 535);
            this.tabGroups.TabIndex = 1;
            this.tabGroups.Text = "Groups";
            // 
            // lstGroups
            // 
            this.lstGroups.DisplayMember = "Name";
            this.lstGroups.Location = new System.Drawing.Point(12, 12);
            this.lstGroups.Name = "lstGroups";
            this.lstGroups.Size = new System.Drawing.Size(300, 485);
            this.lstGroups.TabIndex = 0;
            // 
            // lblGroupName
            // 
            this.lblGroupName.Location = new System.Drawing.Point(330, 15);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(60, 20);
            this.lblGroupName.Text = "Name:";
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(400, 12);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(280, 20);
            this.txtGroupName.TabIndex = 2;
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(400, 40);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(120, 23);
            this.btnAddGroup.TabIndex = 3;
            this.btnAddGroup.Text = "Add group";
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // lblGroupAction
            // 
            this.lblGroupAction.Location = new System.Drawing.Point(330, 95);
            this.lblGroupAction.Name = "lblGroupAction";
            this.lblGroupAction.Size = new System.Drawing.Size(350, 20);
            this.lblGroupAction.Text = "Recipients of the removed group:";
            // 
            // cboGroupAction
            // 
            this.cboGroupAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroupAction.Location = new System.Drawing.Point(330, 115);
            this.cboGroupAction.Name = "cboGroupAction";
            this.cboGroupAction.Size = new System.Drawing.Size(160, 21);
            this.cboGroupAction.TabIndex = 5;
            // 
            // lblMoveTo
            // 
            this.lblMoveTo.Location = new System.Drawing.Point(330, 145);
            this.lblMoveTo.Name = "lblMoveTo";
            this.lblMoveTo.Size = new System.Drawing.Size(350, 20);
            this.lblMoveTo.Text = "Group to move them to:";
            // 
            // cboMoveTo
            // 
            this.cboMoveTo.DisplayMember = "Name";
            this.cboMoveTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMoveTo.Location = new System.Drawing.Point(330, 165);
            this.cboMoveTo.Name = "cboMoveTo";
            this.cboMoveTo.Size = new System.Drawing.Size(350, 21);
            this.cboMoveTo.TabIndex = 7;
            // 
            // btnRemoveGroup
            // 
            this.btnRemoveGroup.Location = new System.Drawing.Point(330, 195);
            this.btnRemoveGroup.Name = "btnRemoveGroup";
            this.btnRemoveGroup.Size = new System.Drawing.Size(120, 23);
            this.btnRemoveGroup.TabIndex = 8;
            this.btnRemoveGroup.Text = "Remove group";
            this.btnRemoveGroup.Click += new System.EventHandler(this.btnRemoveGroup_Click);
            // 
            // tabRecipients
            // 
            this.tabRecipients.Controls.Add(this.lblRecipientGroup);
            this.tabRecipients.Controls.Add(this.cboRecipientGroup);
            this.tabRecipients.Controls.Add(this.dgvRecipients);
            this.tabRecipients.Controls.Add(this.btnSaveRecipient);
            this.tabRecipients.Controls.Add(this.btnDeleteRecipient);
            this.tabRecipients.Location = new System.Drawing.Point(4, 22);
            this.tabRecipients.Name = "tabRecipients";
            this.tabRecipients.Padding = new System.Windows.Forms.Padding(3);
            this.tabRecipients.Size = new System.Drawing.Size(696, 535);
            this.tabRecipients.TabIndex = 2;
            this.tabRecipients.Text = "Recipients";
            // 
            // lblRecipientGroup
            // 
            this.lblRecipientGroup.Location = new System.Drawing.Point(12, 15);
            this.lblRecipientGroup.Name = "lblRecipientGroup";
            this.lblRecipientGroup.Size = new System.Drawing.Size(72, 20);
            this.lblRecipientGroup.Text = "Group:";
            // 
            // cboRecipientGroup
            // 
            this.cboRecipientGroup.DisplayMember = "Name";
            this.cboRecipientGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecipientGroup.Location = new System.Drawing.Point(90, 12);
            this.cboRecipientGroup.Name = "cboRecipientGroup";
            this.cboRecipientGroup.Size = new System.Drawing.Size(250, 21);
            this.cboRecipientGroup.TabIndex = 1;
            this.cboRecipientGroup.SelectedIndexChanged += new System.EventHandler(this.cboRecipientGroup_SelectedIndexChanged);
            // 
            // dgvRecipients
            // 
            this.dgvRecipients.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colEmail, this.colGroupName });
            this.dgvRecipients.AllowUserToAddRows = false;
            this.dgvRecipients.AllowUserToDeleteRows = false;
            this.dgvRecipients.AutoGenerateColumns = false;
            this.dgvRecipients.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecipients.Location = new System.Drawing.Point(12, 42);
            this.dgvRecipients.Name = "dgvRecipients";
            this.dgvRecipients.Size = new System.Drawing.Size(668, 450);
            this.dgvRecipients.TabIndex = 2;
            // 
            // btnSaveRecipient
            // 
            this.btnSaveRecipient.Location = new System.Drawing.Point(12, 500);
            this.btnSaveRecipient.Name = "btnSaveRecipient";
            this.btnSaveRecipient.Size = new System.Drawing.Size(120, 23);
            this.btnSaveRecipient.TabIndex = 3;
            this.btnSaveRecipient.Text = "Save recipient";
            this.btnSaveRecipient.Click += new System.EventHandler(this.btnSaveRecipient_Click);
            // 
            // btnDeleteRecipient
            // 
            this.btnDeleteRecipient.Location = new System.Drawing.Point(140, 500);
            this.btnDeleteRecipient.Name = "btnDeleteRecipient";
            this.btnDeleteRecipient.Size = new System.Drawing.Size(120, 23);
            this.btnDeleteRecipient.TabIndex = 4;
            this.btnDeleteRecipient.Text = "Delete recipient";
            this.btnDeleteRecipient.Click += new System.EventHandler(this.btnDeleteRecipient_Click);
            // 
            // tabSubscribe
            // 
            this.tabSubscribe.Controls.Add(this.lblLines);
            this.tabSubscribe.Controls.Add(this.txtLines);
            this.tabSubscribe.Controls.Add(this.lblSubscribeGroups);
            this.tabSubscribe.Controls.Add(this.clbGroups);
            this.tabSubscribe.Controls.Add(this.chkCheckDuplicates);
            this.tabSubscribe.Controls.Add(this.chkSendEmail);
            this.tabSubscribe.Controls.Add(this.btnSubscribe);
            this.tabSubscribe.Controls.Add(this.btnUnsubscribe);
            this.tabSubscribe.Location = new System.Drawing.Point(4, 22);
            this.tabSubscribe.Name = "tabSubscribe";
            this.tabSubscribe.Padding = new System.Windows.Forms.Padding(3);
            this.tabSubscribe.Size = new System.Drawing.Size(696, 535);
            this.tabSubscribe.TabIndex = 3;
            this.tabSubscribe.Text = "Subscribe";
            // 
            // lblLines
            // 
            this.lblLines.Location = new System.Drawing.Point(12, 12);
            this.lblLines.Name = "lblLines";
            this.lblLines.Size = new System.Drawing.Size(440, 20);
            this.lblLines.Text = "One a line: e-mail, name and e-mail, or two names and e-mail.";
            // 
            // txtLines
            // 
            this.txtLines.Multiline = true;
            this.txtLines.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLines.Location = new System.Drawing.Point(12, 35);
            this.txtLines.Name = "txtLines";
            this.txtLines.Size = new System.Drawing.Size(440, 488);
            this.txtLines.TabIndex = 1;
            // 
            // lblSubscribeGroups
            // 
            this.lblSubscribeGroups.Location = new System.Drawing.Point(470, 12);
            this.lblSubscribeGroups.Name = "lblSubscribeGroups";
            this.lblSubscribeGroups.Size = new System.Drawing.Size(210, 20);
            this.lblSubscribeGroups.Text = "Groups:";
            // 
            // clbGroups
            // 
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.DisplayMember = "Name";
            this.clbGroups.Location = new System.Drawing.Point(470, 35);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.Size = new System.Drawing.Size(210, 364);
            this.clbGroups.TabIndex = 3;
            // 
            // chkCheckDuplicates
            // 
            this.chkCheckDuplicates.Checked = true;
            this.chkCheckDuplicates.Location = new System.Drawing.Point(470, 410);
            this.chkCheckDuplicates.Name = "chkCheckDuplicates";
            this.chkCheckDuplicates.Size = new System.Drawing.Size(210, 24);
            this.chkCheckDuplicates.TabIndex = 4;
            this.chkCheckDuplicates.Text = "Check for duplicates";
            // 
            // chkSendEmail
            // 
            this.chkSendEmail.Checked = true;
            this.chkSendEmail.Location = new System.Drawing.Point(470, 435);
            this.chkSendEmail.Name = "chkSendEmail";
            this.chkSendEmail.Size = new System.Drawing.Size(210, 24);
            this.chkSendEmail.TabIndex = 5;
            this.chkSendEmail.Text = "Send e-mail";
            // 
            // btnSubscribe
            // 
            this.btnSubscribe.Location = new System.Drawing.Point(470, 470);
            this.btnSubscribe.Name = "btnSubscribe";
            this.btnSubscribe.Size = new System.Drawing.Size(100, 23);
            this.btnSubscribe.TabIndex = 6;
            this.btnSubscribe.Text = "Subscribe";
            this.btnSubscribe.Click += new System.EventHandler(this.btnSubscribe_Click);
            // 
            // btnUnsubscribe
            // 
            this.btnUnsubscribe.Location = new System.Drawing.Point(580, 470);
            this.btnUnsubscribe.Name = "btnUnsubscribe";
            this.btnUnsubscribe.Size = new System.Drawing.Size(100, 23);
            this.btnUnsubscribe.TabIndex = 7;
            this.btnUnsubscribe.Text = "Unsubscribe";
            this.btnUnsubscribe.Click += new System.EventHandler(this.btnUnsubscribe_Click);
            // 
            // tabTemplates
            // 
            this.tabTemplates.Controls.Add(this.lstTemplates);
            this.tabTemplates.Controls.Add(this.lblTemplateType);
            this.tabTemplates.Controls.Add(this.cboTemplateType);
            this.tabTemplates.Controls.Add(this.lblTemplateSubject);
            this.tabTemplates.Controls.Add(this.txtTemplateSubject);
            this.tabTemplates.Controls.Add(this.txtTemplateBody);
            this.tabTemplates.Controls.Add(this.btnNewTemplate);
            this.tabTemplates.Controls.Add(this.btnSaveTemplate);
            this.tabTemplates.Controls.Add(this.btnDeleteTemplate);
            this.tabTemplates.Location = new System.Drawing.Point(4, 22);
            this.tabTemplates.Name = "tabTemplates";
            this.tabTemplates.Padding = new System.Windows.Forms.Padding(3);
            this.tabTemplates.Size = new System.Drawing.Size(696, 535);
            this.tabTemplates.TabIndex = 4;
            this.tabTemplates.Text = "Templates";
            // 
            // lstTemplates
            // 
            this.lstTemplates.DisplayMember = "Subject";
            this.lstTemplates.Location = new System.Drawing.Point(12, 12);
            this.lstTemplates.Name = "lstTemplates";
            this.lstTemplates.Size = new System.Drawing.Size(250, 485);
            this.lstTemplates.TabIndex = 0;
            this.lstTemplates.SelectedIndexChanged += new System.EventHandler(this.lstTemplates_SelectedIndexChanged);
            // 
            // lblTemplateType
            // 
            this.lblTemplateType.Location = new System.Drawing.Point(280, 15);
            this.lblTemplateType.Name = "lblTemplateType";
            this.lblTemplateType.Size = new System.Drawing.Size(70, 20);
            this.lblTemplateType.Text = "Type:";
            // 
            // cboTemplateType
            // 
            this.cboTemplateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTemplateType.Location = new System.Drawing.Point(350, 12);
            this.cboTemplateType.Name = "cboTemplateType";
            this.cboTemplateType.Size = new System.Drawing.Size(150, 21);
            this.cboTemplateType.TabIndex = 2;
            // 
            // lblTemplateSubject
            // 
            this.lblTemplateSubject.Location = new System.Drawing.Point(280, 45);
            this.lblTemplateSubject.Name = "lblTemplateSubject";
            this.lblTemplateSubject.Size = new System.Drawing.Size(70, 20);
            this.lblTemplateSubject.Text = "Subject:";
            // 
            // txtTemplateSubject
            // 
            this.txtTemplateSubject.Location = new System.Drawing.Point(350, 42);
            this.txtTemplateSubject.Name = "txtTemplateSubject";
            this.txtTemplateSubject.Size = new System.Drawing.Size(330, 20);
            this.txtTemplateSubject.TabIndex = 4;
            // 
            // txtTemplateBody
            // 
            this.txtTemplateBody.Multiline = true;
            this.txtTemplateBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTemplateBody.Location = new System.Drawing.Point(280, 72);
            this.txtTemplateBody.Name = "txtTemplateBody";
            this.txtTemplateBody.Size = new System.Drawing.Size(400, 420);
            this.txtTemplateBody.TabIndex = 5;
            // 
            // btnNewTemplate
            // 
            this.btnNewTemplate.Location = new System.Drawing.Point(280, 500);
            this.btnNewTemplate.Name = "btnNewTemplate";
            this.btnNewTemplate.Size = new System.Drawing.Size(80, 23);
            this.btnNewTemplate.TabIndex = 6;
            this.btnNewTemplate.Text = "New";
            this.btnNewTemplate.Click += new System.EventHandler(this.btnNewTemplate_Click);
            // 
            // btnSaveTemplate
            // 
            this.btnSaveTemplate.Location = new System.Drawing.Point(370, 500);
            this.btnSaveTemplate.Name = "btnSaveTemplate";
            this.btnSaveTemplate.Size = new System.Drawing.Size(80, 23);
            this.btnSaveTemplate.TabIndex = 7;
            this.btnSaveTemplate.Text = "Save";
            this.btnSaveTemplate.Click += new System.EventHandler(this.btnSaveTemplate_Click);
            // 
            // btnDeleteTemplate
            // 
            this.btnDeleteTemplate.Location = new System.Drawing.Point(460, 500);
            this.btnDeleteTemplate.Name = "btnDeleteTemplate";
            this.btnDeleteTemplate.Size = new System.Drawing.Size(80, 23);
            this.btnDeleteTemplate.TabIndex = 8;
            this.btnDeleteTemplate.Text = "Delete";
            this.btnDeleteTemplate.Click += new System.EventHandler(this.btnDeleteTemplate_Click);
            // 
            // tabServers
            // 
            this.tabServers.Controls.Add(this.lstServers);
            this.tabServers.Controls.Add(this.lblHost);
            this.tabServers.Controls.Add(this.txtHost);
            this.tabServers.Controls.Add(this.lblPort);
            this.tabServers.Controls.Add(this.numPort);
            this.tabServers.Controls.Add(this.chkAuthentication);
            this.tabServers.Controls.Add(this.lblUsername);
            this.tabServers.Controls.Add(this.txtUsername);
            this.tabServers.Controls.Add(this.lblPassword);
            this.tabServers.Controls.Add(this.txtPassword);
            this.tabServers.Controls.Add(this.lblFrom);
            this.tabServers.Controls.Add(this.txtFrom);
            this.tabServers.Controls.Add(this.btnNewServer);
            this.tabServers.Controls.Add(this.btnSaveServer);
            this.tabServers.Controls.Add(this.btnDeleteServer);
            this.tabServers.Location = new System.Drawing.Point(4, 22);
            this.tabServers.Name = "tabServers";
            this.tabServers.Padding = new System.Windows.Forms.Padding(3);
            this.tabServers.Size = new System.Drawing.Size(696, 535);
            this.tabServers.TabIndex = 5;
            this.tabServers.Text = "Servers";
            // 
            // lstServers
            // 
            this.lstServers.DisplayMember = "Host";
            this.lstServers.Location = new System.Drawing.Point(12, 12);
            this.lstServers.Name = "lstServers";
            this.lstServers.Size = new System.Drawing.Size(250, 485);
            this.lstServers.TabIndex = 0;
            this.lstServers.SelectedIndexChanged += new System.EventHandler(this.lstServers_SelectedIndexChanged);
            // 
            // lblHost
            // 
            this.lblHost.Location = new System.Drawing.Point(280, 15);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(110, 20);
            this.lblHost.Text = "Host:";
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(400, 12);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(280, 20);
            this.txtHost.TabIndex = 2;
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(280, 45);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(110, 20);
            this.lblPort.Text = "Port:";
            // 
            // numPort
            // 
            this.numPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPort.Value = new decimal(new int[] { 25, 0, 0, 0 });
            this.numPort.Location = new System.Drawing.Point(400, 42);
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(80, 20);
            this.numPort.TabIndex = 4;
            // 
            // chkAuthentication
            // 
            this.chkAuthentication.Location = new System.Drawing.Point(400, 70);
            this.chkAuthentication.Name = "chkAuthentication";
            this.chkAuthentication.Size = new System.Drawing.Size(280, 24);
            this.chkAuthentication.TabIndex = 5;
            this.chkAuthentication.Text = "Authentication";
            // 
            // lblUsername
            // 
            this.lblUsername.Location = new System.Drawing.Point(280, 105);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(110, 20);
            this.lblUsername.Text = "User name:";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(400, 102);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(280, 20);
            this.txtUsername.TabIndex = 7;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(280, 135);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(110, 20);
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Location = new System.Drawing.Point(400, 132);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(280, 20);
            this.txtPassword.TabIndex = 9;
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(280, 165);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(110, 20);
            this.lblFrom.Text = "From address:";
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(400, 162);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(280, 20);
            this.txtFrom.TabIndex = 11;
            // 
            // btnNewServer
            // 
            this.btnNewServer.Location = new System.Drawing.Point(400, 195);
            this.btnNewServer.Name = "btnNewServer";
            this.btnNewServer.Size = new System.Drawing.Size(80, 23);
            this.btnNewServer.TabIndex = 12;
            this.btnNewServer.Text = "New";
            this.btnNewServer.Click += new System.EventHandler(this.btnNewServer_Click);
            // 
            // btnSaveServer
            // 
            this.btnSaveServer.Location = new System.Drawing.Point(490, 195);
            this.btnSaveServer.Name = "btnSaveServer";
            this.btnSaveServer.Size = new System.Drawing.Size(80, 23);
            this.btnSaveServer.TabIndex = 13;
            this.btnSaveServer.Text = "Save";
            this.btnSaveServer.Click += new System.EventHandler(this.btnSaveServer_Click);
            // 
            // btnDeleteServer
            // 
            this.btnDeleteServer.Location = new System.Drawing.Point(580, 195);
            this.btnDeleteServer.Name = "btnDeleteServer";
            this.btnDeleteServer.Size = new System.Drawing.Size(80, 23);
            this.btnDeleteServer.TabIndex = 14;
            this.btnDeleteServer.Text = "Delete";
            this.btnDeleteServer.Click += new System.EventHandler(this.btnDeleteServer_Click);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 200;
            // 
            // colEmail
            // 
            this.colEmail.DataPropertyName = "Email";
            this.colEmail.HeaderText = "E-mail";
            this.colEmail.Name = "colEmail";
            this.colEmail.Width = 250;
            // 
            // colGroupName
            // 
            this.colGroupName.DataPropertyName = "GroupName";
            this.colGroupName.HeaderText = "Groups";
            this.colGroupName.Name = "colGroupName";
            this.colGroupName.ReadOnly = true;
            this.colGroupName.Width = 150;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 561);
            this.Controls.Add(this.tabMain);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MassMail";
            this.tabMain.ResumeLayout(false);
            this.tabSend.ResumeLayout(false);
            this.tabSend.PerformLayout();
            this.tabGroups.ResumeLayout(false);
            this.tabGroups.PerformLayout();
            this.tabRecipients.ResumeLayout(false);
            this.tabRecipients.PerformLayout();
            this.tabSubscribe.ResumeLayout(false);
            this.tabSubscribe.PerformLayout();
            this.tabTemplates.ResumeLayout(false);
            this.tabTemplates.PerformLayout();
            this.tabServers.ResumeLayout(false);
            this.tabServers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecipients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabSend;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.ComboBox cboServer;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.ComboBox cboGroup;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblEmailType;
        private System.Windows.Forms.ComboBox cboEmailType;
        private System.Windows.Forms.TextBox txtBody;
        private System.Windows.Forms.Label lblEmbedded;
        private System.Windows.Forms.ListBox lstEmbedded;
        private System.Windows.Forms.Button btnAddEmbedded;
        private System.Windows.Forms.Button btnRemoveEmbedded;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.TabPage tabGroups;
        private System.Windows.Forms.ListBox lstGroups;
        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Button btnAddGroup;
        private System.Windows.Forms.Label lblGroupAction;
        private System.Windows.Forms.ComboBox cboGroupAction;
        private System.Windows.Forms.Label lblMoveTo;
        private System.Windows.Forms.ComboBox cboMoveTo;
        private System.Windows.Forms.Button btnRemoveGroup;
        private System.Windows.Forms.TabPage tabRecipients;
        private System.Windows.Forms.Label lblRecipientGroup;
        private System.Windows.Forms.ComboBox cboRecipientGroup;
        private System.Windows.Forms.DataGridView dgvRecipients;
        private System.Windows.Forms.Button btnSaveRecipient;
        private System.Windows.Forms.Button btnDeleteRecipient;
        private System.Windows.Forms.TabPage tabSubscribe;
        private System.Windows.Forms.Label lblLines;
        private System.Windows.Forms.TextBox txtLines;
        private System.Windows.Forms.Label lblSubscribeGroups;
        private System.Windows.Forms.CheckedListBox clbGroups;
        private System.Windows.Forms.CheckBox chkCheckDuplicates;
        private System.Windows.Forms.CheckBox chkSendEmail;
        private System.Windows.Forms.Button btnSubscribe;
        private System.Windows.Forms.Button btnUnsubscribe;
        private System.Windows.Forms.TabPage tabTemplates;
        private System.Windows.Forms.ListBox lstTemplates;
        private System.Windows.Forms.Label lblTemplateType;
        private System.Windows.Forms.ComboBox cboTemplateType;
        private System.Windows.Forms.Label lblTemplateSubject;
        private System.Windows.Forms.TextBox txtTemplateSubject;
        private System.Windows.Forms.TextBox txtTemplateBody;
        private System.Windows.Forms.Button btnNewTemplate;
        private System.Windows.Forms.Button btnSaveTemplate;
        private System.Windows.Forms.Button btnDeleteTemplate;
        private System.Windows.Forms.TabPage tabServers;
        private System.Windows.Forms.ListBox lstServers;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.CheckBox chkAuthentication;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.TextBox txtFrom;
        private System.Windows.Forms.Button btnNewServer;
        private System.Windows.Forms.Button btnSaveServer;
        private System.Windows.Forms.Button btnDeleteServer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroupName;
    }
}
