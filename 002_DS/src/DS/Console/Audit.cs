using System;
using System.Windows.Forms;
using DS.Contracts.DataContracts.Audit;

namespace DS.Console
{
    /// <summary>
    /// Builds, saves and runs an audit profile.
    /// </summary>
    public class Audit : ProfileWindow
    {
        private AuditProfile _profile;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblReportPath;
        private System.Windows.Forms.TextBox txtReportPath;
        private System.Windows.Forms.ListView lvRequests;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.ListView lvResults;

        public Audit(Controller controller)
        {
            _controller = controller;
            InitializeComponent();
            newProfile();
        }

        #region Profile

        protected override bool IsDirty
        {
            get { return _profile.IsDirty; }
            set { _profile.IsDirty = value; }
        }

        protected override string ProfilePath
        {
            get { return _profile.Path; }
            set { _profile.Path = value; }
        }

        protected override void newProfile()
        {
            showProfile(new AuditProfile());
        }

        protected override void openProfile(string path)
        {
            showProfile(AuditProfile.Load(path));
        }

        protected override void saveProfile()
        {
            _profile.Save();
        }

        private void showProfile(AuditProfile profile)
        {
            _profile = profile;
            txtName.Text = profile.Name;
            txtReportPath.Text = profile.ReportPath;
            showRequests();
            _profile.IsDirty = false;
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            _profile.Name = txtName.Text;
            _profile.IsDirty = true;
        }

        private void txtReportPath_TextChanged(object sender, EventArgs e)
        {
            _profile.ReportPath = txtReportPath.Text;
            _profile.IsDirty = true;
        }

        #endregion

        #region Requests

        private void showRequests()
        {
            lvRequests.Items.Clear();
            foreach (AuditRequest request in _profile.AuditRequests)
            {
                lvRequests.Items.Add(new ListViewItem(new string[] { request.DestinationServer, request.Path, request.Status.ToString(), request.Message }));
            }
            lvResults.Items.Clear();
            foreach (AssetDTO asset in _profile.AuditResults)
            {
                lvResults.Items.Add(new ListViewItem(new string[] { asset.Server, asset.Path, asset.Size, asset.Modified.ToString(), asset.Version }));
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            txtPath.Text = browse(txtServer.Text, false, false, txtPath.Text);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            _profile.AddEntity(txtServer.Text, txtPath.Text);
            _profile.IsDirty = true;
            showRequests();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            string message;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                message = _profile.RunAudit() ? "The audit is complete." : "The audit failed: see the status of each request.";
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            this.Cursor = Cursors.Default;
            showRequests();
            MessageBox.Show(message, "Audit");
        }

        private void mnuDeployment_Click(object sender, EventArgs e)
        {
            _controller.ShowDeploymentForm();
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblReportPath = new System.Windows.Forms.Label();
            this.txtReportPath = new System.Windows.Forms.TextBox();
            this.lvRequests = new System.Windows.Forms.ListView();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.lvResults = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            //
            // menuStrip
            //
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                createFileMenu(),
                new System.Windows.Forms.ToolStripMenuItem("&View", null,
                    new System.Windows.Forms.ToolStripMenuItem("&Deployment", null, this.mnuDeployment_Click))});
            this.menuStrip.Name = "menuStrip";
            //
            // lblName
            //
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 35);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name:";
            //
            // txtName
            //
            this.txtName.Location = new System.Drawing.Point(90, 32);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            //
            // lblReportPath
            //
            this.lblReportPath.AutoSize = true;
            this.lblReportPath.Location = new System.Drawing.Point(12, 61);
            this.lblReportPath.Name = "lblReportPath";
            this.lblReportPath.Text = "Report Path:";
            //
            // txtReportPath
            //
            this.txtReportPath.Location = new System.Drawing.Point(90, 58);
            this.txtReportPath.Name = "txtReportPath";
            this.txtReportPath.Size = new System.Drawing.Size(560, 20);
            this.txtReportPath.TextChanged += new System.EventHandler(this.txtReportPath_TextChanged);
            //
            // lvRequests
            //
            this.lvRequests.Columns.Add("Server", 120);
            this.lvRequests.Columns.Add("Path", 250);
            this.lvRequests.Columns.Add("Status", 70);
            this.lvRequests.Columns.Add("Message", 290);
            this.lvRequests.FullRowSelect = true;
            this.lvRequests.Location = new System.Drawing.Point(12, 88);
            this.lvRequests.Name = "lvRequests";
            this.lvRequests.Size = new System.Drawing.Size(736, 150);
            this.lvRequests.View = System.Windows.Forms.View.Details;
            //
            // lblServer
            //
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 249);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server:";
            //
            // txtServer
            //
            this.txtServer.Location = new System.Drawing.Point(90, 246);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(200, 20);
            //
            // lblPath
            //
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(12, 275);
            this.lblPath.Name = "lblPath";
            this.lblPath.Text = "Path:";
            //
            // txtPath
            //
            this.txtPath.Location = new System.Drawing.Point(90, 272);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(400, 20);
            //
            // btnBrowse
            //
            this.btnBrowse.Location = new System.Drawing.Point(496, 270);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // btnAdd
            //
            this.btnAdd.Location = new System.Drawing.Point(577, 270);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnRun
            //
            this.btnRun.Location = new System.Drawing.Point(673, 270);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.Text = "Run";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            //
            // lvResults
            //
            this.lvResults.Columns.Add("Server", 100);
            this.lvResults.Columns.Add("Path", 300);
            this.lvResults.Columns.Add("Size", 70);
            this.lvResults.Columns.Add("Modified", 130);
            this.lvResults.Columns.Add("Version", 130);
            this.lvResults.FullRowSelect = true;
            this.lvResults.Location = new System.Drawing.Point(12, 302);
            this.lvResults.Name = "lvResults";
            this.lvResults.Size = new System.Drawing.Size(736, 188);
            this.lvResults.View = System.Windows.Forms.View.Details;
            //
            // Audit
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 502);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lvResults, this.btnRun, this.btnAdd, this.btnBrowse, this.txtPath, this.lblPath,
                this.txtServer, this.lblServer, this.lvRequests, this.txtReportPath, this.lblReportPath,
                this.txtName, this.lblName, this.menuStrip});
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Audit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Audit";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
