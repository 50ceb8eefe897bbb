/*
 * Drives the sprite editor's main window against files in a new temporary folder: save-as then
 * reopen, importing a sprite into itself, and an export dialog preset compared with a command-line
 * export. xUnit builds a new instance for each test. The constructor writes a 16x8 PNG and a
 * sprite XML next to it under img, so each test starts from the same two files. Dispose removes
 * the whole folder. Tree flattens the editor's UI tree and what the grid shows of it into one
 * string, so two editors can be compared with one Assert.Equal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI;
using GameWizard.SpriteUI.Export;
using Xunit;
using static GameWizard.Tests.Editor;

namespace GameWizard.Tests
{
    /// <summary>
    /// IDisposable, so xUnit calls Dispose after each test on that test's own instance.
    /// </summary>
    public class SaveImportExportTests : IDisposable
    {
        // two modules, two frames and a link to the second of each, so that a link left on the first one shows
        const string SpriteXml = @"<Sprite name='S' id='0'>
<Images name='Images' id='4'><Image name='I' id='5' imagePath='a.png'/></Images>
<Modules name='Modules' id='1'><Module name='M0' id='6' x='0' y='0' width='4' height='4' imageId='0'/><Module name='M1' id='7' x='4' y='0' width='8' height='6' imageId='0'/></Modules>
<Frames name='Frames' id='2'><Frame name='F0' id='8'><ModuleLink name='L0' id='10' x='0' y='0' moduleId='6' width='4' height='4' angle='0'/></Frame>
<Frame name='F1' id='9'><ModuleLink name='L1' id='11' x='1' y='2' moduleId='7' width='8' height='6' angle='0'/></Frame></Frames>
<Animations name='Animations' id='3'><Animation name='A' id='12'><FrameLink name='FL' id='13' x='0' y='0' frameId='9' time='5' width='8' height='6' angle='0'/></Animation></Animations>
</Sprite>";

        /// <summary>
        /// A new GUID in the folder name keeps runs from sharing or reusing files.
        /// </summary>
        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "gwfiles" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Written into the same img folder as a.png, which the relative imagePath in SpriteXml
        /// names.
        /// </summary>
        readonly string m_sSprite;

        public SaveImportExportTests()
        {
            // Creating img also creates m_sDir itself.
            Directory.CreateDirectory(Path.Combine(m_sDir, "img"));
            using (Bitmap bmp = new Bitmap(16, 8, PixelFormat.Format32bppArgb))
            {
                // One colored pixel; the tests here check the image's size, not its content.
                bmp.SetPixel(5, 1, Color.Red);
                bmp.Save(Path.Combine(m_sDir, "img", "a.png"), ImageFormat.Png);
            }
            m_sSprite = Path.Combine(m_sDir, "img", "s.xml");
            File.WriteAllText(m_sSprite, SpriteXml);
        }

        public void Dispose()
        {
            // The recursive delete also removes the sprites folder and every file a test wrote.
            Directory.Delete(m_sDir, true);
        }

        /// <summary>The tree as the editor shows it, with what the property grid shows of each node.</summary>
        static string Tree(EntityUI e)
        {
            // Each node becomes its browsable properties as name=value joined by ';', then its
            // children in brackets, recursing through Items; a node with two leaf children gives
            // 'props[propsA[],propsB[]]'. Values are compared through their string form.
            return string.Join(";", TypeDescriptor.GetProperties(e).Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable).Select(p => p.Name + "=" + p.GetValue(e)))
                + "[" + string.Join(",", e.Items.Select(Tree)) + "]";
        }

        [Fact] // J4
        public void SaveAsThenOpenAndRecentFilesShowTheSameSprite()
        {
            // A sibling folder of img, so the image path must be stored relative across folders:
            // from sprites it is ..\img\a.png, as the check at the end reads from the file.
            string path = Path.Combine(m_sDir, "sprites", "s.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Editor.New(wnd);
                cs.Sprite.AddImage(Path.Combine(m_sDir, "img", "a.png")); // Sprite > Add Image, after its file dialog
                ModuleUI m = cs.Sprite.GenerateModule(0);                 // Sprite > New Module
                // These values travel through the file, since the tree string includes them.
                m.X = 4; m.Width = 8; m.Height = 6;
                cs.Sprite.GenerateModuleLink(cs.Sprite.GenerateFrame(0), 0).X = 3;    // New Frame, toolbar Add
                cs.Sprite.GenerateFrameLink(cs.Sprite.GenerateAnimation(0), 0).Time = 7;
                ModelTests.Save(cs.Sprite.Entity, path);                  // Save As, after its file dialog (as SpriteUI.SaveToFile)
                // Taken after the save and before Close, so it describes what was written.
                string tree = Tree(cs.Sprite);
                cs.Close();

                ChildSprite opened = wnd.OpenFile(path);                  // File > Open
                Assert.Equal(tree, Tree(opened.Sprite));
                // The 16x8 size is that of the PNG the constructor wrote, so the image was found
                // again from the saved path.
                Assert.Equal(new Size(16, 8), opened.Sprite.GetImage(0).Size);
                opened.Close();

                // The recent-files entry is found by its text, which is the full saved path.
                Editor.FileItem(wnd, "&Recent Files").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == path).PerformClick();
                ChildSprite recent = (ChildSprite)wnd.ActiveMdiChild;
                // NotSame shows the click opened a new child window with the same tree.
                Assert.NotSame(opened, recent);
                Assert.Equal(tree, Tree(recent.Sprite));
            }
            // Read after the editor is disposed, straight from the XML, to check the stored form
            // of the path.
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(path);
            Assert.Equal(Path.Combine("..", "img", "a.png"), xDoc.SelectSingleNode("//Image/@imagePath").Value);
        }

        [Fact] // J17
        public void ImportedSpriteKeepsItsLinksAndIsSaved()
        {
            string path = Path.Combine(m_sDir, "t.xml");
            using (MainWnd wnd = Editor.Start())
            {
                // The sprite is imported into an editor already showing the same file, so each
                // list doubles: two modules become four, two frames four, one animation two, one
                // image two.
                ChildSprite cs = wnd.OpenFile(m_sSprite);
                Sprite spr = new Sprite();                                // File > Import Sprite, after its file dialog
                spr.LoadFromFile(m_sSprite);
                cs.Sprite.ImportSprite(spr);
                // Frames.Items[3] is the imported F1. Its link must reach the imported M1 at
                // Modules.Items[3], not the original M1 at index 1.
                ModuleLinkUI link = (ModuleLinkUI)cs.Sprite.Frames.Items[3].Items[0];
                Assert.Same(cs.Sprite.Modules.Items[3], link.m_ModuleUI);
                ModelTests.Save(cs.Sprite.Entity, path);
            }
            Sprite saved = new Sprite();
            saved.LoadFromFile(path);
            // The two imported modules now use image 1, the second image slot.
            Assert.Equal(new[] { 0, 0, 1, 1 }, saved.m_Modules.Items.Select(m => m.m_nImageId));
            Assert.Equal(2, saved.m_SpriteImages.Count);
            // the imported links follow their own module and frame, whose ids were shifted
            Assert.Same(saved.m_Modules.Items[3], saved.GetModuleById(saved.m_Frames.Items[3].Items[0].m_nModuleId));
            Assert.Same(saved.m_Frames.Items[3], saved.GetFrameById(saved.m_Animations.Items[1].Items[0].m_nFrameId));
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(path);
            // Comparing the count with the distinct count shows that the shifted ids of the import
            // never repeat an original id.
            int ids = xDoc.SelectNodes("//@id").Count;
            Assert.Equal(ids, xDoc.SelectNodes("//@id").Cast<XmlNode>().Select(a => a.Value).Distinct().Count());
        }

        [Fact] // J18
        public void ExportDialogPresetComesBackAndExportsAsTheCommandLine()
        {
            string preset = Path.Combine(m_sDir, "p.xPreset");
            string dlgBin = Path.Combine(m_sDir, "dlg.bin");
            string cliBin = Path.Combine(m_sDir, "cli.bin");
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = wnd.OpenFile(m_sSprite);
                using (ExportSprite dlg = new ExportSprite(cs.Sprite))    // File > Export Sprite
                {
                    dlg.Show();
                    // Settings that differ from those set below, so loading the preset back has
                    // something visible to restore.
                    Field<CheckBox>(dlg, "cbModulesName").Checked = true;
                    Field<ComboBox>(dlg, "cBoxModuleIndex").SelectedItem = "UInt8";
                    Field<CheckBox>(dlg, "cbExportImages").Checked = true;
                    Field<CheckBox>(dlg, "cbImageData").Checked = true;
                    XmlDocument xDoc = (XmlDocument)Call(dlg, "CreatePreset"); // Presets > Save Preset, after its dialog
                    xDoc.Save(preset);
                    // Adding the file to the dialog's recent list is what lets Recent Presets
                    // offer it below.
                    Field<MRU>(dlg, "mru").AddFile(preset, true);

                    // Changed after the save, so CreatePreset can only match xDoc again by loading
                    // the preset.
                    Field<CheckBox>(dlg, "cbExportImages").Checked = false;
                    Field<ComboBox>(dlg, "cBoxModuleIndex").SelectedItem = "Int32";
                    ToolStripMenuItem presets = Field<ToolStripMenuItem>(dlg, "presetsToolStripMenuItem"), recent = Field<ToolStripMenuItem>(dlg, "tsmiRecentPresets");
                    // The menus are opened as a user would, so the click comes from a shown
                    // drop-down; the assertion after it checks that none stays open.
                    presets.ShowDropDown();
                    recent.ShowDropDown();
                    recent.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == preset).PerformClick(); // Presets > Recent Presets
                    Assert.False(presets.DropDown.Visible || recent.DropDown.Visible); // no menu left on screen
                    Assert.Equal(xDoc.OuterXml, ((XmlDocument)Call(dlg, "CreatePreset")).OuterXml);
                    string gone = Path.Combine(m_sDir, "gone.xPreset"); // a recent preset moved away: said, and the dialog stays
                    Field<MRU>(dlg, "mru").AddFile(gone, true);
                    // A missing preset brings up a message box that would block the click. This
                    // timer polls for an open form whose type is named MessageBoxForm, closes it
                    // and disposes itself, so it acts once.
                    Timer ok = new Timer { Interval = 50 };
                    ok.Tick += delegate
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                        if (box != null) { ok.Dispose(); box.Close(); }
                    };
                    ok.Start();
                    recent.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == gone).PerformClick();
                    // The settings are still those of the loaded preset: the failed load left the
                    // dialog as it was.
                    Assert.Equal(xDoc.OuterXml, ((XmlDocument)Call(dlg, "CreatePreset")).OuterXml);

                    cs.Sprite.Entity.SaveToFile(dlgBin, (XmlDocument)Call(dlg, "CreatePreset")); // Export, after its dialog
                }
            }
            // Runs the entry point of the model's assembly with sprite, output and preset as
            // arguments, the command-line export. Its output must match the dialog export byte for
            // byte.
            typeof(Sprite).Assembly.EntryPoint.Invoke(null, new object[] { new[] { m_sSprite, cliBin, preset } });
            Assert.Equal(File.ReadAllBytes(cliBin), File.ReadAllBytes(dlgBin));
        }
    }
}
