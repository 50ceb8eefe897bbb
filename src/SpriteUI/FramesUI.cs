/*
 * Frame list editor UI: each FrameUI child has a square PictureBox in a horizontally scrolling
 * panel. The boxes are slots by position: the box at strip position i paints Items[i]. Inserting
 * or removing a frame therefore only adds or drops the last box, and every other box shows
 * whatever frame now sits at its position. selectedPictureBox holds the selected slot for clicks,
 * painting and GetFrameBySelectedThumb. Box i is laid out at x = (size + 3) * i + 3, shifted by
 * the panel's scroll.
 */
using System;
using System.Collections.Generic;
using GameWizard.SpriteModel;
using GameWizard.Utils;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using GameWizard.Debug;

namespace GameWizard.SpriteUI
{
    public class FramesUI : EntityUI
    {
        /// <summary>
        /// Built in the constructor for the host to place; its height sets the thumb size.
        /// </summary>
        public Panel ThumbsControl;
        /// <summary>
        /// Selected slot, or null when none is selected.
        /// </summary>
        private PictureBox selectedPictureBox;

        public override Image Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Frames Entity
        {
            get { return entity as Frames; }
            set { entity = value; }
        }

        private List<PictureBox> thumbs = new List<PictureBox>();

        public FramesUI()
        {
            EntityType = eTreeRootType.Frames;
            InitThumbs();
        }

        public void AddFrame(FrameUI frm)
        {
            AddFrame(frm, Count);
        }

        /// <summary>
        /// After insertion, the frame's module links get UI wrappers, with ImplicitUndo set for
        /// exactly that span when not loading and modules exist. The new box goes at the end, while
        /// the selection moves to the frame's index, which is the inserted frame because boxes are
        /// positional.
        /// </summary>
        public void AddFrame(FrameUI frm, int pos)
        {
            SpriteUI.InsertItem(this, frm, pos);
            frm.IsThumbDirty = true;
            if (!SpriteUI.loading && frm.Entity.Count > 0)
            {
                SpriteUI.urManager.ImplicitUndo = true;
            }
            for (int i = 0; i < frm.Entity.Count; i++)
            {
                ModuleLinkUI el_ui = new ModuleLinkUI(frm.Entity.Items[i]);
                frm.AddModuleLink(el_ui);
            }
            if (!SpriteUI.loading && frm.Entity.Count > 0)
            {
                SpriteUI.urManager.ImplicitUndo = false;
            }
            AddThumb(frm.Index);
        }
        
        public override void RemoveItem(EntityUI ent)
        {
            // A frame without a box is only removed from the lists.
            if (ent.Index < thumbs.Count)
            {
                // the last box goes and the frames after ent move down one box: the selection stays on its frame, or goes to the one that takes its box
                int selected = thumbs.IndexOf(selectedPictureBox);
                if (selected > ent.Index || selected == thumbs.Count - 1)
                {
                    selectedPictureBox = selected > 0 ? thumbs[selected - 1] : null;
                }
                thumbs[thumbs.Count - 1].Dispose(); // off the strip, and no paint already queued for it comes after
                thumbs.RemoveAt(thumbs.Count - 1);
            }
            Entity.Items.Remove((ent as FrameUI).Entity);
            base.RemoveItem(ent);
            ThumbsControl.Refresh();
        }

        public override bool MakeIcon(bool cleanUp)
        {
            base.MakeIcon(false);
            return true;
        }

        public override int GetThumbSize()
        {
            // Square size that fits the panel height after THUMB_SPACE, a 2-pixel margin and the
            // horizontal scrollbar.
            return ThumbsControl.Height - ConstantsUI.THUMB_SPACE - 2 - SystemInformation.HorizontalScrollBarHeight;
        }
        
        /// <summary>
        /// Selects the box as a click would and scrolls it into view; indexes outside the strip are
        /// ignored.
        /// </summary>
        public void EnsureThumbVisible(int index)
        {
            if (index >= 0 && index < thumbs.Count)
            {
                PictureBox pb = thumbs[index];
                pbThumbs_Click(pb, EventArgs.Empty);
                ThumbsControl.ScrollControlIntoView(pb);
            }
        }

        private void InitThumbs()
        {
            ThumbsControl = new Panel();
            ThumbsControl.Tag = this;
            ThumbsControl.AutoScroll = true;
            ThumbsControl.Dock = DockStyle.Fill;
            ThumbsControl.SizeChanged += new EventHandler(ThumbsControl_SizeChanged);
        }

        public void ThumbsControl_SizeChanged(object sender, EventArgs e)
        {
            ResizeThumbs(0, 0);
        }

        /// <summary>
        /// Needs a selected box; its position in the strip is the frame's position in Items.
        /// </summary>
        public FrameUI GetFrameBySelectedThumb()
        {
            return (Items[thumbs.IndexOf(selectedPictureBox)] as FrameUI);
        }

        private void AddThumb(int index)
        {
            int step = GetThumbSize();
            PictureBox pb = new PictureBox();
            // Controls.Count is the number of boxes already placed, and AutoScrollPosition.X is
            // zero or negative, so the box lands after the last one in scrolled coordinates. With
            // size 60 and two boxes, it sits at 129 when unscrolled.
            pb.Location = new Point((step + 3) * ThumbsControl.Controls.Count + 3 + ThumbsControl.AutoScrollPosition.X, 3);
            pb.Height = step;
            pb.Width = step;
            pb.BackColor = Color.White;
            pb.Paint += new PaintEventHandler(pbThumbs_Paint);
            pb.Click += new EventHandler(pbThumbs_Click);
            pb.DoubleClick += new EventHandler(pbThumbs_DoubleClick);
            thumbs.Add(pb);
            ThumbsControl.Controls.Add(pb);
            // While loading, selection and repaint are left for later.
            if (!SpriteUI.loading)
            {
                selectedPictureBox = thumbs[index];
                ThumbsControl.Refresh();
            }
        }

        public void ResizeThumbs(int width, int height)
        {
            ResizeThumbs();
        }

        /// <summary>
        /// Reflows every box for the current panel height, so a taller panel gives larger thumbs.
        /// </summary>
        private void ResizeThumbs()
        {
            int step = GetThumbSize();
            for (int i = 0; i < thumbs.Count; i++)
            {
                PictureBox pb = thumbs[i];
                pb.Location = new Point((step + 3) * i + 3 + ThumbsControl.AutoScrollPosition.X, 3);
                pb.Height = step;
                pb.Width = step;
            }
            ThumbsControl.Refresh();
        }

        void pbThumbs_DoubleClick(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            // The clicked box's position picks the frame, and the new link's tree node becomes the
            // selection.
            FrameLinkUI flu = SpriteUI.GenerateFrameLink(Items[thumbs.IndexOf(pb)] as FrameUI);
            SpriteUI.treeView.SelectedNode = flu.m_TreeNodeAdv;
            ThumbsControl.Refresh();
            SpriteUI.PaintableArea.Refresh();
        }

        public void pbThumbs_Click(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            selectedPictureBox = pb;
            ThumbsControl.Refresh();
            SpriteUI.PaintableArea.Refresh();
        }

        /// <summary>
        /// Paints the slot's frame thumbnail and, for the selected slot, a blue overlay at alpha
        /// 64. Any exception is logged, so it does not leave the paint handler.
        /// </summary>
        void pbThumbs_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                PictureBox pb = sender as PictureBox;
                int index = thumbs.IndexOf(pb);
                GraphicUtils.DrawRegion(g, Items[index].Thumb, 0, 0);
                if (selectedPictureBox == pb)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, 0, 0, 255)))
                        GraphicUtils.FillRectangle(g, brush, new Rectangle(0, 0, pb.Width - 1, pb.Height - 1));
                }
            }
            catch(Exception ex)
            {
                DebugTrace.Log(ex);
            }
        }
    }
}
