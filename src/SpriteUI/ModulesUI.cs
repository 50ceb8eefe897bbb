/*
 * Presents a layer's modules in the editor. It keeps the UI list of ModuleUI items in step with
 * the model Modules entity and shows one square thumbnail per module in a horizontally scrolling
 * panel. It also forwards moving, cursor and scaling calls to the modules that are selected and
 * belong to the currently selected image. The thumbs list runs parallel to Items by index, so
 * thumbnail paint, click and double-click find their module through thumbs.IndexOf. ScaleTest must
 * run before StartScaling, Scale and EndScaling, because it records the module those three calls
 * are passed to.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Collections.Generic;

using GameWizard.Debug;
using GameWizard.SpriteModel;
using GameWizard.Utils;

namespace GameWizard.SpriteUI
{
    public class ModulesUI : EntityUI
    {
        /// <summary>
        /// Module found by the last ScaleTest that returned a direction. The three scaling calls
        /// forward to it, and ScaleTest clears its direction before testing again. It stays null
        /// until a ScaleTest finds a hit, so scaling needs such a hit first.
        /// </summary>
        private ModuleUI scalingModule;
        /// <summary>
        /// Typed view of the base entity field; the as-cast makes the getter yield null when the
        /// stored entity is not a Modules instance.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Modules Entity
        {
            get { return entity as Modules; }
            set
            {
                entity = value;
            }
        }
        public override System.Drawing.Image Icon
        {
            get
            {
                return m_Icon;
            }
            set
            {
                m_Icon = value;
            }
        }

        /// <summary>
        /// Scrolling strip that holds the thumbnail boxes; a change in its size triggers a relayout
        /// of the boxes.
        /// </summary>
        public Panel ThumbsControl;
        /// <summary>
        /// One PictureBox per module, in the same order as Items, so a box's index in this list is
        /// its module's index.
        /// </summary>
        private List<PictureBox> thumbs = new List<PictureBox>();
        /// <summary>
        /// Box drawn with the blue selection overlay; null when no box is selected.
        /// </summary>
        private PictureBox selectedPictureBox;
        #region Constructor / Destructor
        /// <summary>
        /// The panel is built here so that ThumbsControl exists before any module is added.
        /// </summary>
        public ModulesUI()
        {
            EntityType = eTreeRootType.Modules;
            InitThumbs();
        }
        #endregion // Constructor / Destructor

        #region Module Manipulation methods
        /// <summary>
        /// Count as the position appends the module at the end.
        /// </summary>
        public void AddModule(ModuleUI mod)
        {
            AddModule(mod, Count);
        }
        /// <summary>
        /// Last thumbnail size seen by the SizeChanged handler; starting at -1 makes the first real
        /// size trigger a relayout.
        /// </summary>
        private int oldHeight = -1;
        /// <summary>
        /// The new box is always appended at the end of the strip. Boxes paint by index rather than
        /// by identity, so after an insert at pos each box still shows the module now at its index,
        /// and AddThumb then selects the box at the module's index, not necessarily the new one.
        /// </summary>
        public void AddModule(ModuleUI mod, int pos)
        {
            SpriteUI.InsertItem(this, mod, pos);
            mod.IsThumbDirty = true;
            AddThumb(mod.Index);
        }
        
        /// <summary>
        /// Removes all the modules from this layer that are using the input imageID.
        /// </summary>
        /// <param name="id">Input image ID</param>
        public void RemoveModuleByImageId(int id)
        {
            // The index advances only on a mismatch, so after a removal slot i is checked again
            // for whatever module now sits there; for example, with image ids [5, 5, 7] and id 5,
            // slot 0 is tested three times.
            for (int i = 0; i < Count;)
            {
                if ((Items[i] as ModuleUI).ImageId == id)
                {
                    SpriteUI.RemoveItem(Items[i]);
                }
                else
                {
                    i++;
                }
            }
        }
        /// <summary>
        /// switch the imageId1 with imageId2 for all modules.
        /// </summary>
        /// <param name="id1">first imageid</param>
        /// <param name="id2">second imageid</param>
        public void SwitchImageId(int id1, int id2)
        {
            // The else-if keeps a module just changed to id2 from being switched back in the same
            // pass; if id1 equals id2, every id stays as it was.
            foreach (ModuleUI module in Items)
            {
                if (module.ImageId == id1)
                {
                    module.ImageId = id2;
                }
                else if (module.ImageId == id2)
                {
                    module.ImageId = id1;
                }
            }
            ThumbsControl.Refresh();
        }
        /// <summary>
        /// Changes the modules whose imageID was oldImageId to newImageId.
        /// </summary>
        /// <param name="newImageId">new Image ID</param>
        /// <param name="oldImageId">old image ID</param>
        public void ChangeImageId(int newImageId, int oldImageId)
        {
            foreach (ModuleUI module in Items)
            {
                if (module.ImageId == oldImageId)
                {
                    module.ImageId = newImageId;
                }
            }
            ThumbsControl.Refresh();
        }
        /// <summary>
        /// A negative index means the item is not in the list, so nothing is touched.
        /// </summary>
        public override void RemoveItem(EntityUI ent)
        {
            if (ent.Index < 0)
            {
                return;
            }
            // Thumbnails paint by index, so removing any module only drops the final box. For
            // example, with boxes 0 to 3, box 3 selected and ent at index 1, the selection moves
            // to box 2, which paints that same module once the list shifts, and box 3 is disposed.
            if (ent.Index < thumbs.Count)
            {
                int selected = thumbs.IndexOf(selectedPictureBox);
                if (selectedPictureBox == thumbs[ent.Index])
                {
                    selectedPictureBox = null;
                }
                else if (selected > ent.Index) // the last box goes and the modules after ent move down one box: the selection moves with its module
                {
                    selectedPictureBox = thumbs[selected - 1];
                }
                thumbs[thumbs.Count - 1].Dispose(); // off the strip, and no paint already queued for it comes after
                thumbs.RemoveAt(thumbs.Count - 1);
            }
            // synchronize with the module entity
            Entity.Items.Remove((ent as ModuleUI).Entity);
            // remove the item here.
            base.RemoveItem(ent);
            // The repaint follows base.RemoveItem so that each remaining box draws the module that
            // has shifted into its index.
            ThumbsControl.Refresh();
        }
        /// <summary>
        /// Get the Module that contains the point and has the same imageId
        /// </summary>
        /// <param name="ScreenPoint">the point in screen coordinates</param>
        /// <param name="ImageId">The imageID associated with the module</param>
        /// <returns>The module that contains the point, if none of the modules contains
        /// the point it returns null</returns>
        public ModuleUI InEmptyArea(ref Point ScreenPoint, int ImageId)
        {
            // Returns the first module in Items order that belongs to ImageId and whose HitTest
            // reports a hit; null means the point lies on no module of that image.
            foreach (ModuleUI mod in Items)
            {
                if (mod.ImageId == ImageId && mod.HitTest(ref ScreenPoint) != null)
                {
                    return mod;
                }
            }
            return null;
        }
        /// <summary>
        /// Wraps the coordinates in a Point so the ref overload can be reused.
        /// </summary>
        public ModuleUI InEmptyArea(int x, int y, int ImageId)
        {
            Point ScreenPoint = new Point(x, y);
            return InEmptyArea(ref ScreenPoint, ImageId);
        }
        /// <summary>
        /// Same search as InEmptyArea, but each module is tested with HitTestWorldPoint instead of
        /// HitTest.
        /// </summary>
        public ModuleUI InEmptyAreaWP(ref Point wp, int ImageId)
        {
            foreach (ModuleUI mod in Items)
            {
                if (mod.ImageId == ImageId && mod.HitTestWorldPoint(ref wp) != null)
                {
                    return mod;
                }
            }
            return null;
        }
        public ModuleUI InEmptyAreaWP(int x, int y, int ImageId)
        {
            Point wp = new Point(x, y);
            return InEmptyAreaWP(ref wp, ImageId);
        }
        /// <summary>
        /// Checks if a selected module with the same imageId contains the point.
        /// </summary>
        /// <param name="ScreenPoint">the point in screen coordinates</param>
        /// <param name="ImageId">The imageID associated with the module</param>
        /// <returns>True if a selected module contains the point, otherwise false</returns>
        public bool InSelectedItems(ref Point ScreenPoint, int ImageId)
        {
            // Only modules that are flagged selected and belong to ImageId count.
            foreach (ModuleUI mod in Items)
            {
                if (mod.ImageId == ImageId && mod.m_bSelected && mod.HitTest(ref ScreenPoint) != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks if the input point is inside of any of the child modules.
        /// </summary>
        /// <param name="ScreenPoint">Input mouse's screen position</param>
        /// <returns>Returns the module contained</returns>
        public override EntityUI HitTestChildren(ref Point ScreenPoint)
        {
            // Uses the image selected in SpriteUI rather than a parameter, so only modules of that
            // image can be hit; the first match in Items order wins.
            foreach (ModuleUI mod in Items)
            {
                if (mod.ImageId == SpriteUI.SelectedImageIndex && mod.HitTest(ref ScreenPoint) != null)
                {
                    return mod;
                }
            }
            return null;
        }
        #endregion // Module Manipulation methods

        #region Mouse Input Messages
        /// <summary>
        /// Moving, cursor and scaling all act on the same set: modules that are selected and belong
        /// to SpriteUI.SelectedImageIndex.
        /// </summary>
        public override void StartMoving(ref Point p)
        {
            foreach (ModuleUI mod in Items)
            {
                if (mod.m_bSelected && mod.ImageId == SpriteUI.SelectedImageIndex)
                {
                    mod.StartMoving(ref p);
                }
            }
        }
        public override void EndMoving(ref Point p)
        {
            // End Moving
            foreach (ModuleUI mod in Items)
            {
                if (mod.m_bSelected && mod.ImageId == SpriteUI.SelectedImageIndex)
                {
                    mod.EndMoving(ref p);
                }
            }
        }
        public override void Move(ref Point p)
        {
            // A call at the same point as currentPoint moves nothing.
            if (currentPoint == p)
                return;
            foreach (ModuleUI mod in Items)
            {
                if (mod.m_bSelected && mod.ImageId == SpriteUI.SelectedImageIndex)
                {
                    mod.Move(ref p);
                }
            }
        }
        public override Cursor GetCursor(ref Point ScreenPoint)
        {
            foreach (ModuleUI mod in Items)
            {
                if (mod.m_bSelected && mod.ImageId == SpriteUI.SelectedImageIndex)
                {
                    Cursor tmpCursor = mod.GetCursor(ref ScreenPoint);
                    // The first selected module that asks for a non-default cursor decides;
                    // otherwise the base cursor is used.
                    if (tmpCursor != Cursors.Default)
                    {
                        return tmpCursor;
                    }
                }
            }
            return base.GetCursor(ref ScreenPoint);
        }
        public override eResizeDirection ScaleTest(ref Point ScreenPoint, Matrix2D matrix)
        {
            // A null matrix is replaced by a reset one, and each module is handed a clone rather
            // than the shared matrix.
            if (matrix == null)
            {
                matrix = new Matrix2D();
                matrix.Reset();
            }
            // Clears the direction left on the previous scaling module, so only a module found in
            // this pass carries a direction.
            if(scalingModule != null)
                scalingModule.m_eResizeDirection = eResizeDirection.None;
            foreach (ModuleUI mod in Items)
            {
                if (mod.m_bSelected && mod.ImageId == SpriteUI.SelectedImageIndex)
                {
                    eResizeDirection dir = mod.ScaleTest(ref ScreenPoint, matrix.Clone());
                    if (dir != eResizeDirection.None)
                    {
                        // Records the hit module so StartScaling, Scale and EndScaling forward to
                        // it.
                        scalingModule = mod;
                        scalingModule.m_eResizeDirection = dir;
                        return dir;
                    }
                }
            }
            // With no hit, scalingModule still points at the earlier module, whose direction is
            // now None.
            return eResizeDirection.None;
        }
        public override void StartScaling(ref Point screenPoint)
        {
            base.StartScaling(ref screenPoint);
            scalingModule.StartScaling(ref screenPoint);

        }
        public override void Scale(ref Point screenPoint)
        {
            base.Scale(ref screenPoint);
            scalingModule.Scale(ref screenPoint);
        }
        public override void EndScaling(ref Point screenPoint)
        {
            base.EndScaling(ref screenPoint);
            scalingModule.EndScaling(ref screenPoint);
        }
        #endregion // Mouse Input Messages
        /// <summary>
        /// Returns true if the icon was changed.
        /// </summary>
        /// <returns></returns>
        public override bool MakeIcon(bool cleanUp)
        {
            // Builds the icon through the base without clean-up and reports a change on every
            // call.
            base.MakeIcon(false);
            return true;
        }
        #region ThumbImage
        public override int GetThumbSize()
        {
            // The thumbnail side is the panel height less THUMB_SPACE, a 2-pixel margin and the
            // scrollbar height, so square boxes fit above the scrollbar; for example, height 100
            // with THUMB_SPACE 6 and a 17-pixel scrollbar gives 75.
            return ThumbsControl.Height - ConstantsUI.THUMB_SPACE - 2 - SystemInformation.HorizontalScrollBarHeight;
        }
        // Selects the thumb and scrolls it into view.
        public void EnsureThumbVisible(int index)
        {
            // Out-of-range indexes are ignored; reusing the click handler makes the selection and
            // repaints match a user click.
            if (index >= 0 && index < thumbs.Count)
            {
                PictureBox pb = thumbs[index];
                pbThumbs_Click(pb, EventArgs.Empty);
                // pb is visible.
                ThumbsControl.ScrollControlIntoView(pb);
            }
        }
        private void InitThumbs()
        {
            // create the ui for all the controls
            ThumbsControl = new Panel();
            ThumbsControl.Tag = this;
            // AutoScroll lets the row of boxes run past the panel width behind a horizontal
            // scrollbar.
            ThumbsControl.AutoScroll = true;
            ThumbsControl.Dock = DockStyle.Fill;
            ThumbsControl.SizeChanged += new EventHandler(ThumbsControl_SizeChanged);
        }
        private void ThumbsControl_SizeChanged(object sender, EventArgs e)
        {
            int newSize = GetThumbSize();
            // Thumbnail size depends only on the panel height, so a width-only change skips the
            // relayout.
            if (oldHeight != newSize)
            {
                oldHeight = newSize;
                ResizeThumbs(0, 0);
            }
        }
        public ModuleUI GetModuleBySelectedThumb()
        {
            // Maps the selected box back to its module by its position in thumbs.
            return Items[thumbs.IndexOf(selectedPictureBox)] as ModuleUI; 
        }
        private void AddThumb(int index)
        {
            int size = GetThumbSize();
            PictureBox pb = new PictureBox();
            // Boxes sit left to right, size + 3 apart starting at x = 3, shifted by
            // AutoScrollPosition.X, which goes negative once the panel scrolls; for example, size
            // 75 with two boxes present and no scroll gives x = 78 * 2 + 3 = 159.
            pb.Location = new Point((size + 3) * ThumbsControl.Controls.Count + 3 + ThumbsControl.AutoScrollPosition.X, 3);

            pb.Height = size;
            pb.Width = size;
            pb.BackColor = Color.White;
            pb.Paint += new PaintEventHandler(pbThumbs_Paint);
            pb.Click += new EventHandler(pbThumbs_Click);
            pb.DoubleClick += new EventHandler(pbThumbs_DoubleClick);
            thumbs.Add(pb);
            ThumbsControl.Controls.Add(pb);
            // While SpriteUI is loading, boxes are added without changing the selection or
            // repainting.
            if (!SpriteUI.loading)
            {
                selectedPictureBox = thumbs[index];
                ThumbsControl.Refresh();
            }
        }
        /// <summary>
        /// Width and height are ignored; the size is always recomputed from the panel.
        /// </summary>
        public void ResizeThumbs(int width, int height)
        {
            ResizeThumbs();
        }
        private void ResizeThumbs()
        {
            int size = GetThumbSize();
            for (int i = 0; i < thumbs.Count; i++)
            {
                PictureBox pb = thumbs[i];
                // Same layout formula as AddThumb, applied to every box so that spacing follows
                // the new size.
                pb.Location = new Point((size + 3) * i + 3 + ThumbsControl.AutoScrollPosition.X, 3);
                pb.Height = size;
                pb.Width = size;
            }
            ThumbsControl.Refresh();
        }
        private void pbThumbs_DoubleClick(object sender, EventArgs e)
        {
            // Asks SpriteUI for a module link for the clicked box's module, selects that link's
            // tree node, then repaints the strip, the drawing area and the tree.
            PictureBox pb = sender as PictureBox;
            // select the node in the moduleslayer and the module in the modules
            ModuleLinkUI moduleLink = SpriteUI.GenerateModuleLink(Items[thumbs.IndexOf(pb)] as ModuleUI);
            SpriteUI.treeView.SelectedNode = moduleLink.m_TreeNodeAdv;
            ThumbsControl.Refresh();
            SpriteUI.PaintableArea.Refresh();
            SpriteUI.treeView.Refresh();
        }
        public void pbThumbs_Click(object sender, EventArgs e)
        {
            
            PictureBox pb = sender as PictureBox;
            // Only the selection is recorded here; the strip repaint moves the overlay to the new
            // box, and the drawing area is refreshed as well.
            selectedPictureBox = pb;
            ThumbsControl.Refresh();
            SpriteUI.PaintableArea.Refresh();
        }
        private void pbThumbs_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            PictureBox pb = sender as PictureBox;
            // The box's position in thumbs chooses which module's thumbnail is drawn, so boxes
            // never need rebinding after inserts or removals.
            int index = thumbs.IndexOf(pb);
            GraphicUtils.DrawRegion(g, Items[index].Thumb, 0, 0);
            if (selectedPictureBox == pb)
            {
                // The selected box gets a blue overlay with alpha 64 of 255, one pixel smaller
                // than the box so that it fits inside it.
                using (SolidBrush br = new SolidBrush(Color.FromArgb(64, 0, 0, 255)))
                    GraphicUtils.FillRectangle(g, br, new Rectangle(0, 0, pb.Width - 1, pb.Height - 1));
            }            
        }
        #endregion // ThumbImage
    }
}
