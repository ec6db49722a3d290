/*
 * Shows a dialog for picking a file or directory, either among a server's drives through
 * AgentManager or on a UNC share read directly with System.IO, with optional domain, computer and
 * share browsing through NetworkBrowser. The tree fills lazily: each selection clears the selected
 * node's children and refills them according to its text or Tag, and shows that node's files in
 * the list view. The constructor picks share mode when the server argument starts with two
 * backslashes; the load handler then builds the roots and, in share mode, walks down to the given
 * path. On Select, the tree path (plus the file name unless directories only) goes through
 * formatPath and is stored in BrowserPath.Path before the form closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using DS.Contracts.DataContracts.Browse;

namespace DS.Console
{
    public class Explorer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only in the load handler and cleared when the drive list comes back with an error;
        /// while false, tree selections are ignored, including any raised before the form has
        /// loaded.
        /// </summary>
        private bool _agentRunning = false;
        private string _server;
        private bool _canBrowseNetwork = false;
        private bool _browseSpecificShare = false;
        private string _specificSharePath;
        private bool _directoryOnly;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList m_imageListTreeView;
        private System.Windows.Forms.TreeView tvFolders;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnExit;

        public Explorer(string server, bool directoryOnly, bool canBrowseNetwork)
        {
            _server = server;
            _directoryOnly = directoryOnly;
            _canBrowseNetwork = canBrowseNetwork;

            if (_server.StartsWith(@"\\"))
            {
                // For "\\host\share\dir" the non-empty parts are "host", "share", "dir", so
                // _server becomes "host" and the full string is kept for selectSpecificSharePath.
                _server = server.Split(@"\".ToCharArray(),StringSplitOptions.RemoveEmptyEntries)[0];
                _browseSpecificShare = true;
                _specificSharePath = server;
            }
            InitializeComponent();
        }

        private void Explorer_Load(object sender, System.EventArgs e)
        {
            _agentRunning = true;
            PopulateDriveList();
            // Must come after PopulateDriveList, because the walk starts from the root node that
            // call creates.
            selectSpecificSharePath();
        }

        #region Populate Folders    
        private void PopulateDriveList()
        {
            this.Cursor = Cursors.WaitCursor;
            // Cleared with no node selected: Mono would otherwise select the next root as the old
            // ones go, running its AfterSelect.
            tvFolders.SelectedNode = null;
            tvFolders.Nodes.Clear();

            try
            {
                // In share mode the only root is the host node; its "COMPUTER" tag sends its
                // selection to browseShares.
                if (_browseSpecificShare)
                {
                    TreeNode newNode = new TreeNode(_server, (int)Explorer.ImageIndex.Computer, (int)Explorer.ImageIndex.Computer);
                    newNode.Tag = "COMPUTER";
                    tvFolders.Nodes.Add(newNode);
                }
                else
                {
                    TreeNode newNode = new TreeNode("My Computer", (int)Explorer.ImageIndex.Computer, (int)Explorer.ImageIndex.Computer);
                    tvFolders.Nodes.Add(newNode);

                    //Get the drive list from the agent
                    BrowseResponse response = AgentManager.GetDrives(_server);

                    // Failures are reported as text in Message, not as exceptions; a failed drive
                    // list also sets _agentRunning to false, so later selections do nothing.
                    if (response.Message.Contains("Error:"))
                    {
                        _agentRunning = false;
                        throw new Exception(response.Message);
                    }

                    TreeNodeCollection driveNodeCollection = newNode.Nodes;
                    foreach (Folder folder in response.Folders)
                    {
                        // Drive nodes get no Tag, so selecting one is handled by PopulateDirectory
                        // with a full path that starts with "My Computer\".
                        newNode = new TreeNode(folder.Path, folder.ImageIndex, folder.SelectIndex);
                        driveNodeCollection.Add(newNode);
                    }
                    // Selecting this root lists the network's domains through tvFolders_AfterSelect.
                    if (_canBrowseNetwork)
                    {
                        tvFolders.Nodes.Add(new TreeNode("Browse Network", (int)Explorer.ImageIndex.Computer, (int)Explorer.ImageIndex.Computer));
                    }
                }

                tvFolders.ExpandAll();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs even after an error, so the list view always ends up empty with its column
                // header.
                InitListView();
                this.Cursor = Cursors.Default;
            }
        }

        protected void InitListView()
        {
            // Clear also removes the columns, so the single column is added again each time.
            lvFiles.Clear();
            lvFiles.Columns.Add("File Name", 260, HorizontalAlignment.Left);
        }

        #endregion

        #region Populate Directories and Files

        /// <summary>
        /// Routes a selection by the node's text first and then by its Tag: network root to
        /// domains, "My Computer" to a full rebuild, COMPUTER to shares, DOMAIN to computers, a UNC
        /// tag to a direct share read, and untagged nodes to the agent.
        /// </summary>
        private void tvFolders_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                if (!_agentRunning)
                    return;

                this.Cursor = Cursors.WaitCursor;

                TreeNode nodeCurrent = e.Node;
                // Children are dropped before refilling, so selecting the same node again
                // refreshes it instead of adding duplicates.
                nodeCurrent.Nodes.Clear();

                if (nodeCurrent.Text == "Browse Network")
                {
                    browseDomains(nodeCurrent);
                }
                else if (nodeCurrent.Text == "My Computer")
                {
                    PopulateDriveList();
                }
                else if (nodeCurrent.Tag != null)
                {
                    if (nodeCurrent.Tag.ToString().Equals("COMPUTER"))
                    {
                        browseShares(nodeCurrent);
                    }
                    else if (nodeCurrent.Tag.ToString().Equals("DOMAIN"))
                    {
                        browseComputers(nodeCurrent);
                    }
                    else if (nodeCurrent.Tag.ToString().Contains(@"\\"))
                    {
                        populateShare(nodeCurrent);
                    }
                }
                else
                {
                    PopulateDirectory(nodeCurrent, nodeCurrent.Nodes);                   
                }
            }
            catch (Exception exc)
            {
                InitListView();
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        protected void PopulateDirectory(System.Windows.Forms.TreeNode nodeCurrent, System.Windows.Forms.TreeNodeCollection nodeCurrentCollection)
        {
            // Nodes whose selected image is the computer icon are left without contents and are
            // never sent to the agent.
            if (nodeCurrent.SelectedImageIndex != (int)Explorer.ImageIndex.Computer)
            {
                //Get the subdirectories from the agent
                BrowseResponse response = AgentManager.GetSubdirectories(_server, formatPath(nodeCurrent.FullPath));

                if (response.Message.Contains("Error:"))
                {
                    throw new Exception(response.Message);
                }
                PopulateFiles(nodeCurrent, response.Files);

                foreach (Folder folder in response.Folders)
                {
                    TreeNode newNode = new TreeNode(folder.Name, folder.ImageIndex, folder.SelectIndex);   
                    nodeCurrentCollection.Add(newNode);
                }
            }
        }

        private void populateShare(TreeNode nodeCurrent)
        {
            if (nodeCurrent.SelectedImageIndex != (int)Explorer.ImageIndex.Computer)
            {
                // Reads the share from this process with DirectoryInfo instead of the agent, so it
                // depends on this machine's access to the UNC path.
                string uncPath = nodeCurrent.Tag.ToString();               
                DirectoryInfo directoryInfo = new DirectoryInfo(uncPath);
                
                List<string> files = new List<string>();
                foreach (FileInfo file in directoryInfo.GetFiles())
                  files.Add(file.Name);               
                PopulateFiles(nodeCurrent, files);
                               
                foreach (DirectoryInfo subDirectory in directoryInfo.GetDirectories())
                {
                    TreeNode newNode = new TreeNode(subDirectory.Name, (int)Explorer.ImageIndex.ClosedFolder, (int)Explorer.ImageIndex.OpenFolder);
                    // The child's Tag extends the parent's UNC path, so selecting it comes back
                    // here; Name is set so selectSpecificSharePath can find it by key.
                    newNode.Tag = uncPath + "\\" + subDirectory.Name;                    
                    newNode.Name = subDirectory.Name;
                    nodeCurrent.Nodes.Add(newNode);
                }              
            }
        }



        #endregion

        #region Browse Network
        private void browseShares(TreeNode nodeCurrent)
        {
            InitListView();
            string[] pathParts = _specificSharePath.Split(@"\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // When the given path names more than the host, only one node is added, for its share,
            // and the other shares are not enumerated. selectSpecificSharePath walks on from there.
            if (pathParts.Length > 1)
            {
                TreeNode newNode = new TreeNode(pathParts[1], (int)Explorer.ImageIndex.ClosedFolder, (int)Explorer.ImageIndex.OpenFolder);
                newNode.Tag = @"\\" + nodeCurrent.Text + "\\" + pathParts[1];
                newNode.Name = pathParts[1];
                nodeCurrent.Nodes.Add(newNode);
                // Reassigned so that the new share node, not the host, is expanded.
                nodeCurrent = newNode;
                nodeCurrent.ExpandAll();
                return;
            }

            List<string> shares = NetworkBrowser.GetShares(nodeCurrent.Text);
            foreach (string share in shares)
            {
                TreeNode newNode = new TreeNode(share, (int)Explorer.ImageIndex.ClosedFolder, (int)Explorer.ImageIndex.OpenFolder);
                newNode.Tag = @"\\" + nodeCurrent.Text + "\\" + share;
                newNode.Name = share;
                nodeCurrent.Nodes.Add(newNode);
            }
            nodeCurrent.ExpandAll();
        }

        private void browseComputers(TreeNode nodeCurrent)
        {
            List<string> computers = NetworkBrowser.GetComputers(nodeCurrent.Text);
            foreach (string computer in computers)
            {
                TreeNode newNode = new TreeNode(computer, (int)Explorer.ImageIndex.Computer, (int)Explorer.ImageIndex.Computer);
                // Tagged so that selecting the computer lists its shares through browseShares.
                newNode.Tag = "COMPUTER";
                newNode.Name = computer;
                nodeCurrent.Nodes.Add(newNode);
            }
            nodeCurrent.ExpandAll();
        }

        private void browseDomains(TreeNode nodeCurrent)
        {
            try
            {
                List<string> domains = NetworkBrowser.GetDomains();
                foreach (string domain in domains)
                {
                    TreeNode newNode = new TreeNode(domain, (int)Explorer.ImageIndex.Computer, (int)Explorer.ImageIndex.Computer);
                    // Tagged so that selecting the domain lists its computers through
                    // browseComputers.
                    newNode.Tag = "DOMAIN";
                    newNode.Name = domain;
                    nodeCurrent.Nodes.Add(newNode);
                }
                nodeCurrent.ExpandAll();
            }
            catch (Exception exc)
            {
                // Errors are shown here, so the list view is not reset as it would be by the
                // handler in tvFolders_AfterSelect.
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }  
        #endregion 
          

        protected void PopulateFiles(System.Windows.Forms.TreeNode nodeCurrent, List<string> files)
        {
            InitListView();
            string[] data = new string[1];
            // Nodes showing the computer icon get an empty list.
            if (nodeCurrent.SelectedImageIndex != (int)Explorer.ImageIndex.Computer)
            {
                foreach (string file in files)
                {
                    data[0] = file;
                    // Every file row uses image 0 of the list view.
                    ListViewItem item = new ListViewItem(data, 0);
                    lvFiles.Items.Add(item);
                }    
            }
        }       

        #region Button event handlers
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            string path = null;
            // The list view allows one selection only, so a count of 1 means a file is picked; in
            // directory-only mode its name is dropped and the folder path keeps a trailing
            // backslash.
            if (lvFiles.SelectedItems.Count == 1)
            {
                path = tvFolders.SelectedNode.FullPath;
                if (!path.EndsWith(@"\"))
                    path += @"\";
                if (!_directoryOnly)
                    path += lvFiles.SelectedItems[0].Text;
            }
            else if (tvFolders.SelectedNode != null)
            {
                // No file picked: the selected folder, drive, share or computer node itself is
                // used.
                path = tvFolders.SelectedNode.FullPath;
            }
            else
            {
                MessageBox.Show("You need to select a file or directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            path = formatPath(path);
            // formatPath gives null for tree paths it cannot map, such as "Browse
            // Network\DOMAIN\host", so these cannot be chosen.
            if (string.IsNullOrEmpty(path))
            {
                MessageBox.Show("You need to select a file or directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            BrowserPath.Path = path;
            Close();
        }

        /// <summary>
        /// In share mode the host node is the root, so "host\share\dir" becomes "\\host\share\dir".
        /// Under the network root, "Browse Network\DOMAIN\host\share\dir" splits into five parts
        /// and parts from index 2 on give "\\host\share\dir"; three parts or fewer give null.
        /// </summary>
        private string formatPath(string path)
        {
            string returnVal = null;          

            if (_browseSpecificShare)
                return @"\\" + path;
            

            if (path.StartsWith("My Computer"))
            {
                // "My Computer\C:\\Windows" becomes "C:\\Windows" and then "C:\Windows"; the
                // second Replace collapses doubles left after the four-backslash pass.
                returnVal = path.Replace(@"My Computer\","").Replace(@"\\\\",@"\");
                returnVal = returnVal.Replace(@"\\",@"\");
                return returnVal;
            }              

            // Both characters of the separator string are backslashes, so this splits on single
            // backslashes and keeps empty entries.
            string[] components = path.Split(@"\\".ToCharArray());

            if (components.Length > 3)
            {
              for (int i = 2; i < components.Length; i++)
                returnVal += components[i] + @"\";
              returnVal = returnVal.TrimEnd(@"\".ToCharArray());
              returnVal = @"\\" + returnVal;
            }
               
            return returnVal;
        }

        /// <summary>
        /// Walks the tree along _specificSharePath, e.g. "\\host\share\dir": the host root, then
        /// "share", then "dir". Each assignment to SelectedNode raises tvFolders_AfterSelect, which
        /// fills that node's children, so the next key lookup can find them. If a part is missing,
        /// the indexer returns null, the next step throws, and the empty catch ends the walk with
        /// the deepest found node selected.
        /// </summary>
        private void selectSpecificSharePath()
        {
            if (string.IsNullOrEmpty(_specificSharePath))
                return;

            try
            {
                string[] pathComponents = _specificSharePath.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                TreeNode currentNode = null;
                for (int i = 0; i < pathComponents.Length; i++)
                {
                    if (i == 0)
                    {
                        currentNode = tvFolders.Nodes[0];
                        tvFolders.SelectedNode = currentNode;
                        currentNode.Expand();
                    }
                    else
                    {
                        currentNode = currentNode.Nodes[pathComponents[i]];
                        if (currentNode != null)
                        {
                            tvFolders.SelectedNode = currentNode;
                           currentNode.Expand();
                        }
                    }
                }
            }catch { }
        }

        #endregion

        #region ImageIndex
        /// <summary>
        /// The order must match the image list positions.
        /// </summary>
        enum ImageIndex
        {
            /// <summary>
            /// Value 0 is also the tree's default image, and nodes whose selected image is this
            /// value get no contents listed.
            /// </summary>
            Computer,
            Drive,
            ClosedFolder,
            OpenFolder
        }
        #endregion

        /// <summary>
        /// components owns the image list, which is released with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wires tvFolders.AfterSelect, both button Click events and Load; lvFiles.MultiSelect is
        /// false, which btnSelect_Click relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Explorer));
            this.m_imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // m_imageListTreeView
            //
            this.m_imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListTreeView.ImageStream")));
            this.m_imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListTreeView.Images.SetKeyName(0, "");
            this.m_imageListTreeView.Images.SetKeyName(1, "");
            this.m_imageListTreeView.Images.SetKeyName(2, "");
            this.m_imageListTreeView.Images.SetKeyName(3, "");
            this.m_imageListTreeView.Images.SetKeyName(4, "");
            this.m_imageListTreeView.Images.SetKeyName(5, "");
            this.m_imageListTreeView.Images.SetKeyName(6, "");
            this.m_imageListTreeView.Images.SetKeyName(7, "");
            this.m_imageListTreeView.Images.SetKeyName(8, "");
            //
            // tvFolders
            //
            this.tvFolders.ImageIndex = 0;
            this.tvFolders.ImageList = this.m_imageListTreeView;
            this.tvFolders.Location = new System.Drawing.Point(0, 0);
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.SelectedImageIndex = 0;
            this.tvFolders.Size = new System.Drawing.Size(325, 365);
            this.tvFolders.TabIndex = 3;
            this.tvFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
            //
            // lvFiles
            //
            this.lvFiles.Location = new System.Drawing.Point(331, 0);
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(325, 365);
            this.lvFiles.TabIndex = 5;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            //
            // btnSelect
            //
            this.btnSelect.Location = new System.Drawing.Point(493, 371);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 6;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            //
            // btnExit
            //
            this.btnExit.Location = new System.Drawing.Point(574, 371);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            //
            // Explorer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 405);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.tvFolders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Explorer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "File Explorer";
            this.Load += new System.EventHandler(this.Explorer_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
