/*
 * Main MDI window whose File menu drives the sprite editor windows. New and Open create a
 * ChildSprite and attach it to this window. Save and Save As act on the active child and are
 * enabled only while that child is a ChildSprite; this is refreshed on every child activation and
 * once in the constructor. Files that open or save successfully go into the recent-files list, and
 * clicking one of those entries reopens it by its text.
 */
using System;
using System.Windows.Forms;
using GameWizard.SpriteUI;

namespace GameWizard
{
    /// <summary>
    /// The program's main window: the MDI parent of the sprite editor windows (ChildSprite),
    /// whose hidden menu strip merges into this one.
    /// </summary>
    public class MainWnd : Form
    {
        private MenuStrip msMainWnd;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiNew;
        private ToolStripMenuItem tsmiOpen;
        private ToolStripMenuItem tsmiSave;
        private ToolStripMenuItem tsmiSaveAs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiRecentFiles;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiExit;
        private OpenFileDialog ofdOpenSprite;
        private MRU mru;

        public MainWnd()
        {
            InitializeComponent();
            // Created after InitializeComponent because it needs the Recent Files menu item to
            // exist.
            mru = new MRU("", tsmiRecentFiles);
            // Runs the enable logic once at startup. No child is open yet, so Save and Save As
            // start disabled.
            MainWnd_MdiChildActivate(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.msMainWnd = new MenuStrip();
            this.tsmiFile = new ToolStripMenuItem();
            this.tsmiNew = new ToolStripMenuItem();
            this.tsmiOpen = new ToolStripMenuItem();
            this.tsmiSave = new ToolStripMenuItem();
            this.tsmiSaveAs = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsmiRecentFiles = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsmiExit = new ToolStripMenuItem();
            this.ofdOpenSprite = new OpenFileDialog();
            this.msMainWnd.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMainWnd
            // 
            this.msMainWnd.Items.AddRange(new ToolStripItem[] { this.tsmiFile });
            this.msMainWnd.Name = "msMainWnd";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsmiNew, this.tsmiOpen, this.tsmiSave, this.tsmiSaveAs, this.toolStripSeparator1,
                this.tsmiRecentFiles, this.toolStripSeparator2, this.tsmiExit });
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Text = "&File";
            // 
            // tsmiNew
            // 
            this.tsmiNew.Image = Properties.Resources.New;
            this.tsmiNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiNew.Name = "tsmiNew";
            this.tsmiNew.ShortcutKeys = Keys.Control | Keys.N;
            this.tsmiNew.Text = "&New";
            this.tsmiNew.Click += new EventHandler(this.tsmiNew_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Image = Properties.Resources.OpenFile;
            this.tsmiOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.ShortcutKeys = Keys.Control | Keys.O;
            this.tsmiOpen.Text = "&Open...";
            this.tsmiOpen.Click += new EventHandler(this.tsmiOpen_Click);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Image = Properties.Resources.Save;
            this.tsmiSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.ShortcutKeys = Keys.Control | Keys.S;
            this.tsmiSave.Text = "&Save";
            this.tsmiSave.Click += new EventHandler(this.tsmiSave_Click);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.Image = Properties.Resources.Save_As;
            this.tsmiSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Text = "Save &As...";
            this.tsmiSaveAs.Click += new EventHandler(this.tsmiSaveAs_Click);
            // 
            // tsmiRecentFiles
            // 
            this.tsmiRecentFiles.Name = "tsmiRecentFiles";
            this.tsmiRecentFiles.Text = "&Recent Files";
            this.tsmiRecentFiles.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.tsmiRecentFiles_DropDownItemClicked);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "E&xit";
            this.tsmiExit.Click += new EventHandler(this.tsmiExit_Click);
            // 
            // ofdOpenSprite
            // 
            this.ofdOpenSprite.Filter = "Sprite(*.xml) |*.xml|All Files(*.*)|*.*";
            // 
            // MainWnd
            // 
            this.Bounds = Screen.PrimaryScreen.WorkingArea; // what Maximized gives where no window manager applies it
            this.Controls.Add(this.msMainWnd);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.msMainWnd;
            this.Name = "MainWnd";
            this.Text = "GameWizard";
            this.WindowState = FormWindowState.Maximized;
            this.MdiChildActivate += new EventHandler(this.MainWnd_MdiChildActivate);
            this.msMainWnd.ResumeLayout(false);
            this.msMainWnd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ChildSprite NewChild()
        {
            ChildSprite cs = new ChildSprite();
            // The child has to be given its MDI parent before Show so it opens inside this window.
            cs.MdiParent = this;
            cs.Show();
            return cs;
        }

        /// <summary>
        /// Returns the new editor, or null when ChildSprite.Open fails. In that case the empty
        /// window is closed and the recent-files list is left unchanged.
        /// </summary>
        public ChildSprite OpenFile(string path)
        {
            ChildSprite cs = NewChild();
            if (!cs.Open(path))
            {
                cs.Close();
                return null;
            }
            mru.AddFile(cs.Sprite.File.FullName, true);
            return cs;
        }

        /// <summary>
        /// Records the active sprite's full path after a save. A sprite whose File is still null is
        /// skipped.
        /// </summary>
        private void AddActiveFileToMRU()
        {
            ChildSprite cs = ActiveMdiChild as ChildSprite;
            if (cs != null && cs.Sprite.File != null)
                mru.AddFile(cs.Sprite.File.FullName, true);
        }

        private void tsmiNew_Click(object sender, EventArgs e)
        {
            NewChild();
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            if (ofdOpenSprite.ShowDialog(this) == DialogResult.OK)
                OpenFile(ofdOpenSprite.FileName);
        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            ChildSprite cs = ActiveMdiChild as ChildSprite;
            if (cs == null)
                return;
            cs.Save();
            AddActiveFileToMRU();
        }

        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            ChildSprite cs = ActiveMdiChild as ChildSprite;
            if (cs == null)
                return;
            cs.SaveAs();
            AddActiveFileToMRU();
        }

        private void tsmiRecentFiles_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Closes the File menu before the open, which may take a while or show an error.
            tsmiFile.HideDropDown();
            // The recent-files item's text is the full path it was added with.
            OpenFile(e.ClickedItem.Text);
        }

        private void MainWnd_MdiChildActivate(object sender, EventArgs e)
        {
            tsmiSave.Enabled = tsmiSaveAs.Enabled = ActiveMdiChild is ChildSprite;
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
