using System;
using System.Windows.Forms;

namespace GameWizard
{
    /// <summary>
    /// The program's main window: the MDI parent of the sprite editor windows.
    /// </summary>
    public class MainWnd : Form
    {
        private MenuStrip msMainWnd;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiExit;

        public MainWnd()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.msMainWnd = new MenuStrip();
            this.tsmiFile = new ToolStripMenuItem();
            this.tsmiExit = new ToolStripMenuItem();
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
            this.tsmiFile.DropDownItems.AddRange(new ToolStripItem[] { this.tsmiExit });
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Text = "&File";
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "E&xit";
            this.tsmiExit.Click += new EventHandler(this.tsmiExit_Click);
            // 
            // MainWnd
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.msMainWnd);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.msMainWnd;
            this.Name = "MainWnd";
            this.Text = "GameWizard";
            this.WindowState = FormWindowState.Maximized;
            this.msMainWnd.ResumeLayout(false);
            this.msMainWnd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
