/*
 * Drives the editor's dialogs from its menus and checks what they leave behind in the open sprite,
 * in the stored options and in written images. Before a click that opens a modal dialog, each test
 * arms Answer, whose timer acts on the dialog from inside ShowDialog, because PerformClick returns
 * only after the dialog closes. A temporary folder per instance holds the sprite XML, its 40x20
 * noise image and any exports, which Open writes and loads through MainWnd.OpenFile. The packer
 * and font generator are also called directly, and their output is compared pixel by pixel with
 * the seeded source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms.Design;
using GameWizard.FontGenerator;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI;
using GameWizard.SpriteUI.Export;
using GameWizard.SpriteUI.Options;
using Xunit;

namespace GameWizard.Tests
{
    /// <summary>J16, J19-J22: the editor's dialogs, opened from its menus.</summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID in N format gives every test its
        /// own folder and no test sees another's files.
        /// </summary>
        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "gwdialogs" + Guid.NewGuid().ToString("N"));

        // modules A, B; frame F = A at (0,0) + B at (12,4), frame G = B; an animation showing F
        const string SpriteXml = "<Sprite><Images><Image imagePath='a.png'/></Images><Modules>"
            + "<Module name='A' id='6' x='0' y='0' width='8' height='6' imageId='0'/><Module name='B' id='7' x='20' y='5' width='10' height='10' imageId='0'/></Modules>"
            + "<Frames><Frame name='F' id='10'><ModuleLink x='0' y='0' moduleId='6' width='8' height='6' angle='0'/><ModuleLink x='12' y='4' moduleId='7' width='10' height='10' angle='0'/></Frame>"
            + "<Frame name='G' id='11'><ModuleLink x='0' y='0' moduleId='7' width='10' height='10' angle='0'/></Frame></Frames>"
            + "<Animations><Animation><FrameLink x='0' y='0' frameId='10' time='1' width='22' height='14' angle='0'/></Animation></Animations></Sprite>";

        public DialogTests()
        {
            // Created before any test writes a.png, s.xml, t.png or the out folder into it.
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            // The delete is recursive, so the export folder and every written image go too, and
            // xUnit calls Dispose even when a test fails.
            Directory.Delete(m_sDir, true);
        }

        static Bitmap Noise(int w, int h)
        {
            // Seed 1 makes the pixels depend only on the size, so a Noise(40, 20) made inside a
            // test equals the a.png that Open saved and can stand for the source.
            Random r = new Random(1);
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    bmp.SetPixel(x, y, Color.FromArgb(255, r.Next(256), r.Next(256), r.Next(256)));
            return bmp;
        }

        static Module NewModule(int x, int y, int w, int h)
        {
            // A bare model module with no editor around it, for the packer tests.
            Module m = new Module();
            m.m_Region = new Rectangle(x, y, w, h);
            m.m_nImageId = 0;
            return m;
        }

        /// <summary>Writes the sprite above with a 40x20 noise image and opens it as File > Open does.</summary>
        ChildSprite Open(MainWnd wnd)
        {
            using (Bitmap src = Noise(40, 20))
                src.Save(Path.Combine(m_sDir, "a.png"), ImageFormat.Png);
            File.WriteAllText(Path.Combine(m_sDir, "s.xml"), SpriteXml);
            ChildSprite cs = wnd.OpenFile(Path.Combine(m_sDir, "s.xml"));
            // Lets queued window messages run so the new editor window exists and is laid out
            // before the test reads it.
            Application.DoEvents();
            return cs;
        }

        internal static ToolStripMenuItem Item(ToolStripItemCollection items, string text)
        {
            // Only menu items are walked, so separators and other strip items are skipped; returns
            // null when nothing matches.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                // An item's own caption is tested before its drop-down, so the search is depth
                // first and the first match in menu order wins; the caption must include any &
                // mnemonic.
                ToolStripMenuItem found = item.Text == text ? item : Item(item.DropDownItems, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Acts on the next dialog of type T once it is shown (the test waits in its ShowDialog).</summary>
        static void Answer<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread through whatever message loop runs,
            // here the dialog's modal loop, so the callback runs while the test is blocked in
            // ShowDialog.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Only a visible form counts, so ticks keep waiting until ShowDialog has shown it.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // The timer is disposed before acting, so one Answer handles exactly one dialog.
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        [Fact] // J16
        public void OptionsOkShowsAndKeepsTheViewSettingsCancelChangesNothing()
        {
            // Reads the options stored before the test; the finally block writes them back so the
            // values set here do not carry into later runs.
            OptionPatameters saved = new OptionPatameters();
            try
            {
                using (MainWnd wnd = Editor.Start())
                {
                    ChildSprite cs = Editor.New(wnd);
                    // Each value is 8 more than the current one, so the asserted values can only
                    // have come from the dialog.
                    int step = saved.MajorGridStep + 8, icon = cs.Sprite.Icon.Width + 8;
                    string texture = Path.Combine(m_sDir, "t.png");
                    using (Bitmap bmp = Noise(4, 4))
                        bmp.Save(texture, ImageFormat.Png);
                    Answer<OptionsForm>(f => { f.option.MajorGridStep = step; f.option.AxesVisible = false; f.option.IconSize = icon; f.option.TexturePath = texture; f.AcceptButton.PerformClick(); });
                    Item(wnd.MainMenuStrip.Items, "&Option").PerformClick();
                    Assert.Equal(step, cs.optionsParams.MajorGridStep);
                    Assert.Equal(icon, cs.Sprite.Icon.Width); // the tree's icons are made again at the new size
                    Assert.False(Editor.Field<ToolStripButton>(cs, "tsbViewAxes").Checked);
                    Assert.Equal(step, new OptionPatameters().MajorGridStep); // what the next start reads
                    Assert.NotNull(new OptionPatameters().textureBrush); // its texture, ready for a switch to the texture brush

                    // The second dialog sets the step to 1 and then cancels; both the editor and
                    // the stored options must still hold step.
                    Answer<OptionsForm>(f => { f.option.MajorGridStep = 1; f.CancelButton.PerformClick(); });
                    Item(wnd.MainMenuStrip.Items, "&Option").PerformClick();
                    Assert.Equal(step, cs.optionsParams.MajorGridStep);
                    Assert.Equal(step, new OptionPatameters().MajorGridStep);
                }
            }
            finally
            {
                saved.SaveOption();
            }
        }

        [Fact] // J19
        public void ExportAsPngWritesSelectedModulesAndFramesWithoutSelectionMarks()
        {
            using (MainWnd wnd = Editor.Start())
            using (Bitmap src = Noise(40, 20))
            {
                ChildSprite cs = Open(wnd);
                string dir = Path.Combine(m_sDir, "out");
                ToolStripMenuItem export = Item(cs.treeSpriteAdv.ContextMenuStrip.Items, "Export as PNGs");
                // Module B at index 1 and frame F at index 0, each exported in turn into the same
                // folder.
                foreach (EntityUI e in new EntityUI[] { cs.Sprite.Modules.Items[1], cs.Sprite.Frames.Items[0] })
                {
                    cs.treeSpriteAdv.SelectedNode = e.m_TreeNodeAdv;
                    // Export writes the files while the dialog is shown; setting DialogResult
                    // closes it so PerformClick returns.
                    Answer<ExportAsPNG>(f => { f.Export(dir); f.DialogResult = DialogResult.OK; });
                    export.PerformClick();
                }
                // The file names pair the entity's name with its list index: module B is item 1,
                // frame F item 0.
                using (Bitmap module = new Bitmap(Path.Combine(dir, "B_1.png")))
                using (Bitmap frame = new Bitmap(Path.Combine(dir, "F_0.png")))
                {
                    Assert.Equal(new Size(10, 10), module.Size);
                    // Module B starts at (20, 5) in the source, so its pixel (3, 4) is source
                    // pixel (23, 9).
                    Assert.Equal(src.GetPixel(23, 9), module.GetPixel(3, 4));
                    // Link A covers x 0 to 8 and y 0 to 6, link B x 12 to 22 and y 4 to 14, so the
                    // frame box is 22 by 14.
                    Assert.Equal(new Size(22, 14), frame.Size);
                    Assert.Equal(src.GetPixel(2, 3), frame.GetPixel(2, 3));
                    // Pixel (15, 8) lies in link B placed at (12, 4), offset (3, 4) into B, which
                    // is again source pixel (23, 9).
                    Assert.Equal(src.GetPixel(23, 9), frame.GetPixel(15, 8));
                    Assert.Equal(0, frame.GetPixel(21, 0).A); // outside the links, on the frame's selection box
                }
            }
        }

        [Fact] // J20
        public void ModuleOptimizerPacksTheImageIntoTheEditorAndLeavesItsTree()
        {
            using (MainWnd wnd = Editor.Start())
            using (Bitmap src = Noise(40, 20))
            {
                ChildSprite cs = Open(wnd);
                // Kept to prove afterwards that the tree still uses the same model object.
                object model = cs.treeSpriteAdv.Model;
                // Module regions in the source image before the packer moves them.
                Rectangle[] before = cs.Sprite.Entity.m_Modules.Items.Select(m => m.m_Region).ToArray();
                Answer<ModuleOptimizerUI>(f => f.AcceptButton.PerformClick());
                Item(wnd.MainMenuStrip.Items, "&Module Optimizer").PerformClick();

                Assert.Same(model, cs.treeSpriteAdv.Model);
                Assert.Same(cs.treeSpriteAdv, cs.Sprite.Modules.Items[1].m_TreeNodeAdv.Tree);
                SpriteImage simg = cs.Sprite.Entity.m_SpriteImages.Items[0];
                // The sprite now points to a new file named after the source with an _opt suffix.
                Assert.Equal("a_opt.png", Path.GetFileName(simg.m_sImagePath));
                using (Bitmap packed = new Bitmap(simg.m_sImagePath))
                    for (int k = 0; k < before.Length; k++)
                    {
                        // The editor's region and the model's region must agree after the move.
                        Rectangle to = ((ModuleUI)cs.Sprite.Modules.Items[k]).Region;
                        Assert.Equal(to, cs.Sprite.Entity.m_Modules.Items[k].m_Region);
                        // Each module's bottom-right source pixel must reappear at the
                        // bottom-right of its new place, so the pixels moved with the region.
                        Assert.Equal(src.GetPixel(before[k].Right - 1, before[k].Bottom - 1), packed.GetPixel(to.Right - 1, to.Bottom - 1));
                        // The image the editor holds for image 0 matches the file, so the editor
                        // shows the packed image.
                        Assert.Equal(packed.GetPixel(to.X, to.Y), ((Bitmap)cs.Sprite.GetImage(0)).GetPixel(to.X, to.Y));
                    }
            }
        }

        [Fact] // J20
        public void OptimizerPackingKeepsPixelsWithoutOverlap()
        {
            // Scattered modules, modules touching x or y 0, and a tight set whose packed size is
            // checked exactly.
            Modules modules = new Modules(), edge = new Modules(), tight = new Modules();
            modules.Items.Add(NewModule(0, 0, 10, 6));
            modules.Items.Add(NewModule(40, 30, 8, 12));
            modules.Items.Add(NewModule(20, 50, 15, 4));
            modules.Items.Add(NewModule(55, 5, 5, 5));
            edge.Items.Add(NewModule(0, 0, 18, 10)); // the spacing is kept also right of and below a module at x or y 0
            edge.Items.Add(NewModule(20, 0, 1, 22));
            edge.Items.Add(NewModule(30, 0, 15, 21));
            tight.Items.Add(NewModule(0, 0, 14, 2));
            tight.Items.Add(NewModule(20, 0, 2, 17));
            tight.Items.Add(NewModule(30, 0, 9, 10));
            Modules sol;
            using (Bitmap src = Noise(64, 64))
            {
                // Each run pairs a set with its spacing, 1 for the scattered set and 3 for the
                // edge set, with 256 by 256 as the width and height limits.
                foreach (Tuple<Modules, int> run in new[] { Tuple.Create(modules, 1), Tuple.Create(edge, 3) })
                    using (Bitmap packed = ModuleOptimizerUI.Pack(src, run.Item1, 0, 256, 256, run.Item2, out sol))
                    {
                        Assert.NotNull(packed);
                        for (int k = 0; k < run.Item1.Count; k++)
                        {
                            // sol lists the packed modules in input order, so index k pairs a
                            // module with its new place.
                            Rectangle from = run.Item1.Items[k].m_Region, to = sol.Items[k].m_Region;
                            Assert.Equal(from.Size, to.Size);
                            Assert.True(new Rectangle(Point.Empty, packed.Size).Contains(to));
                            for (int j = 0; j < k; j++)
                            {
                                Rectangle other = sol.Items[j].m_Region;
                                // Growing an earlier module by the spacing on every side and
                                // requiring no overlap means at least that many pixels separate
                                // any two modules.
                                other.Inflate(run.Item2, run.Item2); // the spacing
                                Assert.False(to.IntersectsWith(other));
                            }
                            for (int y = 0; y < to.Height; y++)
                                for (int x = 0; x < to.Width; x++)
                                    Assert.Equal(src.GetPixel(from.X + x, from.Y + y), packed.GetPixel(to.X + x, to.Y + y));
                        }
                    }
                // the image's size follows each module to where it moved up or left, not where it was first put
                using (Bitmap packed = ModuleOptimizerUI.Pack(src, tight, 0, 256, 256, 0, out sol))
                    Assert.Equal(new Size(14, 19), packed.Size);
            }
        }

        [Fact] // J20
        public void OptimizerRefusesModulesThatDoNotFit()
        {
            Modules modules = new Modules();
            modules.Items.Add(NewModule(0, 0, 30, 30));
            modules.Items.Add(NewModule(30, 0, 30, 30));
            Modules sol;
            using (Bitmap src = Noise(64, 64))
                Assert.Null(ModuleOptimizerUI.Pack(src, modules, 0, 40, 40, 0, out sol));
        }

        /// <summary>The property grid's side of a drop-down: shows the picker and double-clicks one entry.</summary>
        class Pick : IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public object Instance { get; set; }
            /// <summary>
            /// Choice is the list index to pick; Shown starts at -1 so a picker that never showed
            /// fails the check on the preselected entry.
            /// </summary>
            public int Choice, Shown = -1;
            public List<object> Listed;
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            /// <summary>
            /// Serves only the editor service, itself; any other service request gets null.
            /// </summary>
            public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form f) { return DialogResult.Cancel; }
            /// <summary>
            /// Where the property grid would show the control and wait, this acts at once and
            /// returns, so EditValue continues with the picked value.
            /// </summary>
            public void DropDownControl(Control c)
            {
                // The picker's first child control must be its ListBox.
                ListBox lb = (ListBox)c.Controls[0];
                // Records the preselected entry before the choice changes it.
                Shown = lb.SelectedIndex;
                Listed = lb.Items.Cast<object>().ToList();
                lb.SelectedIndex = Choice;
                // OnMouseDoubleClick is protected, so it is invoked by name; the test counts on
                // the double-click to take the selected entry.
                Editor.Call(lb, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            }
        }

        [Fact] // J21
        public void ModuleIdAndFrameIdPickersListTheSpriteAndSetTheChoice()
        {
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Open(wnd);
                // Frame F's link to module A and the animation's link to frame F.
                EntityUI[] links = { cs.Sprite.Frames.Items[0].Items[0], cs.Sprite.Animations.Items[0].Items[0] };
                EntityUI[] lists = { cs.Sprite.Modules, cs.Sprite.Frames };
                string[] names = { "ModuleID", "FrameID" };
                for (int i = 0; i < 2; i++)
                {
                    cs.treeSpriteAdv.SelectedNode = links[i].m_TreeNodeAdv;
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(links[i])[names[i]];
                    // Choice 1 picks the second entry, module B (id 7) or frame G (id 11).
                    Pick pick = new Pick { Instance = cs.propertyGrid.SelectedObjects, Choice = 1 };
                    // Asked as the property grid would ask, with pick as both context and service
                    // provider; the returned value is written back.
                    pd.SetValue(links[i], ((UITypeEditor)pd.GetEditor(typeof(UITypeEditor))).EditValue(pick, pick, pd.GetValue(links[i])));
                    Assert.Equal(lists[i].Items, pick.Listed);
                    // The current values, module 6 and frame 10, are the first entries, so index 0
                    // is preselected.
                    Assert.Equal(0, pick.Shown);
                    Assert.Equal(lists[i].Items[1].Id, pd.GetValue(links[i]));
                }
            }
        }

        [Fact] // J22
        public void FontGeneratorOpensFromToolsAndMakesOneModulePerGlyph()
        {
            using (MainWnd wnd = Editor.Start())
            {
                Editor.New(wnd);
                bool shown = false;
                Answer<FontGeneratorUI>(f => { shown = true; f.Close(); });
                ToolStripMenuItem generate = Item(wnd.MainMenuStrip.Items, "Generate &Font");
                Assert.True(generate.Available); // Tools > Generate Font is shown
                generate.PerformClick();
                Assert.True(shown);
            }
            Bitmap image;
            // Called directly with a 12 pt sans-serif font and the text AB C; the glyph image
            // comes back through out.
            Sprite sprite = FontGeneratorUI.Generate(new Font(FontFamily.GenericSansSerif, 12f), "AB C", "f.png", out image);
            // One module per character in text order, the space included, each named by its
            // character.
            Assert.Equal(new[] { "A", "B", " ", "C" }, sprite.m_Modules.Items.Select(m => m.m_sName));
            Assert.Equal("f.png", Path.GetFileName(sprite.m_SpriteImages.Items[0].m_sImagePath));
            foreach (Module m in sprite.m_Modules.Items)
            {
                Assert.True(new Rectangle(Point.Empty, image.Size).Contains(m.m_Region) && m.m_Region.Width > 0);
                bool inked = false; // the glyph is drawn inside its own module
                for (int y = m.m_Region.Top; y < m.m_Region.Bottom; y++)
                    for (int x = m.m_Region.Left; x < m.m_Region.Right; x++)
                        inked |= image.GetPixel(x, y).A > 0;
                // Every module but the space holds at least one pixel with nonzero alpha, and the
                // space holds none.
                Assert.Equal(m.m_sName != " ", inked);
            }
            image.Dispose();
        }
    }
}
