/*
 * Editor-side wrapper around an Animation whose children are FrameLinkUI items; adds, removes and
 * moves keep the model lists in step with the UI lists. Playback is a tick counter: Update
 * advances currentFrame once the current link's Time in ticks has passed, Draw paints that link,
 * and RemoveItem and RestartAnim keep currentFrame in range. Moving and transform calls fan out to
 * the links. Each is wrapped in a push of this object onto the undo manager's open action and a
 * matching pop. GetBBox unions the link boxes so selection drawing and the "2" transforms can
 * treat the animation as one shape.
 */
using System;
using System.Collections.Generic;
using Aga.Controls.Tree;
using GameWizard.SpriteModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GameWizard.Utils;

namespace GameWizard.SpriteUI
{
    public class AnimationUI:EntityUIEx
    {
        /// <summary>
        /// Raised after a link is added or removed or reports a PositionChanged, so listeners can
        /// refresh whatever depends on the animation.
        /// </summary>
        public event ParameterValueChanged ParametersChanged;

        /// <summary>
        /// Index into Items of the link now shown; RemoveItem keeps it below Count.
        /// </summary>
        int currentFrame = 0;
        /// <summary>
        /// Ticks spent on the current link since it was reached.
        /// </summary>
        int time = 0;

        [System.ComponentModel.Browsable(false)]
        public Animation Entity
        {
            get { return entity as Animation; }
            set { entity = value; }
        }

        private void OnParameterValueChange()
        {
            if (ParametersChanged != null)
            {
                ParametersChanged(this);
            }
        }

        public AnimationUI(Animation Animation)
        {
            EntityType = eTreeRootType.Animation;
            Entity = Animation;
        }

        /// <summary>
        /// Handler for each added link's PositionChanged. The icon is drawn from the first link, so
        /// a moved link marks it for rebuilding before the change is passed on.
        /// </summary>
        void FrameLinkUIParameterValueChanged(object sender)
        {
            IsIconDirty = true;
            OnParameterValueChange();
        }

        public void AddFrameLink(FrameLinkUI fl)
        {
            // Appends after the last item.
            AddFrameLink(fl, Count);
        }

        public void AddFrameLink(FrameLinkUI fl, int pos)
        {
            // InsertItem places the UI item; assigning FrameID to itself then runs the property
            // setter again, now with the link inside this animation.
            SpriteUI.InsertItem(this, fl, pos);
            fl.FrameID = fl.FrameID;
            IsIconDirty = true;
            // Unsubscribed again in RemoveItem.
            fl.PositionChanged += FrameLinkUIParameterValueChanged;
            OnParameterValueChange();
        }

        public override void RemoveItem(EntityUI ent)
        {
            // The model list is trimmed first, then the UI list through the base class.
            Entity.Items.Remove((ent as FrameLinkUI).Entity);
            base.RemoveItem(ent);
            IsIconDirty = true;
            (ent as FrameLinkUI).PositionChanged -= FrameLinkUIParameterValueChanged;
            OnParameterValueChange();
            // Clamps playback so Draw and Update never index past the end: with three links and
            // link 2 showing, removing any link leaves Count at 2, so currentFrame 2 is reset to
            // 0.
            if (currentFrame >= Count)
            {
                currentFrame = 0;
            }
        }

        /// <summary>
        /// Returns the first link that points at the given frame, skipping items that are not
        /// links, or null when none does.
        /// </summary>
        public FrameLinkUI GetFrameLinkByFrame(FrameUI frame)
        {
            foreach (EntityUI ent in Items)
            {
                if (ent is FrameLinkUI)
                {
                    FrameLinkUI fl = ent as FrameLinkUI;
                    if (fl.FrameID == frame.Id)
                    {
                        return fl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Moves this animation among its siblings. The base call reorders the UI list, then Entity
        /// is taken out of the parent Animations list and reinserted so the model order follows.
        /// Negative positions are ignored, and the parent must be an AnimationsUI.
        /// </summary>
        public override void MoveItem(int pos)
        {
            if (pos < 0)
            {
                return;
            }
            base.MoveItem(pos);
            // Index is read after the UI move; a target past it drops by one because taking Entity
            // out of the model list shifts the later entries down.
            if (pos > Index)
            {
                pos--;
            }
            Animations par = (Parent as AnimationsUI).Entity;
            par.Items.Remove(Entity);
            // An out-of-range target becomes an append: with four animations and pos 9, three
            // remain after removal, so Entity goes in at 3.
            if (pos > par.Items.Count)
            {
                pos = par.Items.Count;
            }
            par.Items.Insert(pos, Entity);
        }
        
        /// <summary>
        /// One playback tick; a link holds for Time calls, counting the call that switches. With
        /// times 2, 1 and 4, link 0 shows for two calls, link 1 for one and link 2 for four, then
        /// playback wraps to 0. A Time of 0 or less advances on every call.
        /// </summary>
        public void Update()
        {
            if (Count <= 0)
            {
                return;
            }

            time++;
            if (time >= (Items[currentFrame] as FrameLinkUI).Time)
            {
                time = 0;
                // The result is (currentFrame + 1) % Count; the assignment overwrites the
                // increment's own store.
                currentFrame = ++currentFrame % Count;
            }
        }

        /// <summary>
        /// Goes back to the first link with a fresh tick count.
        /// </summary>
        public void RestartAnim()
        {
            time = 0;
            currentFrame = 0;
        }

        public override void Draw(Graphics g)
        {
            if (Count > 0)
            {
                // With this option on, every link is painted as context, and the current one is
                // painted again afterwards so it lies on top.
                if (SpriteUI.csParent.optionsParams.ShowAllFramesLink)
                {
                    foreach (EntityUI fl in Items)
                    {
                        fl.Draw(g);
                    }
                }

                Items[currentFrame].Draw(g);
            }

            if (m_bSelected)
            {
                DrawSelection(g);
            }
        }

        public override void DrawSelection(Graphics g)
        {
            if (m_bSelected)
            {
                // An empty box, such as one from an animation whose links have no frame, draws no
                // selection.
                RectangleF bb = GetBBox();

                if (bb.IsEmpty)
                {
                    return;
                }

                if (SpriteUI.csParent.optionsParams.ShowSelection)
                {
                    m_SolidBrush.Color = m_OutlineColor;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, bb);
                }

                // The offset mode is set to None for the dashed outline and restored afterwards,
                // so later drawing on g is unaffected.
                PixelOffsetMode prevMode = g.PixelOffsetMode;
                g.PixelOffsetMode = PixelOffsetMode.None;
                // m_Pen is a field whose color and dash are changed here, so those changes and the
                // draw stay inside the lock on it.
                ThreadingUtils.Lock(m_Pen, "Animation::DrawSelection");
                m_Pen.Color = Color.Red;
                m_Pen.DashPattern = GraphicUtils.m_DashPattern;
                GraphicUtils.DrawRectangle(g, ref m_Pen, bb.X, bb.Y, bb.Width, bb.Height, 1.0f);
                ThreadingUtils.Unlock(m_Pen, "Animation::DrawSelection");
                g.PixelOffsetMode = prevMode;
            }
        }

        /// <summary>
        /// Returns false only when there is no icon bitmap. An empty animation gives a white icon,
        /// and one without a SpriteUI gives a white icon with a cross. Otherwise the first link's
        /// icon is rebuilt and copied in.
        /// </summary>
        public override bool MakeIcon(bool cleanUp)
        {
            if (Icon == null)
            {
                return false;
            }

            if (Items.Count == 0)
            {
                m_IconGraphics.Clear(Color.White);
                return true;
            }

            if (SpriteUI == null)
            {
                m_IconGraphics.Clear(Color.White);
                m_IconGraphics.DrawLine(Pens.Black, IconSize, 0, 0, IconSize);
                m_IconGraphics.DrawLine(Pens.Black, 0, 0, IconSize, IconSize);
            }
            else
            {
                Items[0].MakeIcon(true);
                GraphicUtils.DrawRegion(m_IconGraphics, Items[0].Icon, 0, 0, 0, 0, m_nIconSize, m_nIconSize);
            }

            return true;
        }

        /// <summary>
        /// True when the point hits any selected link; unselected links are not tested.
        /// </summary>
        public bool InSelectedItems(ref Point ScreenPoint)
        {
            foreach (FrameLinkUI fl in Items)
            {
                if (fl.m_bSelected)
                {
                    if (fl.HitTest(ref ScreenPoint) != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// If the whole animation is selected every link starts moving; otherwise only the links
        /// selected on their own do.
        /// </summary>
        public override void StartMoving(ref Point WorldPoint)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }
            if (m_bSelected)
            {
                foreach (FrameLinkUI fl in Items)
                {
                    fl.StartMoving(ref WorldPoint);
                }
            }
            else
            {
                foreach (FrameLinkUI fl in Items)
                {
                    if (fl.m_bSelected)
                    {
                        fl.StartMoving(ref WorldPoint);
                    }
                }
            }
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }

        public override void EndMoving(ref Point WorldPoint)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }
            if (m_bSelected)
            {
                foreach (FrameLinkUI fl in Items)
                {
                    fl.EndMoving(ref WorldPoint);
                }
            }
            else
            {
                foreach (FrameLinkUI fl in Items)
                {
                    if (fl.m_bSelected)
                    {
                        fl.EndMoving(ref WorldPoint);
                    }
                }
            }
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }

        /// <summary>
        /// Unlike StartMoving and EndMoving, only links that are selected themselves are moved,
        /// whether or not the animation is selected.
        /// </summary>
        public override void Move(ref Point WorldPoint)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }
            foreach (FrameLinkUI fl in Items)
            {
                if (fl.m_bSelected)
                {
                    fl.Move(ref WorldPoint);
                }
            }
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }

        /// <summary>
        /// The first selected link that wants a non-default cursor at the point decides; otherwise
        /// the base cursor is used.
        /// </summary>
        public override Cursor GetCursor(ref Point ScreenPoint)
        {
            foreach (FrameLinkUI fl in Items)
            {
                if (fl.m_bSelected)
                {
                    Cursor cur = fl.GetCursor(ref ScreenPoint);
                    if (cur != Cursors.Default)
                    {
                        return cur;
                    }
                }
            }
            return base.GetCursor(ref ScreenPoint);
        }

        /// <summary>
        /// The link boxes already include their transforms, and the animation adds none of its own.
        /// </summary>
        public override RectangleF GetBBoxWithTransforms()
        {
            return GetBBox();
        }

        /// <summary>
        /// Union of the transformed boxes of links with a frame id of 0 or more and a frame UI. For
        /// boxes (0, 0, 10, 10) and (5, -4, 10, 10) it gives X 0, Y -4, width 15 and height 14.
        /// When no link qualifies, the extremes keep their seed values and the empty rectangle
        /// comes back.
        /// </summary>
        public override RectangleF GetBBox()
        {
            if(Items.Count == 0)
            {
                return Rectangle.Empty;
            }

            float minx = int.MaxValue;
            float maxx = int.MinValue;
            float miny = int.MaxValue;
            float maxy = int.MinValue;

            RectangleF bb = Rectangle.Empty;

            foreach (FrameLinkUI item in Items)
            {
                if (item.FrameID >= 0 && item.m_FrameUI != null)
                {
                    bb = item.GetBBoxWithTransforms();
                    if (bb.Left < minx)
                    {
                        minx = bb.Left;
                    }
                    if (bb.Right > maxx)
                    {
                        maxx = bb.Right;
                    }
                    if (bb.Top < miny)
                    {
                        miny = bb.Top;
                    }
                    if (bb.Bottom > maxy)
                    {
                        maxy = bb.Bottom;
                    }
                }
            }

            bb = Rectangle.Empty;
            if (minx != int.MaxValue)
            {
                bb.X = minx;
            }

            if (miny != int.MaxValue)
            {
                bb.Y = miny;
            }

            if (minx != int.MaxValue && maxx != int.MinValue)
            {
                bb.Width = maxx - minx;
            }

            if (miny != int.MaxValue && maxy != int.MinValue)
            {
                bb.Height = maxy - miny;
            }

            return bb;
        }

        /// <summary>
        /// Quarter turn of the whole animation about its origin; only the sign of angle picks the
        /// direction here. Angle 90 moves a link at (3, 1) to (-1, 3), a negative angle moves it to
        /// (1, -3), and each link then applies the turn to itself.
        /// </summary>
        public override void TransformRotate(int angle)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }

            foreach (FrameLinkUI fl in Items)
            {
                int x = fl.X;
                int y = fl.Y;
                fl.X = angle > 0 ? -y : y;
                fl.Y = angle > 0 ? x : -x;
                fl.TransformRotate(angle);
            }

            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }

        public override void TransformFlip(bool horizontal, bool vertical)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }

            // A horizontal flip mirrors the position across the origin, makes the width negative
            // and negates the angle. Flipping both ways negates the angle twice, so it ends
            // unchanged.
            foreach (FrameLinkUI fl in Items)
            {
                if (horizontal)
                {
                    fl.X = -fl.X;
                    fl.Width = -fl.Width;
                    fl.Angle = -fl.Angle;
                }
                if (vertical)
                {
                    fl.Y = -fl.Y;
                    fl.Height = -fl.Height;
                    fl.Angle = -fl.Angle;
                }
            }

            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }

        /// <summary>
        /// Rotates like TransformRotate, then shifts every link so the box's top-left corner
        /// returns to where it was: if it moved from X 0 to X -20, each link's X grows by 20. The
        /// shift is truncated to int, and the inner call's push and pop nest inside this one's.
        /// </summary>
        public override void TransformRotate2(int angle)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }

            RectangleF prev = GetBBox();
            TransformRotate(angle);
            RectangleF curr = GetBBox();
            foreach (FrameLinkUI fl in Items)
            {
                fl.X -= (int)(curr.X - prev.X);
                fl.Y -= (int)(curr.Y - prev.Y);
            }

            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }

        /// <summary>
        /// Same as TransformRotate2 for flips, so the animation mirrors in place instead of across
        /// its origin.
        /// </summary>
        public override void TransformFlip2(bool horizontal, bool vertical)
        {
            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PushActionByObject(this);
            }

            RectangleF prev = GetBBox();
            TransformFlip(horizontal, vertical);
            RectangleF curr = GetBBox();
            foreach (FrameLinkUI fl in Items)
            {
                fl.X -= (int)(curr.X - prev.X);
                fl.Y -= (int)(curr.Y - prev.Y);
            }

            if (SpriteUI.urManager.CurrentAction != null)
            {
                SpriteUI.urManager.PopAction();
            }
        }
    }
}
