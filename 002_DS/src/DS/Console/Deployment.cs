using System;
using System.Windows.Forms;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Deployment;

namespace DS.Console
{
    /// <summary>
    /// The main window: builds, saves and runs a deployment profile.
    /// </summary>
    public class Deployment : ProfileWindow
    {
        private DeploymentProfile _profile;
        private string _selectedID;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblReportPath;
        private System.Windows.Forms.TextBox txtReportPath;
        private System.Windows.Forms.ListView lvSteps;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblStepName;
        private System.Windows.Forms.TextBox txtStepName;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.Label lblScript;
        private System.Windows.Forms.TextBox txtScript;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.Button btnBrowseSource;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.TextBox txtDestination;
        private System.Windows.Forms.Button btnBrowseDestination;
        private System.Windows.Forms.Button btnAddCommand;
        private System.Windows.Forms.Button btnAddFileTransfer;
        private System.Windows.Forms.Button btnSaveStep;

        public Deployment(Controller controller)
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
            showProfile(new DeploymentProfile());
        }

        protected override void openProfile(string path)
        {
            showProfile(DeploymentProfile.Load(path));
        }

        protected override void saveProfile()
        {
            _profile.Save();
        }

        private void showProfile(DeploymentProfile profile)
        {
            _profile = profile;
            _profile.InitStatus(_profile.Processes);
            _selectedID = null;
            txtName.Text = profile.Name;
            txtReportPath.Text = profile.ReportPath;
            showSteps();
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

        #region Steps

        private void showSteps()
        {
            lvSteps.BeginUpdate();
            lvSteps.Items.Clear();
            foreach (BaseDeploymentRequest step in _profile.Processes)
            {
                ListViewItem item = new ListViewItem(new string[] { step.Step.ToString(), step.Name, step.Type.ToString(), step.DestinationServer, step.Enabled.ToString(), step.Status.ToString(), step.Message });
                item.Tag = step.ID;
                lvSteps.Items.Add(item);
                item.Selected = step.ID == _selectedID;
            }
            lvSteps.EndUpdate();
        }

        private void lvSteps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvSteps.SelectedItems.Count != 1)
            {
                return;
            }
            _selectedID = (string)lvSteps.SelectedItems[0].Tag;
            BaseDeploymentRequest step;
            if (_profile.GetProcessType(_selectedID) == ProcessType.Command)
            {
                CommandRequest command = _profile.GetCommandProcess(_selectedID);
                txtScript.Text = command.Script;
                txtSource.Text = "";
                txtDestination.Text = "";
                step = command;
            }
            else
            {
                FileTransferRequest transfer = _profile.GetFileTransferProcess(_selectedID);
                txtScript.Text = "";
                txtSource.Text = transfer.SourcePath;
                txtDestination.Text = transfer.DestinationDirectory;
                step = transfer;
            }
            txtServer.Text = step.DestinationServer;
            txtStepName.Text = step.Name;
            chkEnabled.Checked = step.Enabled;
        }

        /// <summary>
        /// Adds the step with this ID from the step's fields, or saves them into it when it is
        /// already in the profile.
        /// </summary>
        private void saveStep(string id, ProcessType type)
        {
            if (type == ProcessType.Command)
            {
                CommandRequest command = _profile.GetCommandProcess(id);
                readStep(command, id);
                command.Script = txtScript.Text;
                _profile.UpdateCommandProcess(command);
            }
            else
            {
                FileTransferRequest transfer = _profile.GetFileTransferProcess(id);
                readStep(transfer, id);
                transfer.SourcePath = txtSource.Text;
                transfer.DestinationDirectory = txtDestination.Text;
                _profile.UpdateFileTransferProcess(transfer);
            }
            _selectedID = id;
            stepsChanged();
        }

        private void readStep(BaseDeploymentRequest step, string id)
        {
            step.ID = id;
            step.DestinationServer = txtServer.Text;
            step.Name = txtStepName.Text;
            step.Enabled = chkEnabled.Checked;
        }

        private void stepsChanged()
        {
            _profile.IsDirty = true;
            showSteps();
        }

        private bool stepSelected()
        {
            if (_selectedID == null)
            {
                showError("Select a step first.");
            }
            return _selectedID != null;
        }

        private void btnAddCommand_Click(object sender, EventArgs e)
        {
            saveStep(Guid.NewGuid().ToString(), ProcessType.Command);
        }

        private void btnAddFileTransfer_Click(object sender, EventArgs e)
        {
            saveStep(Guid.NewGuid().ToString(), ProcessType.FileTransfer);
        }

        private void btnSaveStep_Click(object sender, EventArgs e)
        {
            if (stepSelected())
            {
                saveStep(_selectedID, _profile.GetProcessType(_selectedID));
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (stepSelected())
            {
                _profile.CopyProcess(_selectedID);
                stepsChanged();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (stepSelected())
            {
                _profile.DeleteProcess(_selectedID);
                _selectedID = null;
                stepsChanged();
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (stepSelected())
            {
                _profile.MoveProcess(_selectedID, Direction.Up);
                stepsChanged();
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (stepSelected())
            {
                _profile.MoveProcess(_selectedID, Direction.Down);
                stepsChanged();
            }
        }

        private void btnBrowseSource_Click(object sender, EventArgs e)
        {
            txtSource.Text = browse("localhost", false, true, txtSource.Text);
        }

        private void btnBrowseDestination_Click(object sender, EventArgs e)
        {
            txtDestination.Text = browse(txtServer.Text, true, false, txtDestination.Text);
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            string message;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                message = _profile.RunDeployment() ? "The deployment is complete." : "The deployment failed: see the status of each step.";
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            this.Cursor = Cursors.Default;
            showSteps();
            MessageBox.Show(message, "Deployment");
        }

        #endregion

        #region Menus

        private void mnuAudit_Click(object sender, EventArgs e)
        {
            _controller.ShowAuditForm();
        }

        private void mnuAgentStatus_Click(object sender, EventArgs e)
        {
            try
            {
                AgentStatusDTO status = AgentManager.GetAgentStatus(txtServer.Text);
                MessageBox.Show("Running: " + status.IsRunning + "\nVersion: " + status.Version + "\nActivated: " + status.IsActivated + "\nMessage: " + status.Message, "Agent Status");
            }
            catch (Exception ex)
            {
                showError(ex.Message);
            }
        }

        private void mnuAgentActivate_Click(object sender, EventArgs e)
        {
            try
            {
                // An unregistered console has no code; it is sent empty and the service refuses it.
                string code = new ConsoleManager().GetActivationCode() ?? "";
                AgentStatusDTO status = AgentManager.ActivateAgent(txtServer.Text, code);
                MessageBox.Show(status.IsActivated ? "The agent is activated." : status.Message, "Activate Agent");
            }
            catch (Exception ex)
            {
                showError(ex.Message);
            }
        }

        private void mnuRegister_Click(object sender, EventArgs e)
        {
            using (Register register = new Register())
            {
                register.ShowDialog(this);
            }
        }

        private void mnuCheckForUpdates_Click(object sender, EventArgs e)
        {
            if (new ConsoleManager().UpdatesAvailable())
            {
                openLink(Links.Update);
            }
            else
            {
                MessageBox.Show("This is the latest version.", "Check for Updates");
            }
        }

        private void mnuPurchase_Click(object sender, EventArgs e)
        {
            openLink(Links.Purchase);
        }

        private void mnuHome_Click(object sender, EventArgs e)
        {
            openLink(Links.Home);
        }

        private void openLink(Links link)
        {
            string url = new ConsoleManager().GetLink(link);
            if (url.StartsWith("Error:"))
            {
                showError(url);
                return;
            }
            Help.ShowHelp(this, url);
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
            this.lvSteps = new System.Windows.Forms.ListView();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblStepName = new System.Windows.Forms.Label();
            this.txtStepName = new System.Windows.Forms.TextBox();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.lblScript = new System.Windows.Forms.Label();
            this.txtScript = new System.Windows.Forms.TextBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.btnBrowseSource = new System.Windows.Forms.Button();
            this.lblDestination = new System.Windows.Forms.Label();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.btnBrowseDestination = new System.Windows.Forms.Button();
            this.btnAddCommand = new System.Windows.Forms.Button();
            this.btnAddFileTransfer = new System.Windows.Forms.Button();
            this.btnSaveStep = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // menuStrip
            //
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                createFileMenu(),
                new System.Windows.Forms.ToolStripMenuItem("&View", null,
                    new System.Windows.Forms.ToolStripMenuItem("&Audit", null, this.mnuAudit_Click)),
                new System.Windows.Forms.ToolStripMenuItem("A&gent", null,
                    new System.Windows.Forms.ToolStripMenuItem("&Status", null, this.mnuAgentStatus_Click),
                    new System.Windows.Forms.ToolStripMenuItem("&Activate", null, this.mnuAgentActivate_Click)),
                new System.Windows.Forms.ToolStripMenuItem("&Help", null,
                    new System.Windows.Forms.ToolStripMenuItem("&Register...", null, this.mnuRegister_Click),
                    new System.Windows.Forms.ToolStripMenuItem("&Check for Updates", null, this.mnuCheckForUpdates_Click),
                    new System.Windows.Forms.ToolStripMenuItem("&Purchase", null, this.mnuPurchase_Click),
                    new System.Windows.Forms.ToolStripMenuItem("&Home", null, this.mnuHome_Click))});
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
            // lvSteps
            //
            this.lvSteps.Columns.Add("Step", 40);
            this.lvSteps.Columns.Add("Name", 120);
            this.lvSteps.Columns.Add("Type", 80);
            this.lvSteps.Columns.Add("Target", 100);
            this.lvSteps.Columns.Add("Enabled", 60);
            this.lvSteps.Columns.Add("Status", 70);
            this.lvSteps.Columns.Add("Message", 260);
            this.lvSteps.FullRowSelect = true;
            this.lvSteps.HideSelection = false;
            this.lvSteps.Location = new System.Drawing.Point(12, 88);
            this.lvSteps.MultiSelect = false;
            this.lvSteps.Name = "lvSteps";
            this.lvSteps.Size = new System.Drawing.Size(736, 200);
            this.lvSteps.View = System.Windows.Forms.View.Details;
            this.lvSteps.SelectedIndexChanged += new System.EventHandler(this.lvSteps_SelectedIndexChanged);
            //
            // btnUp
            //
            this.btnUp.Location = new System.Drawing.Point(12, 294);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.Text = "Up";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            //
            // btnDown
            //
            this.btnDown.Location = new System.Drawing.Point(93, 294);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.Text = "Down";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            //
            // btnCopy
            //
            this.btnCopy.Location = new System.Drawing.Point(174, 294);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            //
            // btnDelete
            //
            this.btnDelete.Location = new System.Drawing.Point(255, 294);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            //
            // btnRun
            //
            this.btnRun.Location = new System.Drawing.Point(673, 294);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.Text = "Run";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            //
            // lblServer
            //
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 334);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server:";
            //
            // txtServer
            //
            this.txtServer.Location = new System.Drawing.Point(90, 331);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(200, 20);
            //
            // lblStepName
            //
            this.lblStepName.AutoSize = true;
            this.lblStepName.Location = new System.Drawing.Point(12, 360);
            this.lblStepName.Name = "lblStepName";
            this.lblStepName.Text = "Step Name:";
            //
            // txtStepName
            //
            this.txtStepName.Location = new System.Drawing.Point(90, 357);
            this.txtStepName.Name = "txtStepName";
            this.txtStepName.Size = new System.Drawing.Size(200, 20);
            //
            // chkEnabled
            //
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Checked = true;
            this.chkEnabled.Location = new System.Drawing.Point(310, 333);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Text = "Enabled";
            //
            // lblScript
            //
            this.lblScript.AutoSize = true;
            this.lblScript.Location = new System.Drawing.Point(12, 386);
            this.lblScript.Name = "lblScript";
            this.lblScript.Text = "Script:";
            //
            // txtScript
            //
            this.txtScript.Location = new System.Drawing.Point(90, 383);
            this.txtScript.Name = "txtScript";
            this.txtScript.Size = new System.Drawing.Size(560, 20);
            //
            // lblSource
            //
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(12, 412);
            this.lblSource.Name = "lblSource";
            this.lblSource.Text = "Source:";
            //
            // txtSource
            //
            this.txtSource.Location = new System.Drawing.Point(90, 409);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(560, 20);
            //
            // btnBrowseSource
            //
            this.btnBrowseSource.Location = new System.Drawing.Point(673, 407);
            this.btnBrowseSource.Name = "btnBrowseSource";
            this.btnBrowseSource.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseSource.Text = "Browse...";
            this.btnBrowseSource.Click += new System.EventHandler(this.btnBrowseSource_Click);
            //
            // lblDestination
            //
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(12, 438);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Text = "Destination:";
            //
            // txtDestination
            //
            this.txtDestination.Location = new System.Drawing.Point(90, 435);
            this.txtDestination.Name = "txtDestination";
            this.txtDestination.Size = new System.Drawing.Size(560, 20);
            //
            // btnBrowseDestination
            //
            this.btnBrowseDestination.Location = new System.Drawing.Point(673, 433);
            this.btnBrowseDestination.Name = "btnBrowseDestination";
            this.btnBrowseDestination.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseDestination.Text = "Browse...";
            this.btnBrowseDestination.Click += new System.EventHandler(this.btnBrowseDestination_Click);
            //
            // btnAddCommand
            //
            this.btnAddCommand.Location = new System.Drawing.Point(90, 467);
            this.btnAddCommand.Name = "btnAddCommand";
            this.btnAddCommand.Size = new System.Drawing.Size(110, 23);
            this.btnAddCommand.Text = "Add Command";
            this.btnAddCommand.Click += new System.EventHandler(this.btnAddCommand_Click);
            //
            // btnAddFileTransfer
            //
            this.btnAddFileTransfer.Location = new System.Drawing.Point(206, 467);
            this.btnAddFileTransfer.Name = "btnAddFileTransfer";
            this.btnAddFileTransfer.Size = new System.Drawing.Size(110, 23);
            this.btnAddFileTransfer.Text = "Add File Transfer";
            this.btnAddFileTransfer.Click += new System.EventHandler(this.btnAddFileTransfer_Click);
            //
            // btnSaveStep
            //
            this.btnSaveStep.Location = new System.Drawing.Point(322, 467);
            this.btnSaveStep.Name = "btnSaveStep";
            this.btnSaveStep.Size = new System.Drawing.Size(110, 23);
            this.btnSaveStep.Text = "Save Step";
            this.btnSaveStep.Click += new System.EventHandler(this.btnSaveStep_Click);
            //
            // Deployment
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 502);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnSaveStep, this.btnAddFileTransfer, this.btnAddCommand, this.btnBrowseDestination,
                this.txtDestination, this.lblDestination, this.btnBrowseSource, this.txtSource, this.lblSource,
                this.txtScript, this.lblScript, this.chkEnabled, this.txtStepName, this.lblStepName,
                this.txtServer, this.lblServer, this.btnRun, this.btnDelete, this.btnCopy, this.btnDown,
                this.btnUp, this.lvSteps, this.txtReportPath, this.lblReportPath, this.txtName, this.lblName,
                this.menuStrip});
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Deployment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Deployment";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
