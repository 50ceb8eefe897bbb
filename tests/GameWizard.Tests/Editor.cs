using System.Linq;
using System.Windows.Forms;
using GameWizard.SpriteUI;

namespace GameWizard.Tests
{
    /// <summary>Opens the editor as a user does: the main window, then its File menu.</summary>
    static class Editor
    {
        public static MainWnd Start()
        {
            MainWnd wnd = new MainWnd();
            wnd.Show();
            Application.DoEvents();
            return wnd;
        }

        public static ToolStripMenuItem FileItem(MainWnd wnd, string text)
        {
            ToolStripMenuItem file = (ToolStripMenuItem)wnd.MainMenuStrip.Items[0];
            return file.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == text);
        }

        /// <summary>File &gt; New: a new sprite editor window.</summary>
        public static ChildSprite New(MainWnd wnd)
        {
            FileItem(wnd, "&New").PerformClick();
            Application.DoEvents();
            return (ChildSprite)wnd.ActiveMdiChild;
        }
    }
}
