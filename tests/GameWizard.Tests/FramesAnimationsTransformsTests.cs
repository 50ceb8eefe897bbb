/*
 * Drives frame, animation and transform editing through ChildSprite's private controls and
 * handlers, reached by reflection via Editor.Field and Editor.Call. Each test gets a new main
 * window with one editor holding a 40x20 image whose top-left 10x10 is red, modules m0 at (0, 0)
 * 10x10 and m1 at (20, 0) 8x16, and zoom 2; Dispose closes the window and deletes the image.
 * Screen maps world points to canvas pixels through the sprite's origin and zoom, and Mouse, Drag
 * and Drop feed synthetic events to the handlers. Other tests check link geometry, bounding boxes,
 * matrices and animation ticks directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI;
using GameWizard.Utils;
using Xunit;

namespace GameWizard.Tests
{
    // J10 frames, J11 animations, J13 transforms: driven through the editor's own menu items, buttons and handlers.
    public class FramesAnimationsTransformsTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string m_sPng = Path.Combine(Path.GetTempPath(), "gwframes" + Guid.NewGuid().ToString("N") + ".png");
        /// <summary>
        /// Field initializers run before the constructor body, so the window already exists when
        /// the constructor calls Editor.New.
        /// </summary>
        readonly MainWnd m_Wnd = Editor.Start();
        readonly ChildSprite cs;
        readonly SpriteUI.SpriteUI s;
        readonly ModuleUI m0, m1;

        public FramesAnimationsTransformsTests()
        {
            using (Bitmap b = new Bitmap(40, 20, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.FillRectangle(Brushes.Red, 0, 0, 10, 10);
                b.Save(m_sPng, ImageFormat.Png);
            }
            cs = Editor.New(m_Wnd);
            s = cs.Sprite;
            // The image is added first, since both modules are generated on image 0.
            s.AddImage(m_sPng);
            m0 = s.GenerateModule(new Rectangle(0, 0, 10, 10), 0);
            m1 = s.GenerateModule(new Rectangle(20, 0, 8, 16), 0);
            // At zoom 2 each world unit spans two canvas pixels, so a mix-up of world and screen
            // coordinates shows in the results.
            s.Zoom = 2;
        }

        public void Dispose()
        {
            m_Wnd.Dispose();
            File.Delete(m_sPng);
        }

        T Get<T>(string name)
        {
            return Editor.Field<T>(cs, name);
        }

        void Call(string name, params object[] args)
        {
            Editor.Call(cs, name, args);
        }

        void Click(string item)
        {
            Get<ToolStripItem>(item).PerformClick();
        }

        void Select(params EntityUI[] items)
        {
            cs.treeSpriteAdv.SelectNodes(Array.ConvertAll(items, i => i.m_TreeNodeAdv));
        }

        Point Screen(float x, float y)
        {
            // World (5, 5) at zoom 2 becomes (ox + 10, oy + 10); the int cast truncates any
            // fraction.
            return new Point((int)(s.ox + x * s.Zoom), (int)(s.oy + y * s.Zoom));
        }

        void Mouse(string what, Point p)
        {
            Call("pictureBoxBackBuffer_Mouse" + what, cs.pictureBoxBackBuffer, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        void Drag(Point from, Point to)
        {
            Mouse("Down", from);
            // A midway move first, so the handler sees motion before the pointer reaches the end.
            Mouse("Move", new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Mouse("Move", to);
            Mouse("Up", to);
        }

        // what a drop of the selected tree nodes onto the lower half of target's node does
        void Drop(EntityUI target)
        {
            // The node is scrolled into view so its bounds are on screen; the point 2 pixels above
            // its bottom edge lies in its lower half.
            target.m_TreeNodeAdv.EnsureVisible();
            Rectangle r = cs.treeSpriteAdv.GetNodeBounds(target.m_TreeNodeAdv);
            Point p = cs.treeSpriteAdv.PointToScreen(new Point(r.X + 4, r.Bottom - 2));
            DragEventArgs e = new DragEventArgs(null, 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.None);
            // DragOver runs before DragDrop with the same args, in the order of a real drag.
            Call("treeSpriteAdv_DragOver", cs.treeSpriteAdv, e);
            Call("treeSpriteAdv_DragDrop", cs.treeSpriteAdv, e);
        }

        // a canvas context menu opened with the pointer at world point (x, y)
        ToolStripMenuItem WhereIsUsed(string opening, string item, float x, float y)
        {
            // The Opening handler gets no location, so the real cursor is placed over (x, y)
            // first.
            Editor.Pointer(cs.pictureBoxBackBuffer.PointToScreen(Screen(x, y)));
            Call(opening, null, new CancelEventArgs());
            return Get<ToolStripMenuItem>(item);
        }

        FrameUI FrameWithLink(int x, int y)
        {
            // Index Frames.Count appends the frame after the existing ones.
            FrameUI f = s.GenerateFrame(s.Frames.Count);
            ModuleLinkUI l = s.GenerateModuleLink(f, m0, 0);
            l.X = x;
            l.Y = y;
            return f;
        }

        [Fact] // J10
        public void FramesGetLinksFromMenusTreeAndMouse()
        {
            Select(s.Frames);
            Click("tsmiNewFrame");
            FrameUI frame = (FrameUI)s.Frames.Items[0];
            Click("tsmiPBAddFrameModuleLink"); // canvas menu Add ModuleLink: a link to the first module
            ModuleLinkUI link = (ModuleLinkUI)frame.Items[0];
            // The new link points to m0 and takes its 10 by 10 size.
            Assert.Equal(new[] { m0.Id, 10, 10 }, new[] { link.ModuleID, link.Width, link.Height });

            Select(m1);
            Drop(frame);
            Assert.Equal(m1.Id, ((ModuleLinkUI)frame.Items[1]).ModuleID);
            Assert.Equal(2, frame.Entity.Items.Count);

            Select(m0, m1);
            // One frame per selected module: 1 + 2 makes three, the third holding m1.
            Click("createAFrameForEachModuleToolStripMenuItem");
            Assert.Equal(3, s.Frames.Count);
            Assert.Equal(m1.Id, ((ModuleLinkUI)s.Frames.Items[2].Items[0]).ModuleID);

            Select(frame); // the module strip's menu, beside the thumbs and over module 1's thumb
            ToolStripItem generate = Get<ToolStripItem>("generateAFrameFromThisModuleToolStripMenuItem");
            Control thumbs = s.Modules.ThumbsControl;
            // The strip's bottom-right corner is beside the thumbs, so with no module under the
            // pointer the item is disabled.
            Editor.Pointer(thumbs.PointToScreen(new Point(thumbs.Width - 1, thumbs.Height - 1)));
            Call("cmsModules_Opening", null, new CancelEventArgs());
            Assert.False(generate.Enabled);
            Editor.Pointer(thumbs.Controls[1].PointToScreen(new Point(5, 5)));
            Call("cmsModules_Opening", null, new CancelEventArgs());
            generate.PerformClick();
            Assert.Equal(m1.Id, ((ModuleLinkUI)s.Frames.Items[3].Items[0]).ModuleID);

            Select(link);
            // The drag moves 20 right and 10 down in world units, taking the link from (0, 0) to
            // (20, 10).
            Drag(Screen(5, 5), Screen(25, 15)); // the link follows the pointer
            Assert.Equal(new Point(20, 10), new Point(link.X, link.Y));

            Select(m0);
            ToolStripMenuItem used = WhereIsUsed("cmsPBModules_Opening", "whereIsIusedToolStripMenuItem1", 5, 5);
            // Frames 0 and 1 link m0, while frames 2 and 3 link m1.
            Assert.Equal(2, used.DropDownItems.Count); // frame 0 and frame 1 use module 0
            used.DropDownItems[1].PerformClick();
            Assert.Same(s.Frames.Items[1].Items[0], s.selectedItem);

            EntityUI third = s.Frames.Items[2], last = s.Frames.Items[3];
            s.Frames.pbThumbs_Click(s.Frames.ThumbsControl.Controls[3], EventArgs.Empty); // the frame strip: the last frame's thumb, then the first frame deleted
            s.RemoveItem(frame);
            Control[] boxes = s.Frames.ThumbsControl.Controls.Cast<Control>().ToArray();
            // After frame 0 is removed three thumbs remain, and the last one's left edge shows no
            // empty slot before it.
            Assert.True(boxes.Length == 3 && boxes[2].Left < 3 * boxes[2].Width, "no gap in the thumb strip");
            Assert.Same(last, s.Frames.GetFrameBySelectedThumb());
            s.RemoveItem(last); // the selected frame deleted: the one before it is selected
            Assert.Same(third, s.Frames.GetFrameBySelectedThumb());
        }

        [Fact] // J11
        public void AnimationsGetFrameLinksAndPlayAtTheChosenRate()
        {
            FrameUI f0 = FrameWithLink(0, 0), f1 = FrameWithLink(3, 3);
            Select(s.Animations);
            Click("tsmiNewAnimation");
            AnimationUI anim = (AnimationUI)s.Animations.Items[0];
            // tsbAdd gives the new animation its first frame link, which points at f0 as the check
            // below shows.
            Click("tsbAdd");
            Select(f1);
            Drop(anim);
            Assert.Equal(new[] { f0.Id, f1.Id }, new[] { ((FrameLinkUI)anim.Items[0]).FrameID, ((FrameLinkUI)anim.Items[1]).FrameID });

            Select(f1);
            ToolStripMenuItem used = WhereIsUsed("cmsPBFrames_Opening", "tsmiPBFrameWhereIsUsed", 5, 5);
            used.DropDownItems[0].PerformClick();
            Assert.Same(anim.Items[1], s.selectedItem);

            Timer timer = Get<Timer>("timerAnimation");
            Click("tsmiFPS2");
            // 2 FPS is 1000 / 2 = 500 ms per tick; 4 FPS below gives 250 ms.
            Assert.Equal(500, timer.Interval);
            ToolStripTextBox custom = Get<ToolStripTextBox>("tstbFPS");
            custom.Text = "4";
            typeof(ToolStripControlHost).GetMethod("OnKeyUp", Any).Invoke(custom, new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Equal(250, timer.Interval);
            Assert.Equal("4 FPS", Get<ToolStripItem>("tsmiFPSCurrent").Text);
            custom.Text = "5"; // the KeyDown of a Return applies nothing more
            typeof(ToolStripControlHost).GetMethod("OnKeyDown", Any).Invoke(custom, new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Equal(250, timer.Interval);

            Select(anim);
            Click("tsbPlay");
            FieldInfo current = typeof(AnimationUI).GetField("currentFrame", Any);
            int[] shown = new int[3];
            for (int i = 0; i < 3; i++)
            {
                Call("timer_Tick", null, EventArgs.Empty);
                shown[i] = (int)current.GetValue(anim);
            }
            // Ticks are driven by hand: from link 0 they step to 1, wrap to 0, then to 1.
            Assert.Equal(new[] { 1, 0, 1 }, shown);
            Click("tsbPlay");
            Call("timer_Tick", null, EventArgs.Empty);
            // Play toggled off, a tick leaves the current link at 1.
            Assert.Equal(1, current.GetValue(anim));

            int changes = 0;
            anim.ParametersChanged += sender => changes++;
            s.RemoveItem(anim.Items[1]); // told, and still told of the next change
            ((FrameLinkUI)anim.Items[0]).X = 1;
            // One notification for the removed link and one for the X change.
            Assert.Equal(2, changes);
        }

        [Fact] // J13
        public void ToolbarTransformsAndTheRotateTool()
        {
            FrameUI frame = FrameWithLink(5, 0);
            ModuleLinkUI link = (ModuleLinkUI)frame.Items[0];
            Select(frame);
            Click("flipHtoolStripButton");
            // The horizontal flip mirrors across the frame's x = 0: X 5 becomes -5 and the width
            // 10 becomes -10.
            Assert.Equal(new[] { -5, -10 }, new[] { link.X, link.Width });
            Click("rotateLefttoolStripButton");
            // Rotating left takes (-5, 0) to (0, -5) and sets the angle to 90.
            Assert.Equal(new object[] { 0, -5, 90f }, new object[] { link.X, link.Y, link.Angle });
            RectangleF before = frame.GetBBox();
            Click("flipV2ToolStripButton"); // second set: the frame keeps its place
            // The second flip set keeps the frame's box, negates the height to -10 and turns the
            // angle to 270.
            Assert.Equal(new object[] { before, -10, 270f }, new object[] { frame.GetBBox(), link.Height, link.Angle });

            Select(link);
            Click("tsbCenterEntity");
            // Centering puts the 10 by 10 link's box around its frame's origin.
            Assert.Equal(new RectangleF(-5, -5, 10, 10), link.GetBBoxWithTransforms());

            Get<ToolStripMenuItem>("tsmiRotate").PerformClick();
            // On screen y grows downward, so a pointer moved from right of the origin to above it
            // gives 270.
            Drag(Screen(link.X + 10, link.Y), Screen(link.X, link.Y - 10)); // the angle from the link's origin to the pointer
            Assert.Equal(270f, link.Angle);
            Drag(Screen(link.X + 10, link.Y), Screen(link.X, link.Y)); // the pointer onto the origin itself: angle 0, no crash
            Assert.Equal(0f, link.Angle);
        }

        [Fact]
        public void LinksMoveInTheirParentsSpaceAtAnyZoom()
        {
            FrameUI frame = FrameWithLink(4, 0);
            ModuleLinkUI ml = (ModuleLinkUI)frame.Items[0];
            AnimationUI anim = s.GenerateAnimation(0);
            FrameLinkUI fl = s.GenerateFrameLink(anim, 0);
            s.Zoom = 4;
            foreach (EntityUI link in new EntityUI[] { ml, fl })
            {
                Point a = Screen(10, 10), b = Screen(14, 8), c = Screen(17, 12);
                link.StartMoving(ref a);
                link.Move(ref b);
                link.EndMoving(ref c);
            }
            // Both moves span (17, 12) minus (10, 10), which is (7, 2) in world units at zoom 4:
            // the module link goes from (4, 0) to (11, 2), the frame link from (0, 0) to (7, 2).
            Assert.Equal(new Point(11, 2), new Point(ml.X, ml.Y));
            Assert.Equal(new Point(7, 2), new Point(fl.X, fl.Y));
        }

        [Fact]
        public void BoundingBoxesFollowAngleAndFlip()
        {
            ModuleLinkUI link = (ModuleLinkUI)FrameWithLink(10, 20).Items[0];
            link.Width = 30;
            link.Angle = 90;
            // Turned 90 about its origin (10, 20), the 30 by 10 link spans x 0 to 10 and y 20 to
            // 50.
            Assert.Equal(new RectangleF(0, 20, 10, 30), link.GetBBoxWithTransforms());
            link.Angle = 0;
            link.TransformFlip(true, false);
            // Flipped, the width becomes -30, so the box reaches from x 10 back to -20.
            Assert.Equal(new RectangleF(-20, 20, 30, 10), link.GetBBoxWithTransforms());
            link.TransformFlip2(true, false);
            Assert.Equal(new RectangleF(-20, 20, 30, 10), link.GetBBoxWithTransforms());
        }

        [Fact]
        public void FramesAndAnimationsTurnTheirLinksBothWays()
        {
            FrameUI frame = FrameWithLink(7, 2);
            ModuleLinkUI ml = (ModuleLinkUI)frame.Items[0];
            AnimationUI anim = s.GenerateAnimation(0);
            FrameLinkUI fl = s.GenerateFrameLink(anim, 0);
            fl.X = 7;
            fl.Y = 2;
            frame.TransformRotate(-90);
            anim.TransformRotate(-90);
            // Turning -90 takes (7, 2) to (2, -7) and gives the link angle 270.
            Assert.Equal(new object[] { 2, -7, 270f }, new object[] { ml.X, ml.Y, ml.Angle });
            Assert.Equal(new object[] { 2, -7, 270f }, new object[] { fl.X, fl.Y, fl.Angle });
            foreach (EntityUI link in new EntityUI[] { ml, fl }) // what a link's transforms do to a matrix, its revert undoes
            {
                Matrix2D m = new Matrix2D();
                link.ApplyTransforms(ref m, eTransforms.Translate | eTransforms.Rotate);
                link.RevertTransforms(ref m, eTransforms.Translate | eTransforms.Rotate);
                // Rounded to 6 places, the matrix is back to identity.
                Assert.Equal(new double[] { 1, 0, 0, 1, 0, 0 }, m.Elements.Select(e => Math.Round(e, 6)));
            }
            anim.TransformRotate(90);
            anim.TransformFlip(false, true);
            // Turning back restores (7, 2) at angle 0, and the vertical flip then negates y to -2.
            Assert.Equal(new object[] { 7, -2, 0f }, new object[] { fl.X, fl.Y, fl.Angle });

            RectangleF before = frame.GetBBox();
            frame.TransformRotate2(90);
            Assert.Equal(before.Location, frame.GetBBox().Location);
        }

        [Fact]
        public void EachFrameLinkShowsForItsTimeInTicks()
        {
            FrameWithLink(0, 0);
            AnimationUI anim = s.GenerateAnimation(0);
            s.GenerateFrameLink(anim, 0).Time = 2;
            s.GenerateFrameLink(anim, 1).Time = 1;
            FieldInfo current = typeof(AnimationUI).GetField("currentFrame", Any);
            string seq = "";
            for (int i = 0; i < 6; i++)
            {
                anim.Update();
                seq += current.GetValue(anim);
            }
            // The ticks repeat every 2 + 1 = 3; read cyclically, link 0 shows for two ticks in a
            // row and link 1 for one.
            Assert.Equal("010010", seq);
        }
    }
}
