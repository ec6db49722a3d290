/*
 * Acts as a hidden host window that owns one Audit form and one Deployment form and switches
 * between them. On load it reads the activation code: if it is missing, it opens a help page and a
 * modal registration dialog; otherwise it validates the license and reports any error. Afterwards
 * the Deployment form is shown. Each swap copies location and size from the outgoing form, so the
 * visible window appears to stay in place.
 */
using System;
using System.Windows.Forms;

namespace DS.Console
{
    public class Controller : Form
    {
        private Audit _auditForm;
        private Deployment _deploymentForm;
        private System.ComponentModel.IContainer components;

        public Controller()
        {
            InitializeComponent();
            _auditForm = new Audit(this);
            _deploymentForm = new Deployment(this);
            // Opacity 0 keeps this owner form invisible while it stays alive for both child forms.
            Opacity=0.0;
        }

        private void Controller_Load(object sender, EventArgs e)
        {
            ConsoleManager cm= new ConsoleManager();
            string strActivationCode = cm.GetActivationCode();
            if (string.IsNullOrEmpty(strActivationCode))
            {
                Help.ShowHelp(this, "http://www.vendor.example/dse/RegReminder.aspx");
                Register r = new Register();
                r.ShowDialog();
                r.Focus();
                Focus();
            }
            else
            {
                string strErrorMessage = cm.ValidateLicense();
                // An empty string means validation passed; any other text is shown as an error,
                // and startup continues either way.
                if (strErrorMessage != "")
                {
                    MessageBox.Show(strErrorMessage, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Each child form is shown and hidden once before the first swap, so both windows have
            // been created before ShowDeploymentForm copies the audit form's Location and Size.
            _deploymentForm.Show();
            _deploymentForm.Hide();
            _auditForm.Show();
            _auditForm.Hide();
            ShowDeploymentForm();
        }

        public void ShowAuditForm()
        {
            // show audit form on same location and with same size as current form
            _auditForm.Location = _deploymentForm.Location;
            _auditForm.Size = _deploymentForm.Size;
            _auditForm.Show();
            _auditForm.Focus();
            _deploymentForm.Hide();
        }

        public void ShowDeploymentForm()
        {
            // show deployment form on same location and with same size as current form
            _deploymentForm.Location = _auditForm.Location;
            _deploymentForm.Size = _auditForm.Size;
            _deploymentForm.Show();
            _deploymentForm.Activate();
            _auditForm.Hide();
        }

        public void Exit()
        {
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(292, 266);
            Name = "Controller";
            ShowInTaskbar = false;
            Text = "Controller";
            Load += new EventHandler(Controller_Load);
            ResumeLayout(false);
        }
    }
}
