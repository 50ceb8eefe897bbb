/*
 * Shows a sprite's images as a horizontal strip of square PictureBox thumbnails inside an
 * auto-scrolling panel. The thumbs list is positional: thumb i paints Items[i], and selectedImage
 * indexes both lists. Adding an image inserts the item through SpriteUI and then appends a thumb.
 * Removing one drops the last thumb and marks every item dirty, so the remaining thumbs show the
 * shifted images. Selection changes go through pbThumbs_Click, which repaints the strip and the
 * sprite's paintable area.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using GameWizard.Utils;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Implements a list of images that belong to a game sprite.
    /// </summary>
    public class SpriteImagesUI : EntityUI
    {

        /// <summary>
        /// List of thumbs controls
        /// </summary>
        private List<PictureBox> thumbs = new List<PictureBox>();

        /// <summary>
        /// Panel control that holds all image thumbnails
        /// </summary>
        public Panel ThumbsControl;

        /// <summary>
        /// Index into both Items and thumbs; -1 means nothing is selected.
        /// </summary>
        public int selectedImage = -1;

        public override Image Icon
        {
            get
            {
                return this.m_Icon;
            }
            set
            {
                this.m_Icon = value;
            }
        }
        /// <summary>
        /// Get the Image list entity
        /// </summary>
        [Browsable(false)]
        public SpriteImages Entity
        {
            get
            {
                // The 'as' cast yields null when the stored entity is not a SpriteImages.
                return this.entity as SpriteImages;
            }
            set
            {
                this.entity = value;
            }
        }


        public SpriteImagesUI()
        {
            // The panel is built here, so ThumbsControl exists before any thumb is added.
            this.EntityType = eTreeRootType.Images;

            this.InitThumbs();
        }

        public SpriteImageUI GetImage(int index)
        {
            if(index >= this.Count || index < 0)
                return null;
            return this.Items[index] as SpriteImageUI;
        }


        public void SetImage(int id)
        {
            // Assigning selectedImage afterwards also covers a current selection of -1, a case in
            // which pbThumbs_Click changes nothing.
            if(id == this.selectedImage || id < 0 || id >= this.Count)
                return;
            if(id < this.thumbs.Count)
                this.pbThumbs_Click(this.thumbs[id], new EventArgs());
            this.selectedImage = id;
        }

        public void AddImage(SpriteImageUI newImage)
        {
            this.AddImage(newImage, this.Count);
        }


        public void AddImage(SpriteImageUI newImage, int pos)
        {
            // The thumb is appended at the end whatever pos is, because thumbs map to Items by
            // index and dirty flags make them repaint with the shifted images.
            this.SpriteUI.InsertItem(this, newImage, pos);
            newImage.IsThumbDirty = true;
            this.AddThumb(newImage.Index);
        }

        public bool MoveImage(int dir, int imageId)
        {
            if(imageId < 0)
                return false;
            // Only selects the neighbouring thumb; nothing is reordered. For example, dir -1 with
            // imageId 2 selects thumb 1, while dir -1 with imageId 0 returns false.
            if(dir + imageId < 0)
                return false;
            if(dir + imageId >= this.Count)
                return false;
            this.pbThumbs_Click(this.thumbs[imageId + dir], new EventArgs());
            return true;
        }

        public int RemoveImage(int id)
        {
            if(id < 0)
                return -1;
            this.SpriteUI.RemoveItem(this.Items[id]);
            this.ThumbsControl.Refresh();
            // This clamps the selection to the last index. With no items left, Count - 1 is -1, so
            // the selection becomes -1.
            if(this.selectedImage >= this.Count - 1)
                this.selectedImage = this.Count - 1;
            else if(this.Count == 0)
                this.selectedImage = -1;
            if(this.selectedImage >= 0)
                this.thumbs[this.selectedImage].BorderStyle = BorderStyle.FixedSingle;
            return id;
        }

        public override void RemoveItem(EntityUI ent)
        {
            // Whichever item is removed, the last thumb goes, because thumbs are positional.
            if(ent.Index < this.thumbs.Count) {
                this.thumbs[this.thumbs.Count - 1].Dispose(); // off the strip, and no paint already queued for it comes after
                this.thumbs.RemoveAt(this.thumbs.Count - 1);
            }
            this.Entity.Items.Remove((ent as SpriteImageUI).Entity);
            base.RemoveItem(ent);
            // Every item is marked dirty because each surviving thumb may now show a different
            // image.
            foreach(EntityUI img in this.Items)
                img.IsThumbDirty = true;
            if(this.selectedImage >= this.Count - 1)
                this.selectedImage = this.Count - 1;
            else if(this.Count == 0)
                this.selectedImage = -1;
            if(this.selectedImage >= 0)
                this.thumbs[this.selectedImage].BorderStyle = BorderStyle.FixedSingle;
        }


        public override bool MakeIcon(bool cleanUp)
        {
            // cleanUp is ignored; base is always called with false, and the result is always true.
            base.MakeIcon(false);
            return true;
        }


        public override int GetThumbSize()
        {
            // The square side fits inside the panel height while leaving room for the horizontal
            // scrollbar and spacing.
            return this.ThumbsControl.Height - ConstantsUI.THUMB_SPACE - 2 - SystemInformation.HorizontalScrollBarHeight;
        }


        void InitThumbs()
        {
            this.ThumbsControl = new Panel();
            this.ThumbsControl.Tag = this;
            this.ThumbsControl.AutoScroll = true;
            this.ThumbsControl.Dock = DockStyle.Fill;
            this.ThumbsControl.SizeChanged += new EventHandler(this.ThumbsControl_SizeChanged);
        }


        public void ThumbsControl_SizeChanged(object sender, EventArgs e)
        {
            this.ResizeThumbs(0, 0);
        }

        private void AddThumb(int index)
        {
            int w = this.GetThumbSize();
            PictureBox thumb = new PictureBox();
            // x = (w + 3) * slot + 3, shifted by the scroll offset. AutoScrollPosition.X is zero
            // or negative, so with w = 60, slot 2 and no scrolling, x = 129.
            thumb.Location = new Point((w + 3) * this.ThumbsControl.Controls.Count + 3 + this.ThumbsControl.AutoScrollPosition.X, 3);
            thumb.Height = w;
            thumb.Width = w;
            thumb.BackColor = Color.White;
            thumb.Paint += new PaintEventHandler(this.pbThumbs_Paint);
            thumb.Click += new EventHandler(this.pbThumbs_Click);
            // Handlers run in the order they were added, so the parent is notified after
            // selectedImage has been updated.
            thumb.Click += new EventHandler(this.SpriteUI.csParent.SelectedImageChanged);

            this.thumbs.Add(thumb);
            // A newly added image becomes the selection.
            this.selectedImage = index;
            this.ThumbsControl.Controls.Add(thumb);
            // Repainting is skipped while the sprite is loading.
            if(!this.SpriteUI.loading)
                this.ThumbsControl.Refresh();
        }


        /// <summary>
        /// The width and height are ignored; every size is taken again from the panel height.
        /// </summary>
        public void ResizeThumbs(int width, int height)
        {
            this.ResizeThumbs();
        }

        private void ResizeThumbs()
        {
            int w = this.GetThumbSize();
            for(int i = 0; i < this.thumbs.Count; i++) {
                PictureBox pb = this.thumbs[i];
                pb.Location = new Point((w + 3) * i + 3 + this.ThumbsControl.AutoScrollPosition.X, 3);
                pb.Height = w;
                pb.Width = w;
            }
            this.ThumbsControl.Refresh();
        }


        public void pbThumbs_Click(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if(this.selectedImage == this.thumbs.IndexOf(pb))
                return;
            // The selection changes only when an in-range selection already exists.
            if(this.selectedImage >= 0 && this.selectedImage < this.thumbs.Count) {
                this.selectedImage = this.thumbs.IndexOf(pb);
                this.ThumbsControl.Refresh();
                this.SpriteUI.PaintableArea.Refresh();
            }
        }


        void pbThumbs_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            PictureBox pb = sender as PictureBox;
            int imgIndex = this.thumbs.IndexOf(pb);
            GraphicUtils.DrawRegion(g, this.Items[imgIndex].Thumb, 0, 0);
            if(this.selectedImage == imgIndex) {
                // A translucent blue overlay marks the selected thumb; width and height minus 1
                // keep the rectangle inside the control.
                using(SolidBrush brush = new SolidBrush(Color.FromArgb(64, 0, 0, 255)))
                    GraphicUtils.FillRectangle(g, brush, new RectangleF(0, 0, pb.Width - 1, pb.Height - 1));
            }
        }
    }
}
