/*
 * Collects an e-mail address in a small fixed dialog, passes it to ConsoleManager.RegisterUser on
 * the UI thread under a wait cursor, and shows the returned text, keeping the dialog open when
 * that text reports a failure.
 */
using System;
using System.Windows.Forms;

namespace DS.Console
{
    /// <summary>
    /// Registers the user's e-mail address with the licence web service.
    /// </summary>
    public class Register : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Button btnRegister;

        public Register()
        {
            InitializeComponent();
        }

        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // RegisterUser saves the activation code itself when the service sends one back.
            string result = new ConsoleManager().RegisterUser(txtEmail.Text);
            this.Cursor = Cursors.Default;
            // Only an "Error:" prefix marks failure, so any other reply, even an empty one, shows
            // an information box and closes the dialog.
            bool failed = result.StartsWith("Error:");
            MessageBox.Show(result, "Register", MessageBoxButtons.OK, failed ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            if (!failed)
            {
                Close();
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblEmail
            //
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(12, 15);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Text = "E-mail:";
            //
            // txtEmail
            //
            this.txtEmail.Location = new System.Drawing.Point(60, 12);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(220, 20);
            //
            // btnRegister
            //
            this.btnRegister.Location = new System.Drawing.Point(205, 42);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.Text = "Register";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            //
            // Register
            //
            this.AcceptButton = this.btnRegister;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 77);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblEmail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Register";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
