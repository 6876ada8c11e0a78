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
            this.tabMain.SuspendLayout();
            this.tabSend.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabSend);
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
    }
}
