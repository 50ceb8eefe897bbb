/*
 * Drives a whole sprite editor window by calling its private event handlers by name, then checks
 * the sprite model behind it. Png builds images in a private temp folder and adds them to the
 * sprite. Select moves the tree selection, and Mouse turns sprite pixels into screen points before
 * raising mouse handlers. Answer arms a timer ahead of a handler so that its modal confirmation
 * box closes without a user. Dispose closes the window and removes the folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GameWizard.SpriteUI;
using Xunit;

namespace GameWizard.Tests
{
    // J5-J9 in an editor opened by File > New: images, view modes, modules, wand and finder, split and merge.
    public class ImagesModulesTests : IDisposable
    {
        readonly string m_sDir = Path.Combine(Path.GetTempPath(), "gwimg" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so the window already exists when
        /// the constructor opens the new sprite editor in it.
        /// </summary>
        readonly MainWnd m_Wnd = Editor.Start();
        readonly ChildSprite m_Cs;
        readonly SpriteUI.SpriteUI m_S;

        public ImagesModulesTests()
        {
            Directory.CreateDirectory(m_sDir);
            m_Cs = Editor.New(m_Wnd);
            m_S = m_Cs.Sprite;
        }

        public void Dispose()
        {
            m_Wnd.Dispose();
            Directory.Delete(m_sDir, true);
        }

        static readonly Color Faint = Color.FromArgb(10, 255, 255, 255);

        // A transparent PNG with opaque red rectangles; the last one is near-transparent when faint is set.
        string Png(string name, bool faint, params int[] r)
        {
            string path = Path.Combine(m_sDir, name + ".png");
            using (Bitmap b = new Bitmap(40, 30, PixelFormat.Format32bppArgb))
            {
                // r holds rectangles as groups of four (x, y, width, height); when faint is true,
                // only the last group gets the faint colour.
                for (int k = 0; k < r.Length; k += 4)
                    for (int y = r[k + 1]; y < r[k + 1] + r[k + 3]; y++)
                        for (int x = r[k]; x < r[k] + r[k + 2]; x++)
                            b.SetPixel(x, y, faint && k == r.Length - 4 ? Faint : Color.Red);
                b.Save(path, ImageFormat.Png);
            }
            m_S.AddImage(path);
            return path;
        }

        object Field(string name)
        {
            return Editor.Field<object>(m_Cs, name);
        }

        void Do(string handler, EventArgs e = null)
        {
            // DoEvents runs the repaints and other messages the handler queued before the test
            // asserts.
            Editor.Call(m_Cs, handler, null, e ?? EventArgs.Empty);
            Application.DoEvents();
        }

        // The confirmation box that the next handler shows gets this answer, once it stands over the covered control if one is given.
        static void Answer(DialogResult r, Control covered = null)
        {
            // The handler that shows the box blocks in its modal loop, so only a timer started
            // beforehand can act on the box; it keeps ticking until a modal form is open.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null)
                    return;
                if (covered != null)
                {
                    box.Location = covered.PointToScreen(Point.Empty); // the control gets an expose as the box goes
                    // Clearing covered leaves the answer to the next tick, so the covered control
                    // repaints before the box closes.
                    covered = null;
                    return;
                }
                t.Stop();
                box.DialogResult = r;
            };
            t.Start();
        }

        void Mouse(string handler, MouseButtons b, int x, int y)
        {
            Point p = new Point(x, y);
            // Converts with all view transforms, so callers pass sprite pixels rather than screen
            // pixels.
            p = m_S.PointToScreen(ref p, SpriteModel.eTransforms.All);
            Do(handler, new MouseEventArgs(b, 1, p.X, p.Y, 0));
        }

        void Select(EntityUI e)
        {
            m_Cs.treeSpriteAdv.SelectedNode = e.m_TreeNodeAdv;
            Application.DoEvents();
        }

        Rectangle[] Regions()
        {
            return m_S.Entity.m_Modules.Items.Select(m => m.m_Region).ToArray();
        }

        static Rectangle R(int x, int y, int w, int h)
        {
            return new Rectangle(x, y, w, h);
        }

        [Fact] // J5
        public void MovingAndDeletingImagesKeepsModulesOnTheirOwnImage()
        {
            // Three images each get a module on the same rectangle, so after a move or delete the
            // modules' image ids show whether each module followed its image.
            string[] files = { Png("a", false, 1, 1, 6, 6), Png("b", false, 1, 1, 6, 6), Png("c", false, 1, 1, 6, 6) };
            for (int i = 0; i < 3; i++)
                m_S.GenerateModule(R(1, 1, 6, 6), i);
            Select(m_S.SpriteImages.Items[2]);
            m_S.SelectedImageIndex = 2;

            // Moving image 2 left swaps it with image 1; the module ids swap with them, and the
            // selection follows to index 1.
            Do("moveLeftToolStripMenuItem_Click");
            Assert.Equal(new[] { files[0], files[2], files[1] }, m_S.Entity.m_SpriteImages.Items.Select(i => i.m_sImagePath));
            Assert.Equal(new[] { 0, 2, 1 }, m_S.Entity.m_Modules.Items.Select(m => m.m_nImageId));
            Assert.Equal(1, m_S.SelectedImageIndex);

            // The box is first placed over the thumb that the delete removes, so that thumb
            // repaints while it goes.
            Answer(DialogResult.Yes, m_S.SpriteImages.ThumbsControl.Controls[2]);
            Do("deleteImageToolStripMenuItem_Click");
            Assert.False(m_Wnd.IsDisposed); // the paint of the thumb that went does not end the program
            Assert.Equal(new[] { files[0], files[1] }, m_S.Entity.m_SpriteImages.Items.Select(i => i.m_sImagePath));
            Assert.Equal(new[] { 0, 1 }, m_S.Entity.m_Modules.Items.Select(m => m.m_nImageId));
            Control[] thumbs = m_S.SpriteImages.ThumbsControl.Controls.Cast<Control>().ToArray();
            // The remaining second thumb must sit in the freed slot, less than two thumb widths
            // from the strip's left edge.
            Assert.True(thumbs.Length == 2 && thumbs[1].Left < 2 * thumbs[1].Width, "no gap in the thumb strip");

            Select(m_S.SpriteImages.Items[1]);
            Do("tsbUp_Click");
            Assert.Equal(new[] { files[1], files[0] }, m_S.Entity.m_SpriteImages.Items.Select(i => i.m_sImagePath));
            Assert.Equal(new[] { 1, 0 }, m_S.Entity.m_Modules.Items.Select(m => m.m_nImageId));

            Select(m_S.SpriteImages); // the Images root shows the current image on the canvas
            Point p = new Point(3, 3);
            p = m_S.PointToScreen(ref p, SpriteModel.eTransforms.All);
            using (Bitmap b = new Bitmap(p.X + 8, p.Y + 8))
            {
                using (Graphics g = Graphics.FromImage(b))
                    m_S.Paint(g, eTreeRootType.Images);
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(p.X, p.Y).ToArgb());
            }
        }

        [Fact] // J6
        public void ViewModesChangeTheImageAndTruncationMakesFaintPixelsBackground()
        {
            Png("a", true, 1, 1, 6, 6, 10, 10, 6, 6);
            Select(m_S.Modules);
            Do("tsmiWhiteWithAlfa_Click");
            Assert.Equal(Color.White.ToArgb(), (m_S.SelectedImage.Image as Bitmap).GetPixel(3, 3).ToArgb());

            Do("tsmiNormalTruncated_Click");
            Assert.Equal(0, (m_S.SelectedImage.Image as Bitmap).GetPixel(12, 12).ToArgb());
            ((ToolStripButton)Field("tsbWand")).Checked = true;
            Mouse("pictureBoxBackBuffer_MouseDown", MouseButtons.Left, 12, 12);
            // Under truncation the faint square at (10,10) counts as background, so the wand on it
            // makes no module.
            Assert.Empty(Regions());

            ((ToolStripTextBox)Field("tstbDepth")).Text = "1";
            Do("tstbDepth_KeyDown", new KeyEventArgs(Keys.Enter));
            Mouse("pictureBoxBackBuffer_MouseDown", MouseButtons.Left, 12, 12);
            Assert.Equal(new[] { R(10, 10, 6, 6) }, Regions());
        }

        [Fact] // J7
        public void ModulesAreMadeEditedMovedWithMouseAndKeysAndPickedByRightClick()
        {
            Png("a", false, 1, 1, 6, 6);
            m_S.Zoom = 1; // the default view: an arrow key moves one screen pixel
            m_S.ox = m_S.oy = 100;
            Select(m_S.Modules);
            Do("tsmiAddModule_Click");
            ModuleUI m = (ModuleUI)m_S.Modules.Items[0];
            Assert.Same(m, m_S.selectedItem);
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(m);
            props["X"].SetValue(m, 2);
            props["Y"].SetValue(m, 3);
            props["Width"].SetValue(m, 10);
            props["Height"].SetValue(m, 8);
            Assert.Equal(R(2, 3, 10, 8), m.Region);

            // Pressing at (7,7) inside the module and releasing at (11,9) moves it by (4,2), so
            // (2,3) becomes (6,5).
            Mouse("pictureBoxBackBuffer_MouseDown", MouseButtons.Left, 7, 7);
            Mouse("pictureBoxBackBuffer_MouseMove", MouseButtons.Left, 11, 9);
            Mouse("pictureBoxBackBuffer_MouseUp", MouseButtons.Left, 11, 9);
            Assert.Equal(R(6, 5, 10, 8), m.Region);
            // Left moves x by -1 and Down moves y by +1, giving (5,6).
            Do("pictureBoxBackBuffer_KeyDown", new KeyEventArgs(Keys.Left));
            Do("pictureBoxBackBuffer_KeyDown", new KeyEventArgs(Keys.Down));
            Assert.Equal(R(5, 6, 10, 8), m.Region);

            Do("tsbInsert_Click");
            ModuleUI other = (ModuleUI)m_S.Modules.Items[1];
            Assert.Same(other, m_S.selectedItem);
            other.Region = R(20, 20, 5, 5);
            // The right click at (7,8) falls inside m (x 5-14, y 6-13) and outside other, so it
            // selects m.
            Mouse("pictureBoxBackBuffer_MouseDown", MouseButtons.Right, 7, 8);
            Assert.Same(m, m_S.selectedItem);
            // (15,14) is m's bottom-right corner (5+10, 6+8), so dragging it to (18,16) resizes m
            // by (3,2) to 13x10 without moving it.
            Mouse("pictureBoxBackBuffer_MouseDown", MouseButtons.Left, 15, 14);
            Mouse("pictureBoxBackBuffer_MouseMove", MouseButtons.Left, 18, 16);
            Mouse("pictureBoxBackBuffer_MouseUp", MouseButtons.Left, 18, 16);
            Assert.Equal(R(5, 6, 13, 10), m.Region);

            Select(m_S.GenerateFrame(0)); // the module strip: delete the last module from its thumb's menu
            m_S.Modules.pbThumbs_Click(m_S.Modules.ThumbsControl.Controls[1], EventArgs.Empty);
            Answer(DialogResult.Yes, m_S.Modules.ThumbsControl.Controls[1]);
            Do("tsmiDeleteModule_Click");
            Assert.Equal(new[] { m }, m_S.Modules.Items);
            Assert.False(m_Wnd.IsDisposed);

            ModuleUI last = m_S.GenerateModule(R(20, 20, 5, 5), 0); // its thumb is the selected one
            Select(m);
            Answer(DialogResult.Yes);
            Do("tsbDelete_Click"); // the module before it goes, from the tree
            // The thumb selection must still resolve to last after the module ahead of it is
            // removed.
            Assert.Same(last, m_S.Modules.GetModuleBySelectedThumb());
        }

        [Fact] // J8
        public void WandAndFinderOutlineEachShapeWithBothMethods()
        {
            // Image a has 6x6 at (1,1), two 5x5 squares at (9,2) and (14,7) that touch only at a
            // corner, 3x3 at (30,20), and a faint 8x8 at (2,15); image b has one 7x9 block.
            Png("a", true, 1, 1, 6, 6, 9, 2, 5, 5, 14, 7, 5, 5, 30, 20, 3, 3, 2, 15, 8, 8);
            Png("b", false, 3, 4, 7, 9);
            Select(m_S.Modules);
            Do("tsbFindAllModulesInAllImages_Click");
            // The corner-touching squares come back as one 10x10 region; the 3x3 square is not in
            // the list, and the faint square is.
            Assert.Equal(new[] { R(1, 1, 6, 6), R(9, 2, 10, 10), R(2, 15, 8, 8), R(3, 4, 7, 9) }, Regions());
            Assert.Equal(new[] { 0, 0, 0, 1 }, m_S.Entity.m_Modules.Items.Select(m => m.m_nImageId));

            foreach (EntityUI m in m_S.Modules.Items.ToArray())
                m_S.RemoveItem(m);
            Select(m_S.Modules);
            m_S.SelectedImageIndex = 0;
            Do("tsmiEnergyMethod_Click");
            Do("tsbFindAllModules_Click");
            // The energy method on image 0 alone returns only the two opaque shapes, without the
            // faint square.
            Assert.Equal(new[] { R(1, 1, 6, 6), R(9, 2, 10, 10) }, Regions());

            m_S.RemoveItem(m_S.Modules.Items[1]);
            ((ToolStripButton)Field("tsbWand")).Checked = true;
            // (16,9) lies in the (14,7) square; the wand follows the corner link and outlines the
            // same 10x10 shape as the finder.
            Mouse("pictureBoxBackBuffer_MouseDown", MouseButtons.Left, 16, 9);
            Assert.Equal(new[] { R(1, 1, 6, 6), R(9, 2, 10, 10) }, Regions());
        }

        [Fact] // J9
        public void SplitMergeAndOptimalSplitCutModulesAlongTheShapes()
        {
            Png("a", false, 2, 2, 8, 6, 20, 12, 6, 10);
            Select(m_S.GenerateModule(R(2, 2, 8, 6), 0));
            // The horizontal split halves the width (8 into 4 and 4); the vertical split then
            // halves each height (6 into 3 and 3).
            Do("tsmiSplitH_Click");
            Assert.Equal(new[] { R(2, 2, 4, 6), R(6, 2, 4, 6) }, Regions());
            m_Cs.treeSpriteAdv.SelectNodes(m_S.Modules.Items.Select(m => m.m_TreeNodeAdv));
            Do("tsmiPBSplitV_Click");
            Assert.Equal(new[] { R(2, 2, 4, 3), R(2, 5, 4, 3), R(6, 2, 4, 3), R(6, 5, 4, 3) }, Regions());
            m_Cs.treeSpriteAdv.SelectNodes(m_S.Modules.Items.Select(m => m.m_TreeNodeAdv));
            Answer(DialogResult.Yes);
            Do("tsmiMerge_Click");
            Assert.Equal(new[] { R(2, 2, 8, 6) }, Regions());

            ((ModuleUI)m_S.Modules.Items[0]).Region = R(2, 2, 24, 20);
            Do("tsmiOptimalSplit_Click");
            // The module now covers both shapes (x 2-25, y 2-21). The split keeps a full-width
            // band of rows 2-7 with the first shape, and a piece at x 20-25, y 8-21 with the
            // second shape.
            Assert.Equal(new[] { R(2, 2, 24, 6), R(20, 8, 6, 14) }, Regions());
            Bitmap img = (Bitmap)m_S.SelectedImage.Image;
            // The cuts leave the image unchanged: (0,0) stays transparent and (3,3) stays red.
            Assert.Equal(new[] { 0, Color.Red.ToArgb() }, new[] { img.GetPixel(0, 0).ToArgb(), img.GetPixel(3, 3).ToArgb() });
        }
    }
}
