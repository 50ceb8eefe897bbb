/*
 * Wraps a ModuleLink entity, which is a module reference with its own position, signed size,
 * rotation angle and ARGB tint, so it can be edited in a property grid and directly on a canvas.
 * Property setters record an undo entry on SpriteUI.urManager's current action, write the entity
 * field and raise PositionChanged. The linked ModuleUI's RegionChanged is forwarded the same way
 * and marks the icon dirty. All geometry goes through paired ApplyTransforms/RevertTransforms
 * calls that translate by X,Y, rotate by Angle and scale by link size over module size. Mouse
 * moving, scaling, rotating and hit testing map screen points back through the inverted transform.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GameWizard.SpriteModel;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using GameWizard.Utils;
using System.Windows.Forms;
using GameWizard;
using System.Drawing.Design;
using GameWizard.SpriteUI.PropertyGridEditors;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Width and Height are signed. A negative value mirrors the module along that axis about the
    /// anchor X,Y, both when drawing and when testing handles.
    /// </summary>
    public class ModuleLinkUI : EntityUIEx
    {
        /// <summary>
        /// Typed view of the base entity field. The getter yields null if the stored entity is not
        /// a ModuleLink.
        /// </summary>
        [Browsable(false)]
        public ModuleLink Entity
        {
            get
            {
                return entity as ModuleLink;
            }
            set
            {
                entity = value;
            }
        }
        [Browsable(false)]
        public override Image Icon
        {
            get
            {
                // The first read borrows the linked module's icon and marks it dirty so that
                // MakeIcon runs once.
                if (m_Icon == null && m_ModuleUI != null)
                {
                    m_Icon = m_ModuleUI.Icon;
                    IsIconDirty = true;
                }
                if (IsIconDirty == true)
                {
                    // The flag is cleared before MakeIcon because MakeIcon reads Icon again.
                    // Clearing it first keeps that nested read from calling MakeIcon a second
                    // time.
                    IsIconDirty = false;
                    MakeIcon(false);
                }
                return m_Icon;
            }
            set
            {
                m_Icon = value;
            }
        }
        /// <summary>
        /// The module that is drawn. The ModuleID setter keeps it in step with Entity.m_nModuleId
        /// and subscribes this link to its RegionChanged. It stays null until ModuleID is first
        /// set, because the constructor does not set it.
        /// </summary>
        public ModuleUI m_ModuleUI;
        #region IModuleAttributes
        [Editor(typeof(SpriteListEditorEx), typeof(UITypeEditor))]
        [Description("Module Id")]
        [Category("ModuleLink")]
        public int ModuleID
        {
            get
            {
                return Entity.m_nModuleId;
            }
            set
            {
                // The undo entry is taken before the lookup, so it holds the id as it was before
                // this assignment.
                if (SpriteUI.urManager.CurrentAction != null)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "ModuleID");
                ModuleUI mui = null;
                mui = (ModuleUI)SpriteUI.Modules.GetEntityById(value);
                // An unknown id falls back to the first module when any exist. For example, with
                // id 42 missing, the link attaches to Items[0] and stores that module's Id, not
                // 42.
                if (mui == null && SpriteUI.Modules.Items.Count > 0)
                {
                    mui = (ModuleUI)SpriteUI.Modules.Items[0];
                }

                if (mui != null)
                {
                    // Detaching from the previous module stops its region edits from marking this
                    // link dirty after the switch.
                    if (m_ModuleUI != null)
                        m_ModuleUI.RegionChanged -= ModuleUIParameterValueChanged;
                    m_ModuleUI = mui;
                    // Width and Height both equal to int.MaxValue mark a size that was never set.
                    // Only then is the module's native size copied; otherwise the existing scaled
                    // size is kept.
                    if (this.Width == int.MaxValue && this.Height == int.MaxValue)
                    {
                        this.Width = mui.Width;
                        this.Height = mui.Height;
                    }
                    m_ModuleUI.RegionChanged += ModuleUIParameterValueChanged;
                    Entity.m_nModuleId = mui.Id;
                    IsIconDirty = true;
                    OnParameterValueChange();
                }
                else
                {
                    mui = (ModuleUI)SpriteUI.Modules.GetEntityById(value);
                    // Reached when the lookup fails and there is no module to fall back on. The
                    // link keeps its previous module and id.
                    MessageBox.Show("Invalid Id.", "Error", MessageBoxButtons.OK);
                }
            }
        }

        [Category("ModuleLink")]
        [Description("X")]
        public int X
        {
            get
            {
                return Entity.m_nX;
            }
            set
            {
                // Assigning the current value records no undo entry and raises no event. The same
                // holds for Y, Width, Height and Angle.
                if (Entity.m_nX != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");
                    Entity.m_nX = value;
                    OnParameterValueChange();
                }
            }
        }

        [Category("ModuleLink")]
        [Description("Y")]
        public int Y
        {
            get
            {
                return Entity.m_nY;
            }
            set
            {
                if (Entity.m_nY != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");
                    Entity.m_nY = value;
                    OnParameterValueChange();
                }
            }
        }

        [Category("ModuleLink")]
        [Description("Module Width after scaling")]
        public int Width
        {
            get
            {
                return Entity.m_nWidth;
            }
            set
            {
                // May be negative after a flip, which mirrors the module horizontally. Its
                // magnitude divided by the module width gives the drawing scale.
                if (Entity.m_nWidth != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Width");
                    Entity.m_nWidth = value;
                    OnParameterValueChange();
                }
            }
        }

        [Category("ModuleLink")]
        [Description("Module Height after scaling")]
        public int Height
        {
            get
            {
                return Entity.m_nHeight;
            }
            set
            {
                // May be negative after a flip, which mirrors the module vertically. Its magnitude
                // divided by the module height gives the drawing scale.
                if (Entity.m_nHeight != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Height");
                    Entity.m_nHeight = value;
                    OnParameterValueChange();
                }
            }
        }

        [Category("ModuleLink")]
        [Description("Module rotate angle.")]
        public float Angle
        {
            get
            {
                return Entity.m_nAngle;
            }
            set
            {
                // The comparison uses the raw value before normalising. Assigning 360 while the
                // angle is 0 therefore passes this check and stores 0 again.
                if (Entity.m_nAngle != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Angle");
                    Entity.m_nAngle = value;
                    // Float remainder keeps the sign of the dividend, so negative results are
                    // lifted by 360. The stored angle always lies in [0, 360): -30 becomes 330 and
                    // 725 becomes 5.
                    Entity.m_nAngle %= 360;
                    if (Entity.m_nAngle < 0)
                    {
                        Entity.m_nAngle += 360;
                    }
                    OnParameterValueChange();
                }
            }
        }

        [Description("Module Width")]
        [Category("Module")]
        public int ModuleWidth
        {
            get
            {
                // The module's native size, not the link's scaled size. It reads 0 while no module
                // is linked.
                if (m_ModuleUI != null)
                    return m_ModuleUI.Width;
                return 0;
            }
        }

        [Description("Module Height")]
        [Category("Module")]
        public int ModuleHeight
        {
            get
            {
                if (m_ModuleUI != null)
                    return m_ModuleUI.Height;
                return 0;
            }
        }

        [Description("Alpha")]
        [Category("Color")]
        public byte Alpha
        {
            get
            {
                // The top byte of the packed ARGB value, in the range 0–255.
                return (byte)((Entity.m_nColor & 0xff000000) >> 24);
            }
            set
            {
                if (SpriteUI.urManager.CurrentAction != null)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Alpha");
                // Replaces only bits 24–31 and keeps the RGB bits. For example, Alpha 0x80 on
                // 0xFF123456 gives 0x80123456.
                Entity.m_nColor = value << 24 | (Entity.m_nColor & 0xffffff);
                OnParameterValueChange();
            }
        }

        [Category("Color")]
        [Description("RGB")]
        public System.Drawing.Color Color
        {
            get
            {
                // The returned colour is always fully opaque; the stored alpha is exposed only
                // through Alpha.
                return System.Drawing.Color.FromArgb(unchecked((int)(0xff000000L | (Entity.m_nColor & 0x00ffffffL))));

            }
            set
            {
                if (SpriteUI.urManager.CurrentAction != null)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Color");

                // Takes the RGB bits of the new colour and keeps the stored alpha byte. For
                // example, stored 0x80FF0000 set to 0xFF0000FF gives 0x800000FF.
                Entity.m_nColor = (int)((value.ToArgb() & 0x00ffffffL) | (Entity.m_nColor & 0xff000000L));
                OnParameterValueChange();
            }
        }
        #endregion

        #region ParameterValueChange
        /// <summary>
        /// Snapshot taken by StartScaling. ChangeParameters adds each drag's total deltas to these
        /// values, so repeated Scale calls do not accumulate.
        /// </summary>
        private int scaleOldX, scaleOldY, scaleOldW, scaleOldH;

        /// <summary>
        /// Raised for any visible change, including colour, angle, module switch and the linked
        /// module's region edits, not only position.
        /// </summary>
        public event ParameterValueChanged PositionChanged;

        void OnParameterValueChange()
        {
            if (PositionChanged != null)
                PositionChanged(this);
        }

        /// <summary>
        /// Handler for the linked module's RegionChanged. The icon is rebuilt on the next Icon
        /// read, and listeners are told as if a property changed.
        /// </summary>
        void ModuleUIParameterValueChanged(object sender)
        {
            IsIconDirty = true;
            OnParameterValueChange();
        }
        #endregion

        public ModuleLinkUI(ModuleLink ml)
        {
            EntityType = eTreeRootType.ModuleLink;
            // The constructor does not link a module; ModuleID must be assigned before drawing or
            // hit testing.
            Entity = ml;
        }

        public override string ToString()
        {
            return "{id=" + this.entity.m_nId + ", x=" + this.X + ", y=" + this.Y + ", w=" + this.Width + ", h=" + this.Height + ", angle=" + this.Angle + ", color=" + this.Entity.m_nColor.ToString("X") + ", module=" + this.m_ModuleUI + "}";
        }

        public override void RemoveItem(EntityUI ent)
        {
            base.RemoveItem(ent);
            // Dropping every PositionChanged subscriber and unhooking from the module's
            // RegionChanged leaves no event links between the removed item and the module.
            PositionChanged = null;
            if (ModuleID < 0 || m_ModuleUI == null)
                return;
            m_ModuleUI.RegionChanged -= ModuleUIParameterValueChanged;
        }

        public override void MoveItem(int pos)
        {
            if (pos < 0)
                return;
            base.MoveItem(pos);
            // Removing the entity shifts every later slot down by one, so a target past the
            // current Index is reduced to land in the intended place.
            if (pos > Index)
                pos--;

            var fui = Parent as FrameUI;
            Frame f = fui.Entity;
            {
                f.Items.Remove(Entity);
                // Clamped so that Insert stays within the list; inserting at Count appends.
                if (pos > f.Items.Count)
                    pos = f.Items.Count;
                f.Items.Insert(pos, Entity);
            }
        }

        public override RectangleF GetBBox()
        {
            // Axis-aligned rectangle from the raw fields, with rotation ignored. Width or Height
            // may be negative here, and the rectangle goes through MathUtils.NormalizeRectangle
            // before it is returned.
            m_Rect.X = X;
            m_Rect.Y = Y;
            m_Rect.Width = Width;
            m_Rect.Height = Height;
            return MathUtils.NormalizeRectangle(m_Rect);
        }

        /// <summary>
        /// Rotated extent of the link. The four corners of an unsigned |Width|×|Height| box are
        /// placed by the translate and rotate matrix plus a sign-only scale, so a flipped link
        /// extends to the other side of X,Y. The smallest box enclosing them is returned.
        /// </summary>
        public override RectangleF GetBBoxWithTransforms()
        {
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            ApplyTransforms(ref matrix, eTransforms.Rotate | eTransforms.Translate);
            matrix.Scale(MathUtils.Sign(Width), MathUtils.Sign(Height));

            int x = 0, y = 0;
            int w = Math.Abs(Width), h = Math.Abs(Height);

            PointF[] points = new PointF[]                                {
                    new PointF(x,     y),
                    new PointF(x,     h),
                    new PointF(w, y),
                    new PointF(w, h)
                };
            matrix.TransformPoints(points);

            RectangleF bbox = System.Drawing.Rectangle.Empty;
            bbox.X = Math.Min(
                Math.Min(
                points[0].X, points[1].X),
                Math.Min(points[2].X, points[3].X));

            bbox.Y = Math.Min(
                Math.Min(
                points[0].Y, points[1].Y),
                Math.Min(points[2].Y, points[3].Y));

            bbox.Width = Math.Max(
                Math.Max(points[0].X, points[1].X),
                Math.Max(points[2].X, points[3].X)) - bbox.X;

            bbox.Height = Math.Max(
                Math.Max(points[0].Y, points[1].Y),
                Math.Max(points[2].Y, points[3].Y)) - bbox.Y;

            return bbox;
        }

        public override void TransformRotate(int angle)
        {
            // Goes through the Angle setter, so the result is normalised and an undo entry is
            // recorded.
            Angle += angle;
        }

        public override void TransformFlip(bool horizontal, bool vertical)
        {
            // Negating a size mirrors about the anchor X,Y, so the image ends up on the other side
            // of the anchor. TransformFlip2 shifts the anchor to avoid this.
            if (horizontal)
            {
                Width *= -1;
            }
            if (vertical)
                Height *= -1;
        }

        /// <summary>
        /// Rotates while pinning a corner. The corners are computed before and after the angle
        /// change, and each list is sorted with SortUtils.ComparePointFByYX. X and Y are then
        /// shifted by the difference between the two first entries, so that corner stays where it
        /// was. The shifts are truncated to int.
        /// </summary>
        public override void TransformRotate2(int angle)
        {
            Matrix2D matrix = new Matrix2D();
            matrix.Reset();
            ApplyTransforms(ref matrix, eTransforms.Rotate | eTransforms.Translate);
            matrix.Scale(MathUtils.Sign(Width), MathUtils.Sign(Height));

            int x = 0, y = 0;
            int w = Math.Abs(Width), h = Math.Abs(Height);

            PointF[] points = new PointF[]                                {
                    new PointF(x,     y),
                    new PointF(x,     h),
                    new PointF(w, y),
                    new PointF(w, h)
                };
            matrix.TransformPoints(points);

            Array.Sort<PointF>(points, new System.Comparison<PointF>(SortUtils.ComparePointFByYX));


            Angle += angle;
 
            {
                matrix.Reset();
                ApplyTransforms(ref matrix, eTransforms.Rotate | eTransforms.Translate);
                matrix.Scale(MathUtils.Sign(Width), MathUtils.Sign(Height));

                PointF[] points2 = new PointF[]                                {
                        new PointF(x,     y),
                        new PointF(x,     h),
                        new PointF(w, y),
                        new PointF(w, h)
                    };
                matrix.TransformPoints(points2);

                Array.Sort<PointF>(points2, new System.Comparison<PointF>(SortUtils.ComparePointFByYX));

                int p = 0;
                int p2 = 0;
                {
                    this.X += (int)(points[p].X - points2[p2].X);
                    this.Y += (int)(points[p].Y - points2[p2].Y);
                }
            }
        }

        /// <summary>
        /// Flips in place by first moving the anchor along the rotated axis by the current size,
        /// then negating it. At angle 0, X=10 and Width=30 become X=40 and Width=-30, so the box
        /// still spans 10–40.
        /// </summary>
        public override void TransformFlip2(bool horizontal, bool vertical)
        {
            if (horizontal)
            {
                X += (int)(Width * MathUtils.Cos(Angle));
                Y += (int)(Width * MathUtils.Sin(Angle));
                Width *= -1;
            }
            if (vertical)
            {
                // The vertical case moves the anchor along the rotated Y axis. At angle 0, Y=5 and
                // Height=20 become Y=25 and Height=-20.
                X += -(int)(Height * MathUtils.Sin(Angle));
                Y += (int)(Height * MathUtils.Cos(Angle));
                Height *= -1;
            }
        }

        public override void Draw(Graphics g)
        {
            if (ModuleID < 0)
                return;

            // The tint is pushed before drawing and popped afterwards, so it applies only to this
            // region. The transforms are reverted with the same flags so that g returns to the
            // caller's state.
            GraphicUtils.PushColor(Entity.m_nColor);
            ApplyTransforms(ref g, eTransforms.AllEntity);
            // Nearest-neighbour sampling with a half-pixel offset keeps scaled module pixels as
            // hard-edged blocks.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            SpriteUI.DrawRegion(g, m_ModuleUI.ImageId, 0, 0, m_ModuleUI.Region);
            RevertTransforms(ref g, eTransforms.AllEntity);
            GraphicUtils.PopColor();

            if (m_bSelected)
                DrawSelection(g);
        }

        public override void DrawSelection(Graphics g)
        {
            int x = X;
            int y = Y;
            float w = this.Width;
            float h = this.Height;

            // Only translation and rotation are applied, so w and h are in link units and the
            // outline matches the scaled size.
            ApplyTransforms(ref g, eTransforms.Rotate | eTransforms.Translate);

            if (this.SpriteUI.csParent.optionsParams.ShowSelection && m_bSelected)
            {
                m_SolidBrush.Color = m_OutlineColor;
                GraphicUtils.FillRectangle(g, m_SolidBrush, 0, 0, w, h);
            }

            // The sign-only scale turns the handle layout toward the side a negative Width or
            // Height extends to.
            g.ScaleTransform(MathUtils.Sign(Width), MathUtils.Sign(Height));

            // Handle size is CORNER_SIZE screen pixels converted to current units, so handles keep
            // their on-screen size at any zoom.
            float pixel = GraphicUtils.GetPixelSize(g);
            var rect = GetBBox();
            m_RectF.X = m_RectF.Y = -(ConstantsUI.CORNER_SIZE * pixel) / 2;
            m_RectF.Width = m_RectF.Height = (ConstantsUI.CORNER_SIZE * pixel) + pixel;
            m_SolidBrush.Color = m_ResizeBoxesColor;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            // Eight handles are placed by walking the box edge: top-left, top-middle, top-right,
            // right-middle, bottom-right, bottom-middle, bottom-left, then left-middle.
            m_RectF.X += rect.Width / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.X += rect.Width / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.Y += rect.Height / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.Y += rect.Height / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.X -= rect.Width / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.X -= rect.Width / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            m_RectF.Y -= rect.Height / 2;
            GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);

            // Applying the same sign scale again cancels the first one. The dashed outline instead
            // uses the signed w and h directly.
            g.ScaleTransform(MathUtils.Sign(Width), MathUtils.Sign(Height));

            PixelOffsetMode prevPixelOffsetMode = g.PixelOffsetMode;
            g.PixelOffsetMode = PixelOffsetMode.None;
            // The pen is a shared field; it is locked while its colour and dash pattern are
            // changed and used.
            ThreadingUtils.Lock(m_Pen, "ModuleLink::DrawSelection");
            m_Pen.Color = Color.Red;
            m_Pen.DashPattern = GraphicUtils.m_DashPattern;
            GraphicUtils.DrawRectangle(g, ref m_Pen, 0, 0, w, h, 1);
            ThreadingUtils.Unlock(m_Pen, "ModuleLink::DrawSelection");

            // Rotation is reverted first so that the centre marker is drawn unrotated at the
            // anchor, before translation is reverted.
            RevertTransforms(ref g, eTransforms.Rotate);

            if (m_bSelected)
                DrawCenter(g, 0, 0);

            RevertTransforms(ref g, eTransforms.Translate);
            g.PixelOffsetMode = prevPixelOffsetMode;
        }

        public override void DrawInRectangle(Graphics g, RectangleF srcRect, RectangleF dstRect)
        {
            // Fits srcRect into a square of its longer side and centres the shorter side. With
            // srcRect (0,0,40,20) and X=10, Y=5: max=40, moveX=10, moveY=10+5=15.
            float max = Math.Max(srcRect.Width, srcRect.Height);
            float moveX = (max - srcRect.Width) / 2 + (X - srcRect.X);
            float moveY = (max - srcRect.Height) / 2 + (Y - srcRect.Y);
            TransformTranslate(ref g, moveX, moveY);
            ApplyTransforms(ref g, eTransforms.Rotate | eTransforms.Scale);

            g.PixelOffsetMode = PixelOffsetMode.Half;
            GraphicUtils.PushColor(Entity.m_nColor);
            SpriteUI.DrawRegion(g, m_ModuleUI.ImageId, 0, 0, m_ModuleUI.Region);
            GraphicUtils.PopColor();

            // Reverted in the same order as applied, so the translation is undone last.
            RevertTransforms(ref g, eTransforms.Rotate | eTransforms.Scale);
            TransformTranslate(ref g, -moveX, -moveY);
        }

        public override void Rotate(ref Point ScreenPoint)
        {
            // Only parent transforms are inverted, so the screen point lands in the same space as
            // X,Y. The angle is then measured from the anchor to that point.
            Matrix2D m = new Matrix2D();
            m.Reset();
            ApplyTransforms(ref m, eTransforms.AllParrent);
            m.Invert();
            m_Points[0] = ScreenPoint;
            m.TransformPoints(m_Points);
            Angle = (float)MathUtils.AngleX(m_Points[0].X, m_Points[0].Y, X, Y);
        }

        public override void Rotate(float angle)
        {
            Angle = angle;
        }

        public override void DrawRotationArc(Graphics g, ref Point ScreenPoint)
        {
            // The widget is drawn in the anchor's unrotated frame. The screen point is mapped into
            // that same frame so the guide line starts at the anchor.
            ApplyTransforms(ref g, eTransforms.NoRotate);
            DrawRotationWidget(g, Angle);

            Matrix2D m = new Matrix2D();
            m.Reset();
            ApplyTransforms(ref m, eTransforms.NoRotate);
            m.Invert();
            m_PointsF[0] = ScreenPoint;
            m.TransformPoints(m_PointsF);

            ThreadingUtils.Lock(m_Pen, "ModuleLink::DrawRotationArc");
            m_Pen.Color = Color.Blue;
            GraphicUtils.DrawLine(g, m_Pen, 0, 0, m_PointsF[0].X, m_PointsF[0].Y, 1);
            ThreadingUtils.Unlock(m_Pen, "ModuleLink::DrawRotationArc");
            // The label shows the angle from the anchor to the pointer, which is the value Rotate
            // would assign.
            GraphicUtils.DrawString(g, MathUtils.AngleX(m_PointsF[0].X, m_PointsF[0].Y, 0, 0).ToString(),
                Brushes.Black, m_PointsF[0].X + 10, m_PointsF[0].Y, StringFormat.GenericDefault);

            RevertTransforms(ref g, eTransforms.NoRotate);
        }

        public override void DrawRotationArc(Graphics g, int distance, float angle)
        {
            ApplyTransforms(ref g, eTransforms.NoRotate);
            DrawRotationWidget(g, Angle);

            Matrix2D m = new Matrix2D();
            m.Reset();
            ApplyTransforms(ref m, eTransforms.NoRotate);

            // The guide's end point is placed from polar values: angle around the anchor at the
            // given distance.
            float x = MathUtils.Cos(angle) * distance;
            float y = MathUtils.Sin(angle) * distance;

            ThreadingUtils.Lock(m_Pen, "ModuleLink::DrawRotationArc2");
            m_Pen.Color = Color.Blue;
            GraphicUtils.DrawLine(g, m_Pen, 0, 0, x, y, 1);
            ThreadingUtils.Unlock(m_Pen, "ModuleLink::DrawRotationArc2");
            GraphicUtils.DrawString(g, angle.ToString(),
                Brushes.Black, x, y, StringFormat.GenericDefault);

            RevertTransforms(ref g, eTransforms.NoRotate);
        }

        /// <summary>
        /// Takes the linked module's icon as its own. It returns false if the current icon or the
        /// module is missing. The Icon read here goes through the getter, which has already cleared
        /// the dirty flag when it calls this method.
        /// </summary>
        public override bool MakeIcon(bool cleanUp)
        {
            if (Icon == null)
                return false;
            if (m_ModuleUI == null)
                return false;
            Icon = m_ModuleUI.Icon;
            return true;
        }

        public override void StartMoving(ref Point ScreenPoint)
        {
            // Converted through the parent transforms so that the reference point shares units
            // with X,Y.
            Point point = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.AllParrent);

            base.StartMoving(ref point);
        }

        public override void EndMoving(ref Point ScreenPoint)
        {
            Point point = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.AllParrent);

            // Undo entries are added only for an axis that actually moved.
            if (SpriteUI.urManager.CurrentAction != null)
            {
                if (point.X - currentPoint.X != 0)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");
                if (point.Y - currentPoint.Y != 0)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");
            }

            // The fields are written directly rather than through the setters, so the only undo
            // entries are the ones added above. PositionChanged is raised once here, at the end of
            // the drag.
            Entity.m_nX += point.X - currentPoint.X;
            Entity.m_nY += point.Y - currentPoint.Y;
            OnParameterValueChange();

            base.EndMoving(ref point);
        }

        public override void Move(ref Point ScreenPoint)
        {
            Point point = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.AllParrent);

            if (SpriteUI.urManager.CurrentAction != null)
            {
                if (point.X - currentPoint.X != 0)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");
                if (point.Y - currentPoint.Y != 0)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");
            }

            // Unlike EndMoving, no PositionChanged is raised while dragging.
            Entity.m_nX += point.X - currentPoint.X;
            Entity.m_nY += point.Y - currentPoint.Y;
            base.Move(ref point);
        }

        public void ChangeParameters(int dx, int dy, int dw, int dh)
        {
            // All-zero deltas change nothing. Otherwise the values are absolute from the
            // StartScaling snapshot: scaleOldW 32 with dw -8 gives Width 24. The setters filter
            // unchanged values and record undo.
            if (dx != 0 || dy != 0 || dw != 0 || dh != 0)
            {
                X = scaleOldX + dx;
                Y = scaleOldY + dy;
                var w = dw + scaleOldW;
                var h = dh + scaleOldH;
                {
                    Width = w;
                    Height = h;
                }

                IsIconDirty = true;
                OnParameterValueChange();
            }
        }

        public override void StartScaling(ref Point ScreenPoint)
        {
            Point point = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            // The handle under the press point decides the resize direction for the whole drag.
            m_eResizeDirection = ScaleTest(ref ScreenPoint, null);
            scaleOldX = X;
            scaleOldY = Y;
            scaleOldW = Width;
            scaleOldH = Height;
            base.StartScaling(ref point);
        }

        public override void Scale(ref Point ScreenPoint)
        {
            // Only differences from firstPoint are used, so any fixed offset in this space cancels
            // out.
            Point point = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);

            int deltaX = 0, deltaY = 0, deltaW = 0, deltaH = 0;
            // Dragging a north or west edge moves the anchor along the rotated axis and shrinks
            // the size by the same amount, so the opposite edge stays fixed. At angle 0, dragging
            // the west edge 5 units right gives deltaX=5 and deltaW=-5.
            if ((m_eResizeDirection & eResizeDirection.NW) == eResizeDirection.NW)
            {
                {
                    float dy = point.Y - firstPoint.Y;
                    deltaX += -(int)(dy * MathUtils.Sin(Angle));
                    deltaY += (int)(dy * MathUtils.Cos(Angle));
                    deltaH += -(int)(dy);
                }
                {
                    float dx = point.X - firstPoint.X;
                    deltaX += (int)(dx * MathUtils.Cos(Angle));
                    deltaY += (int)(dx * MathUtils.Sin(Angle));
                    deltaW += -(int)(dx);
                }
            }
            else
            {
                if ((m_eResizeDirection & eResizeDirection.N) != eResizeDirection.None)
                {
                    float d = point.Y - firstPoint.Y;
                    deltaX += -(int)(d * MathUtils.Sin(Angle));
                    deltaY += (int)(d * MathUtils.Cos(Angle));
                    deltaH += -(int)(d);
                }
                if ((m_eResizeDirection & eResizeDirection.W) != eResizeDirection.None)
                {
                    float d = point.X - firstPoint.X;
                    deltaX += (int)(d * MathUtils.Cos(Angle));
                    deltaY += (int)(d * MathUtils.Sin(Angle));
                    deltaW += -(int)(d);
                }
            }

            // South and east edges change only the size; the anchor stays put.
            if ((m_eResizeDirection & eResizeDirection.S) != eResizeDirection.None)
            {
                float dy = point.Y - firstPoint.Y;
                deltaH += (int)(dy);
            }
            if ((m_eResizeDirection & eResizeDirection.E) != eResizeDirection.None)
            {
                float dx = point.X - firstPoint.X;
                deltaW += (int)(dx);
            }

            ChangeParameters(deltaX, deltaY, deltaW, deltaH);
            base.Scale(ref point);
        }

        public override void EndScaling(ref Point ScreenPoint)
        {
            Point point = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.All);
            base.EndScaling(ref point);
        }

        public override eResizeDirection ScaleTest(ref Point ScreenPoint, Matrix2D matrix)
        {
            // A caller may pass a matrix already holding outer transforms; otherwise the identity
            // matrix is used.
            if (matrix == null)
            {
                matrix = new Matrix2D();
                matrix.Reset();
            }
            // Scale is left out so that the point lands in unscaled link units, where the box
            // spans 0..Width by 0..Height.
            ApplyTransforms(ref matrix, eTransforms.NoScale);
            matrix.Invert();
            m_PointsF[0] = ScreenPoint;
            matrix.TransformPoints(m_PointsF);
            return ScaleTestWP(ref m_PointsF[0]);
        }

        /// <summary>
        /// Tests edge strips and combines flags. A strip of handle thickness along the top gives N,
        /// or else the same strip moved down by Height gives S. Vertical strips do the same for W
        /// or E. A point near the top-left corner yields N|W.
        /// </summary>
        private eResizeDirection ScaleTestWP(ref PointF wp)
        {
            eResizeDirection result = eResizeDirection.None;

            float x = 0;
            float y = 0;
            float Width = this.Width;
            float Height = this.Height;

            float signWidth = MathUtils.Sign(Width);
            float signHeight = MathUtils.Sign(Height);

            // One screen pixel in link units, so the handle zone keeps a constant on-screen size
            // as zoom changes.
            float pixelSize = 1 / SpriteUI.Zoom;
            float resizeBoxSize = ConstantsUI.CORNER_SIZE * pixelSize;

            // Sizes carry the sign of Width and Height so that strips follow a flipped box. Each
            // rectangle is normalised before Contains.
            m_RectF.X = -resizeBoxSize * signWidth / 2 + x;
            m_RectF.Y = -resizeBoxSize * signHeight / 2 + y;
            m_RectF.Width = resizeBoxSize * signWidth + (Width);
            m_RectF.Height = resizeBoxSize * signHeight;
            if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
            {
                result |= eResizeDirection.N;
            }
            else
            {
                m_RectF.Y += Height;
                if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
                {
                    result |= eResizeDirection.S;
                }
            }

            m_RectF.X = -resizeBoxSize * signWidth / 2 + x;
            m_RectF.Y = -resizeBoxSize * signHeight / 2 + y;
            m_RectF.Width = resizeBoxSize * signWidth;
            m_RectF.Height = resizeBoxSize * signHeight + (Height);
            if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
            {
                result |= eResizeDirection.W;
            }
            else
            {
                m_RectF.X += Width;
                if (MathUtils.NormalizeRectangle(m_RectF).Contains(wp))
                {
                    result |= eResizeDirection.E;
                }
            }

            return result;
        }

        public override Cursor GetCursor(ref Point ScreenPoint)
        {
            eResizeDirection direction = ScaleTest(ref ScreenPoint, null);

            // Combined flags from ScaleTest select the diagonal cursors. With no handle hit, a
            // point over the body shows the move cursor; anything else falls back to the base
            // cursor.
            switch (direction)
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
                    {
                        var h = HitTest(ref ScreenPoint);
                        if (h != null)
                        {
                            return Cursors.SizeAll;
                        }
                    }
                    break;
            }
            return base.GetCursor(ref ScreenPoint);
        }

        public override EntityUI HitTest(ref Point ScreenPoint)
        {
            Matrix2D m = new Matrix2D();
            m.Reset();
            // The full inverse, scale included, maps the point into module pixel space. The test
            // therefore always uses the module's native rectangle, whatever the link's size, and a
            // negative scale folds mirrored points back into it.
            ApplyTransforms(ref m, eTransforms.All);
            m.Invert();
            m_Points[0] = ScreenPoint;
            m.TransformPoints(m_Points);

            m_RectF.X = m_RectF.Y = 0;
            m_RectF.Width = m_ModuleUI.Width;
            m_RectF.Height = m_ModuleUI.Height;

            if (m_RectF.Contains(m_Points[0].X, m_Points[0].Y))
                return this;

            return null;
        }

        public override void ApplyTransforms(ref Matrix2D m, eTransforms transform)
        {
            // Parent transforms come first, then translate, rotate and scale. RevertTransforms
            // undoes them in exactly the reverse order and must be given the same flags, with X,
            // Y, Angle and size unchanged in between.
            base.ApplyTransforms(ref m, transform);
            if ((transform & eTransforms.Translate) != 0)
                m.Translate(X, Y);
            if ((transform & eTransforms.Rotate) != 0)
                m.Rotate(Angle);
            if ((transform & eTransforms.Scale) != 0)
            {
                // Link size divided by module size. Width 64 on a 32-wide module gives sx=2, and
                // Width -32 gives -1, a mirror.
                float sx = (float)Width / m_ModuleUI.Width;
                float sy = (float)Height / m_ModuleUI.Height;
                // A zero factor is replaced by a tiny one so that the matrix stays invertible for
                // the Invert calls and the reciprocal in RevertTransforms stays finite.
                if (sx == 0)
                    sx = 1e-8f;
                if (sy == 0)
                    sy = 1e-8f;
                m.Scale(sx, sy);
            }
        }

        public override void RevertTransforms(ref Matrix2D m, eTransforms transform)
        {
            if ((transform & eTransforms.Scale) != 0)
            {
                float sx = (float)Width / m_ModuleUI.Width;
                float sy = (float)Height / m_ModuleUI.Height;
                if (sx == 0)
                    sx = 1e-8f;
                if (sy == 0)
                    sy = 1e-8f;
                m.Scale(1 / sx, 1 / sy);
            }
            if ((transform & eTransforms.Rotate) != 0)
                m.Rotate(-Angle);
            if ((transform & eTransforms.Translate) != 0)
                m.Translate(-X, -Y);
            base.RevertTransforms(ref m, transform);
        }

        public override void ApplyTransforms(ref Graphics g, eTransforms transform)
        {
            base.ApplyTransforms(ref g, transform);
            if ((transform & eTransforms.Translate) != 0)
                g.TranslateTransform(X, Y);
            if ((transform & eTransforms.Rotate) != 0)
                g.RotateTransform(Angle);
            if ((transform & eTransforms.Scale) != 0)
            {
                float sx = Width / (float)m_ModuleUI.Width;
                float sy = Height / (float)m_ModuleUI.Height;
                if (sx == 0)
                    sx = 1e-8f;
                if (sy == 0)
                    sy = 1e-8f;
                // An infinite factor, which comes from a zero module size, is replaced by 1 so
                // that drawing can still proceed.
                if (float.IsInfinity(sx))
                    sx = 1f;
                if (float.IsInfinity(sy))
                    sy = 1f;
                g.ScaleTransform(sx, sy);
            }
        }

        public override void RevertTransforms(ref Graphics g, eTransforms transform)
        {
            if ((transform & eTransforms.Scale) != 0)
            {
                float sx = Width / (float)m_ModuleUI.Width;
                float sy = Height / (float)m_ModuleUI.Height;
                if (sx == 0)
                    sx = 1e-8f;
                if (sy == 0)
                    sy = 1e-8f;
                if (float.IsInfinity(sx))
                    sx = 1f;
                if (float.IsInfinity(sy))
                    sy = 1f;
                g.ScaleTransform(1 / sx, 1 / sy);
            }
            if ((transform & eTransforms.Rotate) != 0)
                g.RotateTransform(-Angle);
            if ((transform & eTransforms.Translate) != 0)
                g.TranslateTransform(-X, -Y);
            base.RevertTransforms(ref g, transform);
        }
    }
}
