/*
 * Edits and renders one FrameLink entity, a placed instance of a sprite frame with its own
 * position, size, angle, color and time. Every property setter first adds an undo entry to
 * SpriteUI.urManager.CurrentAction when one is open, then writes the entity field and usually
 * raises PositionChanged. The linked FrameUI, held in m_FrameUI, supplies the icon, the
 * untransformed bounding box and the drawing, and its ParametersChanged event marks this icon
 * dirty. Drawing, hit testing, rotating, flipping, moving and scaling all map points through the
 * paired ApplyTransforms and RevertTransforms stacks: translate by X,Y, rotate by Angle, then
 * scale by Width and Height over the frame size. Most of these members dereference m_FrameUI
 * without a check, so the FrameID setter has to have linked a frame before they run, and a scale
 * drag needs StartScaling before Scale.
 */
namespace GameWizard.SpriteUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using GameWizard.SpriteModel;
    using GameWizard.SpriteUI.PropertyGridEditors;
    using GameWizard.Utils;

    /// <summary>
    /// Tree and canvas item for a FrameLink. The shared static buffers it writes (m_RectF,
    /// m_Points, m_PointsF, m_Pen, m_SolidBrush) belong to the base class, so their contents only
    /// hold until the next call that reuses them.
    /// </summary>
    public class FrameLinkUI : EntityUIEx
    {
        // Zero value is transparent, 255 is non-transparent, value should be in-between

        /// <summary>
        /// Transparency for image
        /// </summary>
        /// <remarks>Modifies first 8 bit of m_nColor</remarks>
        [Category("Color"), Description("Alpha")]
        public byte Alpha
        {
            get
            {
                // Alpha is the top byte of m_nColor. The arithmetic shift can carry the sign bit
                // into the high bits, but the byte cast keeps only the low 8 bits. For example,
                // 0x80FF0000 shifted gives 0xFFFFFF80, which casts to 128.
                return (byte)(Entity.m_nColor >> 24);
            }

            set
            {
                // The undo entry is added before the field is written, so anything it reads from
                // the property still sees the old value. With no open action the change is not
                // recorded.
                if (this.SpriteUI.urManager.CurrentAction != null)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Alpha");
                }

                // Writes the byte into bits 24 to 31 and keeps the low 24 RGB bits. Setting 0x80
                // on 0x40123456 gives 0x80123456, which is negative as an int.
                Entity.m_nColor = value << 24 | Entity.m_nColor & 0x00ffffff;

                // Color edits raise the same PositionChanged event as geometry edits, so listeners
                // redraw on any change.
                this.OnParameterValueChange();
            }
        }

        /// <summary>
        /// Red, green and blue color component
        /// </summary>
        /// <remarks>Modifies only 24b of the m_nColor</remarks>
        [Description("RGB"), Category("Color")]
        public Color Color
        {
            get
            {
                // The returned Color always has alpha 0xFF, so the grid shows pure RGB. Alpha is
                // edited separately. For example, 0x40123456 is shown as ARGB FF123456.
                return Color.FromArgb((int)(Entity.m_nColor & 0x00ffffff | 0xff000000));
            }

            set
            {
                if (this.SpriteUI.urManager.CurrentAction != null)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Color");
                }

                // Takes only the RGB bits of the chosen color and keeps the stored alpha byte, so
                // the alpha of the picked Color is ignored.
                Entity.m_nColor = (int)(value.ToArgb() & 0x00ffffff | Entity.m_nColor & 0xff000000);

                this.OnParameterValueChange();
            }
        }

        /// <summary>
        /// TreeNode entity
        /// </summary>
        [Browsable(false)]
        public FrameLink Entity
        {
            get
            {
                // The 'as' cast yields null when the stored entity is not a FrameLink, and every
                // property below would then throw.
                return this.entity as FrameLink;
            }

            set
            {
                this.entity = value;
            }
        }

        /// <summary>
        /// Reference to FrameUI
        /// </summary>
        public FrameUI m_FrameUI;

        /// <summary>
        /// Icon
        /// </summary>
        /// <value>Icon</value>
        [Browsable(false)]
        public override Image Icon
        {
            // Lazily borrows the linked frame's icon the first time it is read, then regenerates
            // it whenever IsIconDirty is set, for example after a frame change or a resize.
            get
            {
                // icon is not yet loaded
                if (this.m_Icon == null && this.m_FrameUI != null)
                {
                    this.m_Icon = this.m_FrameUI.Icon;

                    this.IsIconDirty = true;
                }

                if (this.IsIconDirty)
                {
                    this.IsIconDirty = false;             // Protect from recursive call
                    // MakeIcon reads Icon again. Because the flag was cleared first, that nested
                    // read skips this block and returns m_Icon instead of recursing.
                    this.MakeIcon(false);             // Do no need to cleanup as it is done in SpriteUI.DeleteItem
                }

                return this.m_Icon;
            }

            set
            {
                this.m_Icon = value;
            }
        }
        #region Entity auto-generate code for properties
        /// <summary>
        /// scaleOldX, scaleOldY, scaleOldW and scaleOldH hold a snapshot taken by StartScaling.
        /// ChangeParameters adds each drag delta to this snapshot, not to the current values.
        /// </summary>
        private int scaleOldX;
        private int scaleOldY;
        private int scaleOldW;
        private int scaleOldH;
        /// <summary>
        /// Reference to Frame
        /// </summary>
        [Category("FrameLinkUI"),
        Description("Frame Id"),
        Editor(typeof(SpriteListEditorEx), typeof(UITypeEditor))]
        public int FrameID
        {
            get
            {
                return this.Entity.m_nFrameId;
            }

            set
            {
                if (this.SpriteUI.urManager.CurrentAction != null)
                {
                    // The entry is added before the id is validated, so it is added even when the
                    // lookup below finds no frame.
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "FrameID");
                }

                FrameUI ui = null;
                // Looks up the frame by id. An unknown id falls back to the first frame in the
                // list, and only an empty list is reported as an error.
                ui = (FrameUI)this.SpriteUI.Frames.GetEntityById(value);
                if (ui == null && this.SpriteUI.Frames.Items.Count > 0)
                {
                    ui = (FrameUI)this.SpriteUI.Frames.Items[0];
                }

                if (ui != null)
                {
                    // Detaches from the previous frame so that only the current frame can dirty
                    // this icon. Removing a new delegate works because delegates compare equal by
                    // target and method.
                    if (this.m_FrameUI != null)
                    {
                        this.m_FrameUI.ParametersChanged -= new ParameterValueChanged(this.FrameUIParameterValueChanged);
                    }

                    this.m_FrameUI = ui;

                    // Width and Height both equal to int.MaxValue are treated as "size not set
                    // yet". The link then adopts the frame's size, which gives a scale of 1. These
                    // setters record their own undo entries and events.
                    if (this.Width == int.MaxValue && this.Height == int.MaxValue)
                    {
                        this.Width = (int)ui.Width;
                        this.Height = (int)ui.Height;
                    }

                    this.m_FrameUI.ParametersChanged += new ParameterValueChanged(this.FrameUIParameterValueChanged);
                    // Stores the id of the frame actually chosen. After the fallback this can
                    // differ from the value that was typed: asking for an unknown id stores the
                    // first frame's id.
                    this.Entity.m_nFrameId = ui.Id;
                    this.IsIconDirty = true;
                    this.OnParameterValueChange();
                }
                else
                {
                    MessageBox.Show("Invalid Id.", "Error", MessageBoxButtons.OK);
                }
            }
        }

        [Category("Frame"),
        Description("Frame Width")]
        public uint FrameWidth
        {
            get
            {
                // Reports 0 while no frame is linked.
                if (this.m_FrameUI != null)
                {
                    return this.m_FrameUI.Width;
                }
                return 0;
            }
        }

        [Category("Frame"),
        Description("Frame Height")]
        public uint FrameHeight
        {
            get
            {
                if (this.m_FrameUI != null)
                {
                    return this.m_FrameUI.Height;
                }
                return 0;
            }
        }


        /// <summary>
        /// x
        /// </summary>
        [Category("FrameLinkUI"),
        Description("X")]
        public int X
        {
            get
            {
                return this.Entity.m_nX;
            }

            set
            {
                // Assigning the current value is a no-op, with no undo entry and no event. Width,
                // Height and Angle follow the same rule.
                if (this.Entity.m_nX != value)
                {
                    if (this.SpriteUI.urManager.CurrentAction != null)
                    {
                        this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");
                    }

                    this.Entity.m_nX = value;
                    this.OnParameterValueChange();
                }
            }
        }

        /// <summary>
        /// y
        /// </summary>
        [Category("FrameLinkUI"),
        Description("Y")]
        public int Y
        {
            get
            {
                return this.Entity.m_nY;
            }

            set
            {
                if (this.Entity.m_nY != value)
                {
                    if (this.SpriteUI.urManager.CurrentAction != null)
                    {
                        this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");
                    }

                    this.Entity.m_nY = value;
                    this.OnParameterValueChange();
                }
            }
        }

        /// <summary>
        /// Width after transformation
        /// </summary>
        [Category("FrameLinkUI"),
        Description("Frame Width after scaling")]
        public int Width
        {
            get
            {
                // Width can be negative after a horizontal flip. The scale factor then becomes
                // negative and mirrors the frame, and GetLeft and GetRight account for this.
                return this.Entity.m_nWidth;
            }

            set
            {
                if (this.Entity.m_nWidth != value)
                {
                    if (this.SpriteUI.urManager.CurrentAction != null)
                    {
                        this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Width");
                    }

                    this.Entity.m_nWidth = value;
                    this.OnParameterValueChange();
                }
            }
        }

        /// <summary>
        /// Height after transformation
        /// </summary>
        [Category("FrameLinkUI"),
        Description("Frame Height after scaling")]
        public int Height
        {
            get
            {
                return this.Entity.m_nHeight;
            }

            set
            {
                if (this.Entity.m_nHeight != value)
                {
                    if (this.SpriteUI.urManager.CurrentAction != null)
                    {
                        this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Height");
                    }

                    this.Entity.m_nHeight = value;
                    this.OnParameterValueChange();
                }
            }
        }

        /// <summary>
        /// Representation of first rotation angle
        /// </summary>
        [Category("FrameLinkUI"),
        Description("Frame rotate angle.")]
        public float Angle
        {
            get
            {
                return this.Entity.m_nAngle;
            }

            set
            {
                // The comparison uses the raw value before normalization. Setting 370 while 10 is
                // stored still counts as a change, even though 10 is stored again.
                if (this.Entity.m_nAngle != value)
                {
                    if (this.SpriteUI.urManager.CurrentAction != null)
                    {
                        this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Angle");
                    }

                    this.Entity.m_nAngle = value;

                    // Normalize angle to 0..360 interval
                    this.Entity.m_nAngle = this.Entity.m_nAngle % 360;
                    // The C# remainder keeps the sign of the dividend, so negative angles need the
                    // +360. For example, -30 % 360 is -30 and becomes 330, 725 becomes 5, and 360
                    // becomes 0.
                    if (this.Entity.m_nAngle < 0)
                    {
                        this.Entity.m_nAngle += 360;
                    }

                    this.OnParameterValueChange();
                }
            }
        }

        /// <summary>
        /// Time in milliseconds
        /// </summary>
        [Category("FrameLinkUI"),
        Description("Time")]
        public int Time
        {
            get
            {
                return this.Entity.m_nTime;
            }

            set
            {
                // Negative times are rejected with a message and leave the field unchanged. Zero
                // is accepted.
                if (value < 0)
                {
                    MessageBox.Show("Invalid Value. \nMust be greater than 0.", "Error", MessageBoxButtons.OK);
                    return;
                }

                if (this.SpriteUI.urManager.CurrentAction != null)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Time");
                }

                // Unlike the geometry setters, Time has no equality check and raises no
                // PositionChanged.
                this.Entity.m_nTime = value;
            }
        }

        #endregion Entity auto-generate code for properties

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ml">entity</param>
        public FrameLinkUI(FrameLink ml)
        {
            // m_FrameUI stays null here and is only set when FrameID is assigned, so Draw and
            // MakeIcon return early until then.
            this.Entity = ml;
            this.EntityType = eTreeRootType.FrameLink;
        }

        /// <summary>
        /// This function is implemented to handle the case where this property's payoff can have direct influence on this
        /// animation icon. 
        /// </summary>
        /// <param name="sender">parent object</param>
        private void FrameUIParameterValueChanged(object sender)
        {
            // Any change in the linked frame can change how this link looks, so the icon is marked
            // dirty and the change is forwarded as this link's PositionChanged.
            this.IsIconDirty = true;
            this.OnParameterValueChange();
        }

        /// <summary>
        /// Position changed event
        /// </summary>
        public event ParameterValueChanged PositionChanged;

        /// <summary>
        /// On validate
        /// </summary>
        private void OnParameterValueChange()
        {
            // dispatch event
            // conditional call, this protects against someone taking our event away just before we got to call it
            if (this.PositionChanged != null)
            {
                // Passes this link as the sender, including when the change came from the linked
                // frame.
                this.PositionChanged(this);
            }
        }

        /// <summary>
        /// This function tracks the removal of linkentity for any PropertyGrid binds that might have taken place.
        /// </summary>
        /// <param name="ent">linkentity to be removed</param>
        public override void RemoveItem(EntityUI ent)
        {
            // Besides the base removal, drops every PositionChanged subscriber and unsubscribes
            // from the frame, so that later frame edits no longer reach a removed link.
            base.RemoveItem(ent);

            this.PositionChanged = null;

            if (this.m_FrameUI != null)
            {
                this.m_FrameUI.ParametersChanged -= new ParameterValueChanged(this.FrameUIParameterValueChanged);
            }
        }

        /// <summary>
        /// This keeps track to movement of a linkentity between the indices
        /// </summary>
        /// <param name="pos">current location going to</param>
        public override void MoveItem(int pos)
        {
            // Negative targets are ignored without touching either the tree or the model list.
            if (pos < 0)
            {
                return;
            }

            base.MoveItem(pos);
            // The model list is changed by removing and then inserting. When the target lies after
            // this.Index (as read after base.MoveItem), the removal shifts it down by one. For
            // example, Index 1 and pos 4 insert at 3.
            if (pos > this.Index)
            {
                pos--;
            }

            // Requires the parent to be an AnimationUI, because a null result from the cast would
            // throw on .Entity.
            Animation ani = (this.Parent as AnimationUI).Entity;

            ani.Items.Remove(this.Entity);
            // Clamps the index so Insert cannot go past the end after the removal shortened the
            // list.
            if (pos > ani.Items.Count)
            {
                pos = ani.Items.Count;
            }

            ani.Items.Insert(pos, this.Entity);
        }

        /// <summary>
        /// this function handles the regeneration of the linkentity's icon.
        /// </summary>
        /// <param name="cleanUp">images pool flag</param>
        /// <returns>true if the icon was taken from the frame</returns>
        public override bool MakeIcon(bool cleanUp)
        {
            // Reading Icon here goes through the lazy getter above. The method returns false and
            // leaves the icon alone when there is no icon or no linked frame.
            if (this.Icon == null || this.m_FrameUI == null)
            {
                return false;
            }

            // The link shows the frame's own icon. The setter only stores the reference.
            this.Icon = this.m_FrameUI.Icon;

            return true;
        }

        /// <summary>
        /// Render itself
        /// </summary>
        /// <param name="g">Graphic context</param>
        public override void Draw(Graphics g)
        {
            // Nothing is drawn, not even the selection, while no frame is linked.
            if (this.m_FrameUI == null)
            {
                return;
            }
            // The entity's ARGB color is pushed around the frame's drawing and popped afterwards,
            // so the tint and alpha apply only to this frame.
            GraphicUtils.PushColor(this.Entity.m_nColor);

            // The full entity transform is applied before the frame draws in its own coordinates
            // and is reverted before the selection, which applies its own transforms.
            this.ApplyTransforms(ref g, eTransforms.AllEntity);
            this.m_FrameUI.Draw(g);
            this.RevertTransforms(ref g, eTransforms.AllEntity);
            GraphicUtils.PopColor();
            if (this.m_bSelected)
            {
                this.DrawSelection(g);
            }
        }

        /// <summary>
        /// Draw local selection
        /// </summary>
        /// <param name="g">Graphic context</param>
        public override void DrawSelection(Graphics g)
        {
            // Draw scale selection and control points
            RectangleF bbox = this.m_FrameUI.GetBBox();

            // x, y, w and h are the frame's untransformed box. Under the full entity transform
            // below they land on the scaled, rotated image on screen.
            float x = bbox.X;
            float y = bbox.Y;
            float w = bbox.Width;
            float h = bbox.Height;

            this.ApplyTransforms(ref g, eTransforms.AllEntity);

            // The outline fill is drawn only when the options allow it and the link is selected.
            // The dashed red box and the handles are always drawn.
            if (this.SpriteUI.csParent.optionsParams.ShowSelection)
            {
                // Local selection
                if (this.m_bSelected)
                {
                    m_SolidBrush.Color = m_OutlineColor;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, x, y, w, h);
                }
            }

            // Scale selection and control points
            System.Drawing.Drawing2D.PixelOffsetMode prevPixelOffsetMode = g.PixelOffsetMode;
            // Disables pixel offset for the selection lines. The previous mode is restored at the
            // end.
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;

            // m_Pen is shared by every entity, so its color and dash pattern are set and used
            // under a lock.
            ThreadingUtils.Lock(m_Pen, "FrameLink::DrawSelection");

            // Rectangle around entity
            m_Pen.Color = Color.Red;
            m_Pen.DashPattern = GraphicUtils.m_DashPattern;
            GraphicUtils.DrawRectangle(g, ref EntityUI.m_Pen, x, y, w, h, 1f);

            ThreadingUtils.Unlock(m_Pen, "FrameLink::DrawSelection");

            // restore transforms
            this.RevertTransforms(ref g, eTransforms.AllEntity);

            // Entity OBB box and arrows
            this.ApplyTransforms(ref g, eTransforms.Translate | eTransforms.Rotate);

            // GetPixelSize gives the size of one screen pixel in the current space, which keeps
            // the handles the same size on screen at any zoom.
            float DrawSize = GraphicUtils.GetPixelSize(g);

            // GetBBox already includes the scale and the X,Y offset. Translate is applied to g, so
            // X and Y are subtracted below to avoid counting the offset twice.
            RectangleF r = this.GetBBox();

            // Centers each handle square on its point. The width adds one pixel to the handle
            // size.
            m_RectF.X = m_RectF.Y = -ConstantsUI.CORNER_SIZE * DrawSize / 2.0f;

            m_RectF.X += r.X - this.X;
            m_RectF.Y += r.Y - this.Y;

            m_RectF.Width = m_RectF.Height = ConstantsUI.CORNER_SIZE * DrawSize + DrawSize;

            m_SolidBrush.Color = m_ResizeBoxesColor;
            // Eight handles are drawn by walking the box edge in half-width and half-height steps:
            // top-left, top-middle, top-right, right-middle, bottom-right, bottom-middle,
            // bottom-left and left-middle.
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
            m_RectF.X += r.Width / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
            m_RectF.X += r.Width / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
            m_RectF.Y += r.Height / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
            m_RectF.Y += r.Height / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
            m_RectF.X -= r.Width / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.X -= r.Width / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.Y -= r.Height / 2.0f;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            // restore transforms
            this.RevertTransforms(ref g, eTransforms.Rotate);

            // The rotation is reverted before this, so the center marker is drawn at the link's
            // position without rotation. Translate is reverted only afterwards.
            if (this.m_bSelected)
            {
                // Entity OBB box and arrows
                this.DrawCenter(g, 0, 0);
            }

            // restore transforms
            this.RevertTransforms(ref g, eTransforms.Translate);

            // Restores the caller's pixel offset mode after all transforms are reverted.
            g.PixelOffsetMode = prevPixelOffsetMode;
        }

        /// <summary>
        /// Rotate the entity from outside (for example from spriteUI.UserRotate())
        /// </summary>
        /// <param name="ScreenPoint">Screen point to find rotation angle, Point may be changed during function, returns first point in local space</param>
        public override void Rotate(ref Point ScreenPoint)
        {
            // Only the parent transforms are inverted, so the point lands in the space where X,Y
            // is the link's pivot.
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            this.ApplyTransforms(ref matrix, eTransforms.AllParrent);
            matrix.Invert();

            EntityUI.m_Points[0] = ScreenPoint;
            matrix.TransformPoints(EntityUI.m_Points);

            // The new angle is the direction from the pivot (X,Y) to the cursor. The Angle setter
            // normalizes it, records undo and raises the event.
            this.Angle = (float)MathUtils.AngleX(EntityUI.m_Points[0].X, EntityUI.m_Points[0].Y, this.X, this.Y);
        }

        /// <summary>
        /// Rotate the entity about its rotation point (local 0,0 in screen space) to angle "ang" 
        /// </summary>
        /// <param name="angle">rotate angle to fix</param>
        public override void Rotate(float angle)
        {
            this.Angle = angle;
        }

        /// <summary>
        /// Draw rotation angle in respect to current rotation center
        /// </summary>
        /// <param name="g">Graphic context</param>
        /// <param name="ScreenPoint">Point in screen space</param>
        public override void DrawRotationArc(Graphics g, ref Point ScreenPoint)
        {
            // The widget shows the stored Angle, while the line and label below follow the cursor.
            this.ApplyTransforms(ref g, eTransforms.NoRotate); // apply up to parent (not this) transform

            this.DrawRotationWidget(g, this.Angle);

            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            this.ApplyTransforms(ref matrix, eTransforms.NoRotate); // apply up to parent (not this) transform

            matrix.Invert();
            // Maps the cursor into the same space the graphics now use, so the line runs from the
            // local origin to the cursor.
            EntityUI.m_PointsF[0] = ScreenPoint;
            matrix.TransformPoints(EntityUI.m_PointsF);

            ThreadingUtils.Lock(m_Pen, "FrameLink::DrawRotationArc");
            m_Pen.Color = Color.Blue;
            GraphicUtils.DrawLine(g, m_Pen, 0f, 0f, EntityUI.m_PointsF[0].X, EntityUI.m_PointsF[0].Y, 1f);
            ThreadingUtils.Unlock(m_Pen, "FrameLink::DrawRotationArc");
            // The label is the cursor's angle about the origin, drawn 10 units to the right of the
            // cursor.
            GraphicUtils.DrawString(g, MathUtils.AngleX(EntityUI.m_PointsF[0].X, EntityUI.m_PointsF[0].Y, 0, 0).ToString(), Brushes.Black, EntityUI.m_PointsF[0].X + 10f, EntityUI.m_PointsF[0].Y, StringFormat.GenericDefault);

            this.RevertTransforms(ref g, eTransforms.NoRotate); // apply up to parent (not this) transform
        }

        /// <summary>
        /// Draw rotation angle in respect to current rotation center
        /// </summary>
        /// <param name="g">Graphic context</param>
        /// <param name="angle">degree</param>
        public override void DrawRotationArc(Graphics g, int distance, float angle)
        {
            this.ApplyTransforms(ref g, eTransforms.NoRotate); // apply up to parent (not this) transform

            this.DrawRotationWidget(g, this.Angle);

            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            this.ApplyTransforms(ref matrix, eTransforms.NoRotate); // apply up to parent (not this) transform

            // The line end is at polar coordinates (distance, angle) around the origin. An angle
            // of 0 gives (distance, 0).
            float x = MathUtils.Cos(angle) * distance;
            float y = MathUtils.Sin(angle) * distance;

            ThreadingUtils.Lock(m_Pen, "FrameLink::DrawRotationArc2");
            m_Pen.Color = Color.Blue;
            GraphicUtils.DrawLine(g, m_Pen, 0f, 0f, x, y, 1f);
            ThreadingUtils.Unlock(m_Pen, "FrameLink::DrawRotationArc2");
            // Unlike the point overload, the label shows the angle that was passed in.
            GraphicUtils.DrawString(g, angle.ToString(), Brushes.Black, x, y, StringFormat.GenericDefault);

            this.RevertTransforms(ref g, eTransforms.NoRotate); // apply up to parent (not this) transform
        }

        /// <summary>
        /// Get left edge
        /// </summary>
        /// <returns>Left coordinate</returns>
        public int GetLeft()
        {
            // A negative Width places the left edge before X. For example, X 50 and Width -20 give
            // left 30 and right 50.
            if (this.Width < 0)
            {
                return this.X + this.Width;
            }

            return this.X;
        }

        /// <summary>
        /// Get right edge
        /// </summary>
        /// <returns>Right coordinate</returns>
        public int GetRight()
        {
            if (this.Width > 0)
            {
                return this.X + this.Width;
            }

            return this.X;
        }

        /// <summary>
        /// Get top edge
        /// </summary>
        /// <returns>Top coordinate</returns>
        public int GetTop()
        {
            // Top and bottom mirror the left and right logic for a negative Height after a
            // vertical flip.
            if (this.Height < 0)
            {
                return this.Y + this.Height;
            }

            return this.Y;
        }

        /// <summary>
        /// Get bottom edge
        /// </summary>
        /// <returns>Bottom coordinate</returns>
        public int GetBottom()
        {
            if (this.Height > 0)
            {
                return this.Y + this.Height;
            }

            return this.Y;
        }

        /// <summary>
        /// Calculate enclosing Rectangle for rotated FrameLink
        /// </summary>
        /// <remarks>
        /// Used for:
        /// Strict scaling while drawing 
        /// Cached bounding box calculation (here)
        /// BBox calculation for Frame
        /// </remarks>
        /// <returns>BBox</returns>
        public override RectangleF GetBBox()
        {
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            // Only the scale is applied, so the result is the axis-aligned box of the scaled,
            // unrotated frame moved to X,Y. Rotation is added later by the graphics transform in
            // DrawSelection.
            this.ApplyTransforms(ref matrix, eTransforms.Scale);

            // Overwrites the shared m_RectF buffer.
            m_RectF = this.m_FrameUI.GetBBox();
            float left = m_RectF.Left;
            float top = m_RectF.Top;
            float right = m_RectF.Right;
            float bottom = m_RectF.Bottom;

            PointF[] m_Corners =
            {
                new System.Drawing.PointF(left, top),
                new System.Drawing.PointF(left, bottom),
                new System.Drawing.PointF(right, top),
                new System.Drawing.PointF(right, bottom)
            };

            // The scale can be negative after a flip, so corners can swap sides. Taking min and
            // max keeps Width and Height positive. For example, a 10-wide frame with Width -20
            // spans x from -20 to 0, so the box has X -20 and width 20 before X is added.
            matrix.TransformPoints(m_Corners);

            RectangleF Rect = m_RectF;
            Rect.X = Math.Min(Math.Min(m_Corners[0].X, m_Corners[1].X), Math.Min(m_Corners[2].X, m_Corners[3].X));
            Rect.Y = Math.Min(Math.Min(m_Corners[0].Y, m_Corners[1].Y), Math.Min(m_Corners[2].Y, m_Corners[3].Y));
            Rect.Width = Math.Max(Math.Max(m_Corners[0].X, m_Corners[1].X), Math.Max(m_Corners[2].X, m_Corners[3].X)) - Rect.X;
            Rect.Height = Math.Max(Math.Max(m_Corners[0].Y, m_Corners[1].Y), Math.Max(m_Corners[2].Y, m_Corners[3].Y)) - Rect.Y;
            // The matrix holds no translation, so the position is added here by hand.
            Rect.X += this.X;
            Rect.Y += this.Y;

            return Rect;
        }

        /// <summary>
        /// Calculate enclosing Rectangle for rotated FrameLink
        /// </summary>
        /// <remarks>
        /// Used for vconly zoomsel calculation
        /// </remarks>
        /// <returns>BBox</returns>
        public override RectangleF GetBBoxWithTransforms()
        {
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            // Includes the base transforms plus translate, rotate and scale, so the box is the
            // axis-aligned hull of the fully transformed corners and X,Y is already inside the
            // matrix.
            this.ApplyTransforms(ref matrix, eTransforms.AllEntity);

            m_RectF = this.m_FrameUI.GetBBox();
            float left = m_RectF.Left;
            float top = m_RectF.Top;
            float right = m_RectF.Right;
            float bottom = m_RectF.Bottom;

            PointF[] m_Corners =
            {
                new System.Drawing.PointF(left, top),
                new System.Drawing.PointF(left, bottom),
                new System.Drawing.PointF(right, top),
                new System.Drawing.PointF(right, bottom)
            };

            matrix.TransformPoints(m_Corners);

            RectangleF Rect = Rectangle.Empty;
            Rect.X = Math.Min(Math.Min(m_Corners[0].X, m_Corners[1].X), Math.Min(m_Corners[2].X, m_Corners[3].X));
            Rect.Y = Math.Min(Math.Min(m_Corners[0].Y, m_Corners[1].Y), Math.Min(m_Corners[2].Y, m_Corners[3].Y));
            Rect.Width = Math.Max(Math.Max(m_Corners[0].X, m_Corners[1].X), Math.Max(m_Corners[2].X, m_Corners[3].X)) - Rect.X;
            Rect.Height = Math.Max(Math.Max(m_Corners[0].Y, m_Corners[1].Y), Math.Max(m_Corners[2].Y, m_Corners[3].Y)) - Rect.Y;

            return Rect;
        }

        /// <summary>
        /// Rotate
        /// </summary>
        /// <param name="angle">angle</param>
        public override void TransformRotate(int angle)
        {
            // Relative rotation. The Angle setter wraps the sum into 0 to 360.
            this.Angle += angle;
        }

        /// <summary>
        /// Flip
        /// </summary>
        /// <param name="horizontal">Horizantal flip</param>
        /// <param name="vertical">Vertical flip</param>
        public override void TransformFlip(bool horizontal, bool vertical)
        {
            if (horizontal)
            {
                // Negating the size turns the scale factor negative, which mirrors the frame about
                // the link's origin. A size of 0 stays 0 and records nothing.
                this.Width = -1 * this.Width;
            }

            if (vertical)
            {
                this.Height = -1 * this.Height;
            }
        }

        /// <summary>
        /// Rotate entity saving left bottom corner of BBox as center of rotation
        /// </summary>
        /// <param name="angle">angle</param>
        public override void TransformRotate2(int angle)
        {
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            this.ApplyTransforms(ref matrix, eTransforms.AllEntity);

            m_RectF = this.m_FrameUI.GetBBox();
            float left = m_RectF.Left;
            float top = m_RectF.Top;
            float right = m_RectF.Right;
            float bottom = m_RectF.Bottom;

            PointF[] m_Corners =
            {
                new System.Drawing.PointF(left, top),
                new System.Drawing.PointF(left, bottom),
                new System.Drawing.PointF(right, top),
                new System.Drawing.PointF(right, bottom)
            };

            // The corners before rotating are sorted with SortUtils.ComparePointFByYX, and the
            // corner that sorts first is kept as the anchor.
            matrix.TransformPoints(m_Corners);

            Array.Sort(m_Corners, SortUtils.ComparePointFByYX);

            // Rotate
            this.Angle += angle;

            matrix.Reset();
            // Rebuilds the matrix after the angle change so the same frame corners are transformed
            // with the new rotation.
            this.ApplyTransforms(ref matrix, eTransforms.AllEntity);

            PointF[] m_NewCorners =
            {
                new System.Drawing.PointF(left, top),
                new System.Drawing.PointF(left, bottom),
                new System.Drawing.PointF(right, top),
                new System.Drawing.PointF(right, bottom)
            };

            matrix.TransformPoints(m_NewCorners);

            Array.Sort(m_NewCorners, SortUtils.ComparePointFByYX);

            int cornerNum = 0;
            int cornerNum1 = 0;

            // Shifts the position by the anchor's movement so that corner stays put. If it moved
            // by (+3,-2), X drops by 3 and Y rises by 2. The int cast truncates fractions.
            this.X += (int)(m_Corners[cornerNum].X - m_NewCorners[cornerNum1].X);
            this.Y += (int)(m_Corners[cornerNum].Y - m_NewCorners[cornerNum1].Y);
        }

        /// <summary>
        /// Flip entity saving left bottom corner of BBox as center of flip
        /// </summary>
        /// <param name="horizontal">horizontal flip</param>
        /// <param name="vertical">vertical flip</param>
        public override void TransformFlip2(bool horizontal, bool vertical)
        {
            RectangleF BBox0 = this.GetBBoxWithTransforms();

            // Comparing the hull before and after the flip lets the position be shifted so the
            // hull's minimum X and Y stay fixed. For example, BBox0.X 10 and BBox1.X -10 move X by
            // +20.
            this.TransformFlip(horizontal, vertical);

            RectangleF BBox1 = this.GetBBoxWithTransforms();

            this.X -= (int)(BBox1.X - BBox0.X);
            this.Y -= (int)(BBox1.Y - BBox0.Y);
        }

        /// <summary>
        /// Test point
        /// </summary>
        /// <param name="ScreenPoint">Point in screen space</param>
        /// <returns>entity selected by point</returns>
        public override EntityUI HitTest(ref Point ScreenPoint)
        {
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            // Inverting the whole transform chain maps the screen point into the frame's own
            // coordinates, where a plain rectangle test is enough even when the link is rotated or
            // flipped.
            this.ApplyTransforms(ref matrix, eTransforms.All);
            matrix.Invert();

            EntityUI.m_Points[0] = ScreenPoint;
            matrix.TransformPoints(EntityUI.m_Points);

            m_RectF = this.m_FrameUI.GetBBox();
            if (m_RectF.Contains(EntityUI.m_Points[0].X, EntityUI.m_Points[0].Y))
            {
                return this;
            }

            // A point outside the frame box misses, and no child is tested.
            return null;
        }

        /// <summary>
        /// Apply transforms in right order
        /// </summary>
        /// <param name="m">Matrix</param>
        /// <param name="transform">mask</param>
        public override void ApplyTransforms(ref Matrix2D m, eTransforms transform)
        {
            // The base transforms come first, then this link's translate, rotate and scale, in
            // that order. RevertTransforms undoes them in the reverse order.
            base.ApplyTransforms(ref m, transform);

            if ((transform & eTransforms.Translate) != 0)
            {
                m.Translate(this.X, this.Y);
            }

            if ((transform & eTransforms.Rotate) != 0)
            {
                m.Rotate(this.Angle);
            }

            if ((transform & eTransforms.Scale) != 0)
            {
                // A frame with zero size would divide by zero, so scaling is skipped.
                // RevertTransforms skips it under the same condition, which keeps the pair
                // balanced.
                if (this.m_FrameUI.Width == 0 || this.m_FrameUI.Height == 0)
                {
                    return;
                }

                // The scale is the link size over the frame size. For example, Width 30 on a
                // 15-wide frame gives 2, and Width -15 gives -1, a mirror.
                float xScale = this.Width / (float)this.m_FrameUI.Width;
                float yScale = this.Height / (float)this.m_FrameUI.Height;
                if (xScale == 0)
                {
                    // A zero scale would make the matrix singular, which breaks Invert in HitTest
                    // and ScaleTest and the 1/x in Revert. A tiny value keeps it invertible.
                    xScale = 0.00000001f;
                }

                if (yScale == 0)
                {
                    yScale = 0.00000001f;
                }

                m.Scale(xScale, yScale);
            }
        }

        /// <summary>
        /// Apply inverted transform
        /// </summary>
        /// <param name="m">Matrix</param>
        /// <param name="transform">mask</param>
        public override void RevertTransforms(ref Matrix2D m, eTransforms transform)
        {
            // Undoes scale, then rotate, then translate, the exact reverse of ApplyTransforms, so
            // an apply followed by a revert with the same mask cancels out.
            if ((transform & eTransforms.Scale) != 0 && this.m_FrameUI.Width != 0 && this.m_FrameUI.Height != 0)
            {
                float xScale = this.Width / (float)this.m_FrameUI.Width;
                float yScale = this.Height / (float)this.m_FrameUI.Height;

                if (xScale == 0)
                {
                    xScale = 0.00000001f;
                }

                if (yScale == 0)
                {
                    yScale = 0.00000001f;
                }

                // Uses the same clamped factors as ApplyTransforms, so the reciprocal cancels it
                // exactly.
                m.Scale(1 / xScale, 1 / yScale);
            }

            if ((transform & eTransforms.Rotate) != 0)
            {
                m.Rotate(-this.Angle);
            }

            if ((transform & eTransforms.Translate) != 0)
            {
                m.Translate(-this.X, -this.Y);
            }

            base.RevertTransforms(ref m, transform);
        }

        /// <summary>
        /// Apply transforms in right order
        /// </summary>
        /// <param name="g">Graphic context</param>
        /// <param name="transform">mask</param>
        public override void ApplyTransforms(ref Graphics g, eTransforms transform)
        {
            base.ApplyTransforms(ref g, transform);

            if ((transform & eTransforms.Translate) != 0)
            {
                g.TranslateTransform(this.X, this.Y);
            }

            if ((transform & eTransforms.Rotate) != 0)
            {
                g.RotateTransform(this.Angle);
            }

            // Mirrors the matrix overload for a Graphics object. The two must stay identical, or
            // the drawing and hit testing will disagree.
            if ((transform & eTransforms.Scale) != 0)
            {
                if (this.m_FrameUI.Width == 0 || this.m_FrameUI.Height == 0)
                {
                    return;
                }

                float xScale = this.Width / (float)this.m_FrameUI.Width;
                float yScale = this.Height / (float)this.m_FrameUI.Height;
                if (xScale == 0)
                {
                    xScale = 0.00000001f;
                }

                if (yScale == 0)
                {
                    yScale = 0.00000001f;
                }

                g.ScaleTransform(xScale, yScale);
            }
        }

        /// <summary>
        /// Apply inverted transform
        /// </summary>
        /// <param name="g">Graphic context</param>
        /// <param name="transform">mask</param>
        public override void RevertTransforms(ref Graphics g, eTransforms transform)
        {
            // The reverse order matters because Graphics transform calls compose in sequence, and
            // only undoing the last one first restores the previous state.
            if ((transform & eTransforms.Scale) != 0 && this.m_FrameUI.Width != 0 && this.m_FrameUI.Height != 0)
            {
                float xScale = this.Width / (float)this.m_FrameUI.Width;
                float yScale = this.Height / (float)this.m_FrameUI.Height;

                if (xScale == 0)
                {
                    xScale = 0.00000001f;
                }

                if (yScale == 0)
                {
                    yScale = 0.00000001f;
                }

                g.ScaleTransform(1 / xScale, 1 / yScale);
            }

            if ((transform & eTransforms.Rotate) != 0)
            {
                g.RotateTransform(-this.Angle);
            }

            if ((transform & eTransforms.Translate) != 0)
            {
                g.TranslateTransform(-this.X, -this.Y);
            }

            base.RevertTransforms(ref g, transform);
        }

        #region Moving

        public override void StartMoving(ref Point ScreenPoint)
        {
            // Moves are measured in parent space, the same space as X and Y, so point deltas can
            // be added to the position directly.
            Point WorldPoint = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.AllParrent);
            base.StartMoving(ref WorldPoint);
        }

        /// <summary>
        /// Stop moving entity
        /// </summary>
        /// <param name="WorldPoint">Position in global space</param>
        public override void EndMoving(ref Point ScreenPoint)
        {
            Point WorldPoint = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.AllParrent);
            if (this.SpriteUI.urManager.CurrentAction != null)
            {
                // The entity fields are written directly below, bypassing the X and Y setters, so
                // undo entries are added by hand and only for the axes that actually moved.
                if (WorldPoint.X - this.currentPoint.X != 0)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");
                }

                if (WorldPoint.Y - this.currentPoint.Y != 0)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");
                }
            }

            // Adds the delta from currentPoint. For example, a point moving from (100,50) to
            // (104,50) adds 4 to m_nX and records only "X".
            this.Entity.m_nX += WorldPoint.X - this.currentPoint.X;
            this.Entity.m_nY += WorldPoint.Y - this.currentPoint.Y;

            this.OnParameterValueChange();
            // Hands the converted point, not the screen point, to the base, which keeps
            // currentPoint in the same space.
            base.EndMoving(ref WorldPoint);
        }

        /// <summary>
        /// Continue moving entity
        /// </summary>
        /// <param name="WorldPoint">Position in global space</param>
        public override void Move(ref Point ScreenPoint)
        {
            Point WorldPoint = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.AllParrent);
            if (this.SpriteUI.urManager.CurrentAction != null)
            {
                if (WorldPoint.X - this.currentPoint.X != 0)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");
                }

                if (WorldPoint.Y - this.currentPoint.Y != 0)
                {
                    this.SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");
                }
            }

            // Applies the step's delta like EndMoving, but raises no PositionChanged. The event
            // fires once when the move ends.
            this.Entity.m_nX += WorldPoint.X - this.currentPoint.X;
            this.Entity.m_nY += WorldPoint.Y - this.currentPoint.Y;

            base.Move(ref WorldPoint);
        }

        #endregion

        /// <summary>
        /// Get cursor for screen point
        /// </summary>
        /// <param name="ScreenPoint">Point in screen space</param>
        /// <returns>Cursor</returns>
        public override Cursor GetCursor(ref Point ScreenPoint)
        {
            // ScaleTest returns combined flags for corners. The NW, NE, SE and SW cases share the
            // diagonal cursors.
            eResizeDirection d = this.ScaleTest(ref ScreenPoint, null);
            switch (d)
            {
                case eResizeDirection.NW:
                    return Cursors.SizeNWSE;
                case eResizeDirection.N:
                    return Cursors.SizeNS;
                case eResizeDirection.NE:
                    return Cursors.SizeNESW;
                case eResizeDirection.E:
                    return Cursors.SizeWE;
                case eResizeDirection.SE:
                    return Cursors.SizeNWSE;
                case eResizeDirection.S:
                    return Cursors.SizeNS;
                case eResizeDirection.SW:
                    return Cursors.SizeNESW;
                case eResizeDirection.W:
                    return Cursors.SizeWE;
                case eResizeDirection.None:
                    // Off the handles but on the frame, the cursor offers a move. Otherwise the
                    // base decides.
                    if (this.HitTest(ref ScreenPoint) != null)
                    {
                        return Cursors.SizeAll;
                    }

                    break;
            }

            return base.GetCursor(ref ScreenPoint);
        }

        /// <summary>
        /// Fix parameters changed in scale
        /// </summary>
        /// <param name="dx">x changed</param>
        /// <param name="dy">y changed</param>
        /// <param name="dw">width changed</param>
        /// <param name="dh">height changed</param>
        public void ChangeParameters(int dx, int dy, int dw, int dh)
        {
            // All-zero deltas change nothing, so a Scale step without net movement leaves the link
            // as it is.
            if ((dx != 0) || (dy != 0) || (dw != 0) || (dh != 0))
            {
                // The values are absolute, computed from the snapshot, so repeated Scale calls in
                // one drag do not compound. With scaleOldW 40 and dw 10, Width is 50 on every
                // call. Each setter still records its own undo entry and event.
                this.X = this.scaleOldX + dx;
                this.Y = this.scaleOldY + dy;
                int w = dw + this.scaleOldW;
                int h = dh + this.scaleOldH;
                this.Width = w;
                this.Height = h;
                this.IsIconDirty = true;

                this.OnParameterValueChange();
            }
        }

        /// <summary>
        /// Start scaling
        /// </summary>
        /// <param name="ScreenPoint">Point in screen space</param>
        public override void StartScaling(ref Point ScreenPoint)
        {
            // NoTranslate keeps the rotation, so drag deltas are measured along the link's own
            // axes. The Scale step converts them back with the angle.
            Point p = this.ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);

            this.scaleOldX = this.X;
            this.scaleOldY = this.Y;
            this.scaleOldW = this.Width;
            this.scaleOldH = this.Height;
            // The handle under the cursor is fixed for the whole drag, so Scale keeps acting on
            // the same edges even when the cursor leaves the handle.
            this.m_eResizeDirection = this.ScaleTest(ref ScreenPoint, null);
            base.StartScaling(ref p);
        }

        /// <summary>
        /// Scale
        /// </summary>
        /// <param name="ScreenPoint">Point in screen space</param>
        public override void Scale(ref Point ScreenPoint)
        {
            Point p = this.ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            RectangleF BBox = this.m_FrameUI.GetBBox();

            int offsetX = 0;
            int offsetY = 0, scaleXValue = 0, scaleYValue = 0;
            // Dragging a top or left edge changes the size and moves the origin. The local delta
            // is rotated by Angle into an offset for X,Y so the opposite edge stays in place.
            if ((this.m_eResizeDirection & eResizeDirection.NW) == eResizeDirection.NW)
            {
                float lclscaleYValue = p.Y - this.firstPoint.Y;
                offsetX = -(int)(lclscaleYValue * MathUtils.Sin(this.Angle));
                offsetY = (int)(lclscaleYValue * MathUtils.Cos(this.Angle));
                // The sign depends on which side of the origin the frame lies. When Bottom is
                // greater than 0 the frame extends downward, so dragging the top edge down by 5
                // gives offsetY 5 and a height change of -5 at angle 0.
                if (BBox.Bottom > 0)
                {
                    scaleYValue = (int)(-lclscaleYValue);
                }
                else
                {
                    scaleYValue = (int)lclscaleYValue;
                }

                float lclscaleXValue = p.X - this.firstPoint.X;
                offsetX += (int)(lclscaleXValue * MathUtils.Cos(this.Angle));
                offsetY += (int)(lclscaleXValue * MathUtils.Sin(this.Angle));
                if (BBox.Right > 0)
                {
                    scaleXValue = (int)(-lclscaleXValue);
                }
                else
                {
                    scaleXValue = (int)lclscaleXValue;
                }
            }
            else
            {
                if ((this.m_eResizeDirection & eResizeDirection.N) != 0)
                {
                    float lclscaleYValue = p.Y - this.firstPoint.Y;
                    offsetX = -(int)(lclscaleYValue * MathUtils.Sin(this.Angle));
                    offsetY = (int)(lclscaleYValue * MathUtils.Cos(this.Angle));
                    if (BBox.Bottom > 0)
                    {
                        scaleYValue = (int)(-lclscaleYValue);
                    }
                    else
                    {
                        scaleYValue = (int)lclscaleYValue;
                    }
                }

                if ((this.m_eResizeDirection & eResizeDirection.W) != 0)
                {
                    float lclscaleXValue = p.X - this.firstPoint.X;
                    // This uses plain assignment, not +=, so a W drag replaces any N offsets.
                    // Combined north-west drags take the branch above instead.
                    offsetX = (int)(lclscaleXValue * MathUtils.Cos(this.Angle));
                    offsetY = (int)(lclscaleXValue * MathUtils.Sin(this.Angle));
                    if (BBox.Right > 0)
                    {
                        scaleXValue = (int)(-lclscaleXValue);
                    }
                    else
                    {
                        scaleXValue = (int)lclscaleXValue;
                    }
                }
            }

            // Dragging a bottom or right edge only changes the size, so no origin offset is
            // computed and the origin stays put.
            if ((this.m_eResizeDirection & eResizeDirection.S) != 0)
            {
                float lclscaleYValue = p.Y - this.firstPoint.Y;
                if (BBox.Bottom > 0)
                {
                    scaleYValue = (int)(lclscaleYValue);
                }
                else
                {
                    // When the frame lies above the origin (Bottom at most 0), moving down shrinks
                    // it, so the sign is flipped.
                    scaleYValue = -(int)lclscaleYValue;
                }
            }

            if ((this.m_eResizeDirection & eResizeDirection.E) != 0)
            {
                float lclscaleXValue = p.X - this.firstPoint.X;
                if (BBox.Right > 0)
                {
                    scaleXValue = (int)lclscaleXValue;
                }
                else
                {
                    scaleXValue = (int)(-lclscaleXValue);
                }
            }

            // The deltas are from the start of the drag and are truncated to int, and
            // ChangeParameters applies them to the snapshot.
            this.ChangeParameters(offsetX, offsetY, scaleXValue, scaleYValue);
            base.Scale(ref p);
        }

        /// <summary>
        /// End scale
        /// </summary>
        /// <param name="ScreenPoint">Point in screen space</param>
        public override void EndScaling(ref Point ScreenPoint)
        {
            Point p = this.ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            base.EndScaling(ref p);
        }

        /// <summary>
        /// Scale direction calculation for point using func ScaleTestWP
        /// </summary>
        /// <param name="ScreenPoint">Point in screen space</param>
        /// <param name="matrix">Matrix to calculate World point</param>
        /// <returns>eResizeDirection</returns>
        public override eResizeDirection ScaleTest(ref Point ScreenPoint, Matrix2D matrix)
        {
            // A caller may pass a prepared matrix. Otherwise an identity matrix is used, and the
            // full link transform is appended either way.
            if (matrix == null)
            {
                matrix = new Matrix2D();
                matrix.Reset();
            }

            // After inversion the screen point is in the frame's untransformed coordinates, where
            // the handle bands are simple rectangles.
            this.ApplyTransforms(ref matrix, eTransforms.All);
            matrix.Invert();

            EntityUI.m_PointsF[0] = ScreenPoint;
            matrix.TransformPoints(EntityUI.m_PointsF);

            return this.ScaleTestWP(ref EntityUI.m_PointsF[0]);
        }

        /// <summary>
        /// Calculate scale direction for world point
        /// </summary>
        /// <param name="wp">Point in world space</param>
        /// <returns>eResizeDirection</returns>
        private eResizeDirection ScaleTestWP(ref PointF wp)
        {
            eResizeDirection edir = eResizeDirection.None;

            RectangleF BBox = this.m_FrameUI.GetBBox();

            float x = BBox.X;
            float y = BBox.Y;
            float w = BBox.Width;
            float h = BBox.Height;

            // The handle thickness is CORNER_SIZE screen pixels divided by the zoom.
            float pixelSize = 1.0f / this.SpriteUI.Zoom;
            float pixelsDraw = ConstantsUI.CORNER_SIZE * pixelSize;
            // Scale horizontal
            m_RectF.X = -pixelsDraw / 2.0f + x;
            // The first band runs along the top edge of the frame box. It is centered on the edge
            // and is as wide as the box plus the handle.
            m_RectF.Y = -pixelsDraw / 2.0f + y;
            m_RectF.Width = pixelsDraw + pixelSize + w;
            m_RectF.Height = pixelsDraw + pixelSize;

            // Whether the top band counts as N or S depends only on BBox.Bottom. A frame extending
            // below the origin treats its top edge as N.
            if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
            {
                if (this.Height > 0)
                {
                    if (BBox.Bottom <= 0)
                    {
                        edir |= eResizeDirection.S;
                    }
                    else
                    {
                        edir |= eResizeDirection.N;
                    }
                }
                else if (BBox.Bottom <= 0)
                {
                    edir |= eResizeDirection.S;
                }
                else
                {
                    edir |= eResizeDirection.N;
                }
            }
            else
            {
                // Otherwise the same band is moved down by the box height and tested as the bottom
                // edge, with the labels swapped.
                m_RectF.Y += h;

                if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
                {
                    if (this.Height > 0)
                    {
                        if (BBox.Bottom <= 0)
                        {
                            edir |= eResizeDirection.N;
                        }
                        else
                        {
                            edir |= eResizeDirection.S;
                        }
                    }
                    else if (BBox.Bottom <= 0)
                    {
                        edir |= eResizeDirection.N;
                    }
                    else
                    {
                        edir |= eResizeDirection.S;
                    }
                }
            }

            // Scale vertical
            m_RectF.X = -pixelsDraw / 2.0f + x;
            m_RectF.Y = -pixelsDraw / 2.0f + y;
            m_RectF.Width = pixelsDraw;
            // The vertical band is handle-wide and spans the box height along the left edge. A
            // point can hit both bands, for example near the top-left corner, which gives a
            // combined flag such as N with W.
            m_RectF.Height = pixelsDraw + h;

            if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
            {
                if (this.Width > 0)
                {
                    // A frame lying left of the origin (Right at most 0) treats its left edge as
                    // E, mirroring the top and bottom logic.
                    if (BBox.Right <= 0)
                    {
                        edir |= eResizeDirection.E;
                    }
                    else
                    {
                        edir |= eResizeDirection.W;
                    }
                }
                else if (BBox.Right <= 0)
                {
                    edir |= eResizeDirection.E;
                }
                else
                {
                    edir |= eResizeDirection.W;
                }
            }
            else
            {
                // Shifts the band by the box width to test the right edge.
                m_RectF.X += w;

                if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
                {
                    // East scale test
                    if (this.Width > 0)
                    {
                        if (BBox.Right <= 0)
                        {
                            edir |= eResizeDirection.W;
                        }
                        else
                        {
                            edir |= eResizeDirection.E;
                        }
                    }
                    else if (BBox.Right <= 0)
                    {
                        edir |= eResizeDirection.W;
                    }
                    else
                    {
                        edir |= eResizeDirection.E;
                    }
                }
            }

            // Returns None when the point lies in no band.
            return edir;
        }
    }
}
