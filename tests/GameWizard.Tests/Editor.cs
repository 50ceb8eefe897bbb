using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GameWizard.SpriteUI;

namespace GameWizard.Tests
{
    /// <summary>Opens the editor as a user does: the main window, then its File menu.</summary>
    static class Editor
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>A field the object keeps to itself, such as a control of the editor window.</summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>Calls a method the object keeps to itself, such as a handler of the editor window.</summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public static MainWnd Start()
        {
            MainWnd wnd = new MainWnd();
            wnd.StartPosition = FormStartPosition.Manual; // where MainWnd puts itself, the working area: Mono would cascade each new window further down the screen
            wnd.Show();
            Application.DoEvents();
            return wnd;
        }

        public static ToolStripMenuItem FileItem(MainWnd wnd, string text)
        {
            ToolStripMenuItem file = (ToolStripMenuItem)wnd.MainMenuStrip.Items[0];
            return file.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == text);
        }

        /// <summary>Puts the pointer at a screen point, as a user's hand does before a click (the X server moves it in its own time).</summary>
        public static void Pointer(Point screen)
        {
            Cursor.Position = screen;
            for (int i = 0; i < 100 && Control.MousePosition != screen; i++)
                System.Threading.Thread.Sleep(10);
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
