using System;
using System.Linq;
using System.Windows.Forms;

namespace DS.Console
{
    /// <summary>
    /// What the Audit and Deployment windows share: the Controller that swaps and closes them, the
    /// question before unsaved changes are dropped, the profile file dialogs and the Explorer.
    /// </summary>
    public class ProfileWindow : System.Windows.Forms.Form
    {
        protected Controller _controller;

        protected virtual bool IsDirty { get; set; }

        protected virtual string ProfilePath { get; set; }

        protected virtual void newProfile()
        {
        }

        protected virtual void openProfile(string path)
        {
        }

        protected virtual void saveProfile()
        {
        }

        /// <summary>
        /// The File menu: New, Open, Save, Save As and Exit.
        /// </summary>
        protected ToolStripMenuItem createFileMenu()
        {
            return new ToolStripMenuItem("&File", null,
                new ToolStripMenuItem("&New", null, mnuNew_Click),
                new ToolStripMenuItem("&Open...", null, mnuOpen_Click),
                new ToolStripMenuItem("&Save", null, mnuSave_Click),
                new ToolStripMenuItem("Save &As...", null, mnuSaveAs_Click),
                new ToolStripMenuItem("E&xit", null, mnuExit_Click));
        }

        /// <summary>
        /// True when there are no unsaved changes or the user agrees to drop them.
        /// </summary>
        protected bool confirmDiscard()
        {
            if (IsDirty && MessageBox.Show("The profile has unsaved changes. Discard them?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            IsDirty = false;
            return true;
        }

        /// <summary>
        /// Asks for a profile file to open or to save to; null when the user cancels.
        /// </summary>
        protected string askPath(bool save)
        {
            using (FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = "Profiles (*.xml)|*.xml|All files (*.*)|*.*";
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Opens the Explorer on a server and gives back the path picked there, or current when
        /// nothing was picked.
        /// </summary>
        protected string browse(string server, bool directoryOnly, bool canBrowseNetwork, string current)
        {
            BrowserPath.Path = null;
            using (Explorer explorer = new Explorer(server, directoryOnly, canBrowseNetwork))
            {
                explorer.ShowDialog(this);
            }
            return BrowserPath.Path ?? current;
        }

        protected void showError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The Controller stays hidden, so closing this window ends the program.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                exit();
            }
        }

        /// <summary>
        /// Ends the program once every window's unsaved changes may be dropped. The question comes
        /// before Controller.Exit, because Mono closes the windows one by one as it exits.
        /// </summary>
        private void exit()
        {
            foreach (ProfileWindow window in Application.OpenForms.OfType<ProfileWindow>().ToList())
            {
                if (!window.confirmDiscard())
                {
                    return;
                }
            }
            _controller.Exit();
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            if (confirmDiscard())
            {
                newProfile();
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            string path = confirmDiscard() ? askPath(false) : null;
            if (path == null)
            {
                return;
            }
            try
            {
                openProfile(path);
            }
            catch (Exception ex)
            {
                showError(ex.Message);
            }
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            save(string.IsNullOrEmpty(ProfilePath));
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            save(true);
        }

        private void save(bool askForPath)
        {
            string path = askForPath ? askPath(true) : ProfilePath;
            if (path == null)
            {
                return;
            }
            try
            {
                ProfilePath = path;
                saveProfile();
                IsDirty = false;
            }
            catch (Exception ex)
            {
                showError(ex.Message);
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            exit();
        }
    }
}
