/*
 * Runs either as a command-line sprite converter or as the windowed editor, depending on how many
 * arguments are given.
 */
using System;
using System.Windows.Forms;
using GameWizard.SpriteModel;
using System.Xml;

namespace GameWizard
{
    static class Program
    {
        private static MainWnd mainWnd = null;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With three or more arguments it runs without a window: args[0] is the sprite loaded,
            // args[2] an XML document passed to the save, and args[1] the save target; two or
            // fewer open the editor.
            if (args != null && args.Length > 2)
            {
                SpriteModel.Sprite sprite = new SpriteModel.Sprite();
                sprite.LoadFromFile(args[0]);
                XmlDocument xDoc = new XmlDocument();
                // A null resolver stops the XML load from fetching external resources such as
                // DTDs.
                xDoc.XmlResolver = null;
                xDoc.Load(args[2]);
                sprite.SaveToFile(args[1], xDoc);
            }
            else
            {
                mainWnd = new MainWnd();
                Application.Run(mainWnd);
            }
        }
    }
}
