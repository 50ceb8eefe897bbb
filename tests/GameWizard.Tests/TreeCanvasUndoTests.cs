/*
 * Exercises the editor's tree, canvas and undo/redo through its own handlers, on a 32x16 image
 * whose red and blue rectangles match modules A and B of SpriteXml. Open writes both files into a
 * per-test temporary folder and opens them as the main window does. Mouse and Drop feed mouse and
 * drag events to non-public handlers reached by name through Call. Saved serializes the model to
 * XML, so states before and after edits compare as strings. Timers watch for message boxes and
 * answer them, since these would otherwise block the test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Aga.Controls.Tree;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI;
using GameWizard.UndoRedo;
using Xunit;
using static GameWizard.Tests.Editor;
using Timer = System.Windows.Forms.Timer;

namespace GameWizard.Tests
{
    /// <summary>J12 tree editing, J14 canvas, J15 undo/redo and navigation, on a sprite opened as File > Open does.</summary>
    public class TreeCanvasUndoTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder.
        /// </summary>
        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "gwtree" + Guid.NewGuid().ToString("N"));

        // red A at (2,2) 10x8, blue B at (20,4) 8x8; frame F = A + B, frame G = B; an animation showing F
        const string SpriteXml = "<Sprite><Images><Image imagePath='a.png'/></Images><Modules>"
            + "<Module name='A' id='6' x='2' y='2' width='10' height='8' imageId='0'/><Module name='B' id='7' x='20' y='4' width='8' height='8' imageId='0'/></Modules>"
            + "<Frames><Frame name='F' id='10'><ModuleLink x='0' y='0' moduleId='6' width='10' height='8' angle='0'/><ModuleLink x='12' y='0' moduleId='7' width='8' height='8' angle='0'/></Frame>"
            + "<Frame name='G' id='11'><ModuleLink x='0' y='0' moduleId='7' width='8' height='8' angle='0'/></Frame></Frames>"
            + "<Animations><Animation name='R'><FrameLink x='0' y='0' frameId='10' time='1' width='20' height='8' angle='0'/></Animation></Animations></Sprite>";

        public TreeCanvasUndoTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        ChildSprite Open(MainWnd wnd)
        {
            // The rectangles have the same places and sizes as modules A and B, so a canvas pixel
            // inside A reads red.
            using (Bitmap b = new Bitmap(32, 16, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.FillRectangle(Brushes.Red, 2, 2, 10, 8);
                g.FillRectangle(Brushes.Blue, 20, 4, 8, 8);
                b.Save(Path.Combine(m_sDir, "a.png"), ImageFormat.Png);
            }
            // Rewritten on each call, so every test starts from SpriteXml.
            File.WriteAllText(Path.Combine(m_sDir, "s.xml"), SpriteXml);
            ChildSprite cs = wnd.OpenFile(Path.Combine(m_sDir, "s.xml"));
            // Processes pending window messages, so the opened child has handled its layout and
            // first paint before the test uses it.
            Application.DoEvents();
            return cs;
        }

        static void Mouse(Canvas cv, string on, MouseButtons b, int x, int y, int delta = 0)
        {
            // One click. delta matters only for OnMouseWheel, where 120 is one wheel notch.
            Call(cv, on, new MouseEventArgs(b, 1, x, y, delta));
        }

        /// <summary>The XML File > Save writes (its header needs the entry assembly, which a test host lacks).</summary>
        static string Saved(ChildSprite cs)
        {
            XmlDocument doc = new XmlDocument();
            cs.Sprite.Entity.SaveToXml(doc, null, eSpriteType.GameWizzardSprite);
            return doc.OuterXml;
        }

        /// <summary>Drags the selected nodes onto the upper or lower part of a node's row, as DragOver then DragDrop see it.</summary>
        static void Drop(ChildSprite cs, EntityUI target, bool above)
        {
            Rectangle r = cs.treeSpriteAdv.GetNodeBounds(target.m_TreeNodeAdv);
            // DragEventArgs carries screen coordinates, so the point is taken four pixels in from
            // the row's left and one pixel inside its top or bottom, then converted from tree to
            // screen.
            Point p = cs.treeSpriteAdv.PointToScreen(new Point(r.X + 4, above ? r.Top + 1 : r.Bottom - 2));
            DragEventArgs e = new DragEventArgs(null, 1, p.X, p.Y, DragDropEffects.All, DragDropEffects.None);
            // Both handlers get the same args object, so the effect DragOver sets is the one
            // DragDrop sees.
            Call(cs, "treeSprite_DragOver", cs.treeSpriteAdv, e);
            Call(cs, "treeSprite_DragDrop", cs.treeSpriteAdv, e);
        }

        [Fact] // J12
        public void TreeClonesMovesDragsDeletesAndGoesToLinks()
        {
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Open(wnd);
                SpriteUI.SpriteUI s = cs.Sprite;
                TreeViewAdv tree = cs.treeSpriteAdv;
                EntityUI a = s.Modules.Items[0], b = s.Modules.Items[1], f = s.Frames.Items[0], g = s.Frames.Items[1];
                s.m_TreeNodeAdv.ExpandAll(); // else hovering near a collapsed frame opens it under the pointer
                tree.SelectedNode = a.m_TreeNodeAdv;
                Field<ToolStripButton>(cs, "tsbClone").PerformClick();
                // The copy is read by position; the order check then shows it went right after A.
                EntityUI c = s.Modules.Items[1];
                Assert.Equal(new[] { a, c, b }, s.Modules.Items);
                Assert.Same(c.m_TreeNodeAdv, tree.SelectedNode);
                // The clone copies A's region on the image.
                Assert.Equal(((ModuleUI)a).Region, ((ModuleUI)c).Region);

                // Moves the selected clone one place down, past B.
                Field<ToolStripButton>(cs, "tsbDown").PerformClick();
                Assert.Equal(new[] { a, b, c }, s.Modules.Items);
                Drop(cs, a, true); // drag C above A: a move
                Assert.Equal(new[] { c, a, b }, s.Modules.Items);
                // The model's module list must follow the same order, not only the UI tree.
                Assert.Equal(new[] { c, a, b }.Select(m => ((ModuleUI)m).Entity), s.Entity.m_Modules.Items);
                Drop(cs, g, false); // drop C on frame G: a module link at its end
                // The new link comes after G's existing link to B, hence index 1.
                ModuleLinkUI link = (ModuleLinkUI)g.Items[1];
                Assert.Same(c, link.m_ModuleUI);
                Assert.Same(link.m_TreeNodeAdv, tree.SelectedNode);

                // Setting the menu's Tag to F's second link, the one to B, stands for
                // right-clicking it, so going to the linked entity lands on B.
                Field<ContextMenuStrip>(cs, "cmsTreeView").Tag = f.Items[1].m_TreeNodeAdv;
                Field<ToolStripMenuItem>(cs, "goToLinkedEntityToolStripMenuItem").PerformClick();
                Assert.Same(b.m_TreeNodeAdv, tree.SelectedNode);

                tree.SelectedNode = link.m_TreeNodeAdv;
                Field<ToolStripMenuItem>(cs, "tsmiTreeViewDelete").PerformClick();
                Assert.Single(g.Items);
                // After the delete the selection moves to the remaining link in G.
                Assert.Same(g.Items[0].m_TreeNodeAdv, tree.SelectedNode);
            }
        }

        [Fact] // J14
        public void CanvasPansZoomsTogglesAndReportsThePixel()
        {
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Open(wnd);
                Canvas cv = cs.pictureBoxBackBuffer;
                // At zoom 2 with scroll 10, the screen point (10 + 2x, 10 + 2y) is taken to be
                // image pixel (x, y); the moves below rely on this.
                cv.Zoom = 2;
                cv.ScrollX = 10;
                cv.ScrollY = 10;
                cs.treeSpriteAdv.SelectedNode = cs.Sprite.Modules.Items[0].m_TreeNodeAdv;

                // (22, 20) is pixel (6, 5), inside red A, so the status bar shows X 6 and opaque
                // red in ARGB.
                Mouse(cv, "OnMouseMove", MouseButtons.None, 10 + 2 * 6, 10 + 2 * 5); // inside A
                Assert.Equal("X: 6", Field<ToolStripStatusLabel>(cs, "toolStripStatusLabelX").Text);
                Assert.Equal("0xFFFF0000", Field<ToolStripStatusLabel>(cs, "toolStripStatusLabelColor").Text);
                // Pixel x 12 is A's right edge (x 2 + width 10); with A selected, the cursor there
                // is the horizontal resize cursor.
                Mouse(cv, "OnMouseMove", MouseButtons.None, 10 + 2 * 12, 10 + 2 * 6); // A's right edge
                Assert.Equal(Cursors.SizeWE, cv.Cursor);

                Mouse(cv, "OnMouseDown", MouseButtons.Left, 200, 150); // empty area: the first move starts a pan
                Mouse(cv, "OnMouseMove", MouseButtons.Left, 210, 150);
                Mouse(cv, "OnMouseMove", MouseButtons.Left, 230, 170);
                Mouse(cv, "OnMouseUp", MouseButtons.Left, 230, 170);
                // The pan moves the sprite's origin, read here from ox and oy.
                Assert.Equal(new PointF(40, 30), new PointF(cs.Sprite.ox, cs.Sprite.oy));

                Mouse(cv, "OnMouseWheel", MouseButtons.None, 40, 30, 120); // zoom in around the origin
                // One 120 notch takes the zoom from 2 to 2.5. The wheel point is the origin
                // itself, so ox and oy stay put.
                Assert.Equal(2.5f, cs.Sprite.Zoom);
                Assert.Equal(new PointF(40, 30), new PointF(cs.Sprite.ox, cs.Sprite.oy));
                Assert.Equal("Zoom: 250%", Field<ToolStripStatusLabel>(cs, "toolStripStatusLabelZoom").Text);

                // Read before the clicks, so each check works from whatever the options were.
                bool axes = cs.optionsParams.AxesVisible, all = cs.optionsParams.ShowAllModule;
                Field<ToolStripButton>(cs, "tsbViewAxes").PerformClick();
                Field<ToolStripButton>(cs, "tsbShowAllModules").PerformClick();
                Assert.Equal(new[] { !axes, !all }, new[] { cs.optionsParams.AxesVisible, cs.optionsParams.ShowAllModule });

                Mouse(cv, "OnMouseDown", MouseButtons.Left, 400, 300); // the origin off to the upper left
                Mouse(cv, "OnMouseMove", MouseButtons.Left, 410, 300);
                Mouse(cv, "OnMouseMove", MouseButtons.Left, -400, -200);
                Mouse(cv, "OnMouseUp", MouseButtons.Left, -400, -200);
                // The origin ends at (-760, -470), far off screen, yet the grid must still cover
                // the whole canvas.
                Assert.Equal(new PointF(-760, -470), new PointF(cs.Sprite.ox, cs.Sprite.oy));
                // Only a solid lime minor grid is drawn, so no background or major grid can cover
                // the pixels checked.
                cs.optionsParams.EnabledBackground = cs.optionsParams.MajorGridVisible = false;
                cs.optionsParams.MinorGridVisible = true;
                cs.optionsParams.MinorGridStep = 8;
                cs.optionsParams.MinorGridColor = Color.Lime;
                cs.optionsParams.MinorDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                using (Bitmap shot = new Bitmap(cv.Width, cv.Height))
                {
                    // The handler paints into an off-screen bitmap of the canvas size, so its
                    // pixels can be read back.
                    using (Graphics g = Graphics.FromImage(shot))
                        Call(cv, "OnPaint", new PaintEventArgs(g, cv.ClientRectangle));
                    Func<int, int, bool> grid = (x, y) => shot.GetPixel(x, y).ToArgb() == Color.Lime.ToArgb();
                    // lines from edge to edge (less the end point, which GDI+ leaves out) within one step (8 at 250 % = 20 pixels) of each edge
                    Func<int, bool> row = y => Enumerable.Range(0, shot.Width - 1).All(x => grid(x, y));
                    Func<int, bool> column = x => Enumerable.Range(0, shot.Height - 1).All(y => grid(x, y));
                    // A lime row near the top and bottom and a lime column near the left and right
                    // show the grid reaches every edge.
                    Assert.Contains(Enumerable.Range(0, 20), y => row(y));
                    Assert.Contains(Enumerable.Range(shot.Height - 20, 20), y => row(y));
                    Assert.Contains(Enumerable.Range(0, 20), x => column(x));
                    Assert.Contains(Enumerable.Range(shot.Width - 20, 20), x => column(x));
                }
            }
        }

        [Fact] // J15
        public void UndoRedoOfEditsReturnsTheSameFileAndReselects()
        {
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Open(wnd);
                SpriteUI.SpriteUI s = cs.Sprite;
                // Undo and Redo are clicked from the main menu.
                ToolStripMenuItem undo = DialogTests.Item(wnd.MainMenuStrip.Items, "Undo"), redo = DialogTests.Item(wnd.MainMenuStrip.Items, "Redo");
                EntityUI a = s.Modules.Items[0], b = s.Modules.Items[1];
                // The file before any edit; undoing every edit must give back exactly this text.
                string start = Saved(cs);

                cs.treeSpriteAdv.SelectedNode = b.m_TreeNodeAdv;
                // Deleting B asks for confirmation. This timer presses the Yes button of the first
                // open MessageBoxForm and disposes itself, so it answers once.
                Timer yes = new Timer { Interval = 50 };
                yes.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                    if (box != null) { yes.Dispose(); box.Controls.OfType<Button>().First(x => x.Text.Contains("Yes")).PerformClick(); }
                };
                yes.Start();
                Field<ToolStripButton>(cs, "tsbDelete").PerformClick(); // B and its two links
                // Frame F keeps only its link to A.
                Assert.Single(s.Frames.Items[0].Items);
                string deleted = Saved(cs);

                undo.PerformClick();
                Assert.Equal(start, Saved(cs));
                // Undo reselects B and gives G's link back the same B object, not a copy.
                Assert.Same(b.m_TreeNodeAdv, cs.treeSpriteAdv.SelectedNode);
                Assert.Same(b, ((ModuleLinkUI)s.Frames.Items[1].Items[0]).m_ModuleUI);
                redo.PerformClick();
                Assert.Equal(deleted, Saved(cs));
                Assert.Same(s.Modules.m_TreeNodeAdv, cs.treeSpriteAdv.SelectedNode); // B is gone: its parent, as undo of an add
                // Back to the start state before the next part.
                undo.PerformClick();

                ToolStripMenuItem edit = DialogTests.Item(wnd.MainMenuStrip.Items, "&Edit");
                edit.ShowDropDown(); // looked at with nothing to redo: the shortcuts must still follow
                edit.HideDropDown();
                // Two edits, a clone of A and a horizontal flip of frame F, so two undo steps
                // follow.
                cs.treeSpriteAdv.SelectedNode = a.m_TreeNodeAdv;
                Field<ToolStripButton>(cs, "tsbClone").PerformClick();
                cs.treeSpriteAdv.SelectedNode = s.Frames.Items[0].m_TreeNodeAdv;
                Field<ToolStripButton>(cs, "flipHtoolStripButton").PerformClick();
                Application.DoEvents(); // the thumbs paint, as between two clicks
                string edited = Saved(cs);
                // 0x100 is WM_KEYDOWN. ProcessCmdKey gets Ctrl+Z twice as if typed in the tree,
                // undoing both edits.
                foreach (Keys k in new[] { Keys.Z, Keys.Z })
                    Call(cs, "ProcessCmdKey", Message.Create(cs.treeSpriteAdv.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), Keys.Control | k);
                Assert.Equal(start, Saved(cs));
                // Ctrl+Y twice redoes both edits.
                foreach (Keys k in new[] { Keys.Y, Keys.Y })
                    Call(cs, "ProcessCmdKey", Message.Create(cs.treeSpriteAdv.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), Keys.Control | k);
                Assert.Equal(edited, Saved(cs));
                // After the redo, frame F, target of the last edit, is selected again.
                Assert.Same(s.Frames.Items[0].m_TreeNodeAdv, cs.treeSpriteAdv.SelectedNode);

                // Two selections in a row make a history of A then B for Back and Forward.
                cs.treeSpriteAdv.SelectedNode = a.m_TreeNodeAdv;
                cs.treeSpriteAdv.SelectedNode = b.m_TreeNodeAdv;
                Field<ToolStripButton>(cs, "tsbNavigateBackward").PerformClick();
                Assert.Same(a.m_TreeNodeAdv, cs.treeSpriteAdv.SelectedNode);
                Field<ToolStripButton>(cs, "tsbNavigateForward").PerformClick();
                Assert.Same(b.m_TreeNodeAdv, cs.treeSpriteAdv.SelectedNode);
            }
        }

        [Fact] // J15, property grid: looked up by the descriptor's Name ("エクスポート" is ExportName)
        public void GridEditOfADisplayNamedPropertyIsUndone()
        {
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Open(wnd);
                ModuleUI a = (ModuleUI)cs.Sprite.Modules.Items[0];
                cs.treeSpriteAdv.SelectedNode = a.m_TreeNodeAdv;
                // Climbs from the selected row to the grid's root, so every category can be
                // searched.
                GridItem root = cs.propertyGrid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                // The rows under each category, matched by the label the grid shows.
                GridItem item = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == "エクスポート");
                cs.propertyGrid.SelectedGridItem = item;
                // The value is set through the descriptor and the handler called directly with old
                // value false, as the grid reports an edit.
                item.PropertyDescriptor.SetValue(a, true);
                Call(cs, "propertyGrid_PropertyValueChanged", cs.propertyGrid, new PropertyValueChangedEventArgs(item, false));
                GridItem next = cs.propertyGrid.SelectedGridItem; // the row the grid selects after an edit, with no selection event under Mono
                // A second edit on the row now selected, so two undo steps are recorded.
                next.PropertyDescriptor.SetValue(a, "edited");
                Call(cs, "propertyGrid_PropertyValueChanged", cs.propertyGrid, new PropertyValueChangedEventArgs(next, null));

                DialogTests.Item(wnd.MainMenuStrip.Items, "Undo").PerformClick();
                // The first Undo reverts only the second edit; ExportName stays true.
                Assert.NotEqual("edited", next.PropertyDescriptor.GetValue(a));
                Assert.True(a.ExportName);
                // The second Undo takes ExportName back to false, and Redo sets it again.
                DialogTests.Item(wnd.MainMenuStrip.Items, "Undo").PerformClick();
                Assert.False(a.ExportName);
                DialogTests.Item(wnd.MainMenuStrip.Items, "Redo").PerformClick();
                Assert.True(a.ExportName);
            }
        }
    }
}
