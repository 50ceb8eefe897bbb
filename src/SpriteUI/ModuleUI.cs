/*
 * Wraps a sprite-editor module, an image rectangle given by an image id and a region, so it can be
 * edited, drawn and picked in the sprite UI. Every change, whether from a property setter,
 * ChangeParameters or a mouse drag, writes into the Module entity's m_Region. The change is
 * recorded in the current undo action when one is open. It then marks the icon and thumbnail dirty
 * and raises RegionChanged. Drag gestures turn screen points into module-local deltas and feed
 * them through ChangeParameters. Hit tests, resize-handle tests and drawing all use the same
 * transform chain, where this module adds a translation by its own X and Y.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using GameWizard.Debug;
using GameWizard.Utils;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI
{
    public class ModuleUI : EntityUIEx
    {
        #region Parameters To Serialize

        [Category("Module")]
        [Description("Describe the left margin of the module.")]
        public int X
        {
            get
            {
                return Entity.m_Region.X;
            }
            set
            {
                if (Entity.m_Region.X != value)
                {
                    // The undo entry is added before the field changes, so the action can capture
                    // the old X. With no current action, the change is made without undo history.
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "X");

                    Entity.m_Region.X = value;

                    // Both flags are raised on any effective change. The icon flag is set here and
                    // the thumbnail flag inside OnParameterValueChange, and RegionChanged
                    // subscribers fire last.
                    IsIconDirty = true;
                    OnParameterValueChange();
                }
            }
        }

        [Category("Module")]
        [Description("Describe the top margin of the module.")]
        public int Y
        {
            get
            {
                return Entity.m_Region.Y;
            }
            set
            {
                if (Entity.m_Region.Y != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Y");

                    Entity.m_Region.Y = value;

                    IsIconDirty = true;
                    OnParameterValueChange();
                }
            }
        }

        [Category("Module")]
        [Description("Describe the width of the module.")]
        public int Width
        {
            get
            {
                return Entity.m_Region.Width;
            }
            set
            {
                if (Entity.m_Region.Width != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Width");

                    Entity.m_Region.Width = value;

                    IsIconDirty = true;
                    OnParameterValueChange();
                }
            }
        }

        [Category("Module")]
        [Description("Describe the height of the module.")]
        public int Height
        {
            get
            {
                return Entity.m_Region.Height;
            }
            set
            {
                if (Entity.m_Region.Height != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Height");

                    Entity.m_Region.Height = value;

                    IsIconDirty = true;
                    OnParameterValueChange();
                }
            }
        }

        [Category("Module")]
        [Description("The Region that describe the module.")]
        [Browsable(false)]
        public Rectangle Region
        {
            get
            {
                return Entity.m_Region;
            }
            set
            {
                // The equality test uses the raw value, so a rectangle with a negative size is
                // compared before it is normalized.
                if (!Entity.m_Region.Equals(value))
                {
                    Rectangle nr = value;

                    // Normalizes a rectangle dragged backwards so the stored region always has a
                    // non-negative size. For example, X=10 with Width=-4 becomes X=6 with Width=4,
                    // which covers the same span 6..10.
                    if (nr.Width < 0)
                    {
                        nr.Width = Math.Abs(nr.Width);
                        nr.X -= nr.Width;
                    }
                    if (nr.Height < 0)
                    {
                        nr.Height = Math.Abs(nr.Height);
                        nr.Y -= nr.Height;
                    }

                    // A single "Region" entry covers all four coordinates, unlike the per-field
                    // entries that the X, Y, Width and Height setters add.
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Region");

                    Entity.m_Region = nr;

                    IsIconDirty = true;
                    OnParameterValueChange();
                }
            }
        }

        [Category("Module")]
        [Description("Image Id.")]
        public int ImageId
        {
            get
            {
                return Entity.m_nImageId;
            }
            set
            {
                if (Entity.m_nImageId != value)
                {
                    if (SpriteUI.urManager.CurrentAction != null)
                        SpriteUI.urManager.CurrentAction.AddEntryPI(this, "ImageId");

                    Entity.m_nImageId = value;

                    IsIconDirty = true;
                    OnParameterValueChange();
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The tree-root type is set before the entity, and the Module passed in becomes the
        /// backing entity for every property below.
        /// </summary>
        public ModuleUI(Module module)
            : base()
        {
            EntityType = eTreeRootType.Module;
            Entity = module;
        }

        public override string ToString()
        {
            // Reads the id through the base field and the geometry through the properties, so the
            // text shows the current region.
            return "{id=" + entity.m_nId + ", x=" + X + ", y=" + Y + ", w=" + Width + ", h=" + Height + "}";
        }
        #endregion

        #region Parameters
    
        /// <summary>
        /// The module entity.
        /// </summary>
        [Browsable(false)]
        public Module Entity
        {
            get
            {
                // The soft cast yields null when the base entity holds something that is not a
                // Module, and every member that dereferences Entity then throws.
                return entity as Module;
            }
            set
            {
                entity = value;
            }
        }

        public override void RemoveItem(EntityUI ent)
        {
            base.RemoveItem(ent);

            // Dropping all RegionChanged handlers after removal stops listeners from reacting to a
            // module that is no longer in the tree.
            RegionChanged = null;
        }

        /// <summary>
        /// Keeps the Modules list in the same order as the UI tree after a reorder. Negative
        /// positions are ignored completely.
        /// </summary>
        public override void MoveItem(int pos)
        {
            if (pos < 0)
                return;

            base.MoveItem(pos);

            // Removing the entity first shifts every later item down by one, so a target past the
            // current Index is reduced. For example, Index 2 and pos 5 gives an insert at 4 in the
            // shortened list.
            if (pos > Index)
                pos--;

            // The parent is assumed to be a ModulesUI, and any other parent makes this cast
            // produce null.
            Modules mods = (Parent as ModulesUI).Entity;
            mods.Items.Remove(Entity);
            // Clamps to the list end so an out-of-range position appends instead of throwing.
            if (pos > mods.Items.Count)
                pos = mods.Items.Count;

            mods.Items.Insert(pos, Entity);
        }
        #endregion

        #region Implement event handler
        /// <summary>
        /// Event handler for the event RegionChanged.
        /// </summary>
        public event ParameterValueChanged RegionChanged;

        /// <summary>
        /// Dispatch the event RegionChanged throw the SpriteUI
        /// </summary>
        private void OnParameterValueChange()
        {
            // Setting the thumbnail flag here means every path that raises the event also
            // invalidates the thumbnail.
            IsThumbDirty = true;

            if (RegionChanged!=null)
                RegionChanged(this);
        }
        #endregion

        #region Provide game wizard api's

        /// <summary>
        /// Change the parameters of the region.
        /// </summary>
        /// <param name="dx">Change of x position</param>
        /// <param name="dy">Change of y position</param>
        /// <param name="dw">Change of width</param>
        /// <param name="dh">Change of height</param>
        public void ChangeParameters(int dx, int dy, int dw, int dh)
        {
            // All-zero deltas are a no-op, so no undo entry, dirty flag or event is produced.
            if (dx != 0 || dy != 0 || dw != 0 || dh != 0)
            {
                if (SpriteUI.urManager.CurrentAction != null)
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Region");

                Entity.m_Region.X += dx;
                Entity.m_Region.Y += dy;
                Entity.m_Region.Width += dw;
                Entity.m_Region.Height += dh;

                // A resize can push an edge past the opposite one. The width is flipped as in the
                // Region setter, and the E/W resize flag is swapped so the rest of the same drag
                // moves the other edge. For example, X=10, Width=5 and dw=-8 give Width=-3, which
                // becomes X=7 and Width=3, and E becomes W.
                if (Entity.m_Region.Width < 0)
                {
                    Entity.m_Region.Width = Math.Abs(Entity.m_Region.Width);
                    Entity.m_Region.X -= Entity.m_Region.Width;

                    // When E is set, only E is swapped and the W branch is skipped.
                    if ((m_eResizeDirection & eResizeDirection.E) != 0)
                    {
                        m_eResizeDirection &= ~eResizeDirection.E;
                        m_eResizeDirection |= eResizeDirection.W;
                    }
                    else if ((m_eResizeDirection & eResizeDirection.W) != 0)
                    {
                        m_eResizeDirection &= ~eResizeDirection.W;
                        m_eResizeDirection |= eResizeDirection.E;
                    }
                }
                // The same flip applies vertically, and N and S are swapped so that Scale keeps
                // adjusting the edge now under the cursor.
                if (Entity.m_Region.Height < 0)
                {
                    Entity.m_Region.Height = Math.Abs(Entity.m_Region.Height);
                    Entity.m_Region.Y -= Entity.m_Region.Height;

                    if ((m_eResizeDirection & eResizeDirection.N) != 0)
                    {
                        m_eResizeDirection &= ~eResizeDirection.N;
                        m_eResizeDirection |= eResizeDirection.S;
                    }
                    else if ((m_eResizeDirection & eResizeDirection.S) != 0)
                    {
                        m_eResizeDirection &= ~eResizeDirection.S;
                        m_eResizeDirection |= eResizeDirection.N;
                    }
                }

                IsIconDirty = true;
                OnParameterValueChange();
            }
        }

        /// <summary>
        /// Do hit test but with real point and not virtual one (thunb or icon)
        /// </summary>
        /// <param name="p">Point to test</param>
        /// <returns>EntityUI hitted</returns>
        public override EntityUI HitTestWorldPoint(ref Point p)
        {
            // The point is compared directly with m_Region, so it must already be in the parent's
            // coordinate space, with no screen transform applied.
            if (Entity.m_Region.Contains(p.X, p.Y))
                return this;

            return null;
        }

        /// <summary>
        /// Do hit test.
        /// </summary>
        /// <param name="ScreenPoint"></param>
        /// <returns></returns>
        public override EntityUI HitTest(ref Point ScreenPoint)
        {
            // The inverse of the full transform chain, which includes this module's own X and Y
            // translation, maps the screen point into module-local space where the top-left corner
            // is (0,0).
            Matrix2D matrix = new Matrix2D();

            matrix.Reset();
            ApplyTransforms(ref matrix, eTransforms.All);
            matrix.Invert();

            // m_Points is a shared buffer field, so this method overwrites whatever it held
            // before.
            m_Points[0] = ScreenPoint;
            matrix.TransformPoints(m_Points);

            // Adding X and Y back converts the local point to parent space so it can be tested
            // against m_Region.
            if (Entity.m_Region.Contains(m_Points[0].X + X, m_Points[0].Y + Y))
                return this;

            return null;
        }


        /// <summary>
        /// Return the bounding box.
        /// </summary>
        /// <returns></returns>
        public override RectangleF GetBBox()
        {
            // The region is already in parent space, so both bounding-box methods return it
            // without change.
            return Entity.m_Region;
        }

        /// <summary>
        /// Return the bounding box with transformation.
        /// </summary>
        /// <returns></returns>
        public override RectangleF GetBBoxWithTransforms()
        {
            return Entity.m_Region;
        }

        /// <summary>
        /// Apply the parent transforms.
        /// </summary>
        /// <param name="m">Matrix that contain all combined transformations so far.</param>
        /// <param name="transform">Transformations to apply.</param>
        public override void ApplyTransforms(ref Matrix2D m, eTransforms transform)
        {
            // Parent transforms are applied first and this module's translation last, so local
            // (0,0) lands on the region's top-left corner.
            base.ApplyTransforms(ref m, transform);

            if ((transform & eTransforms.Translate) != 0)
                m.Translate(X, Y);
        }

        /// <summary>
        /// Revert the parent transforms.
        /// </summary>
        /// <param name="m">Matrix that contain all combined transformations so far.</param>
        /// <param name="transform">Transformations to revert.</param>
        public override void RevertTransforms(ref Matrix2D m, eTransforms transform)
        {
            // Reverts in the opposite order to ApplyTransforms, removing this module's translation
            // before the base reverts the parent's.
            if ((transform & eTransforms.Translate) != 0)
                m.Translate(-X, -Y);

            base.RevertTransforms(ref m, transform);
        }

        /// <summary>
        /// Read only in MakeIcon. Together with a null Icon, it makes MakeIcon return without
        /// drawing.
        /// </summary>
        bool noIcon = false;
        /// <summary>
        /// Draw the Icon for use in the treeView.
        /// </summary>
        /// <param name="cleanUp">True to cleanup the previous icon.</param>
        /// <returns></returns>
        public override bool MakeIcon(bool cleanUp)
        {
            if (Icon == null && noIcon)
                return true;

            try
            {
                // The base is asked to clean up whatever value cleanUp has, and then the whole
                // module region is fitted into the square icon.
                base.MakeIcon(true);

                DrawInRectangle(m_IconGraphics, RectangleF.Empty, new RectangleF(0, 0, IconSize, IconSize));
            }
            catch (Exception e)
            {
                // Drawing failures are logged and swallowed, so the method still reports true.
                DebugTrace.Log(e);
            }
            return true;
        }

        public override void MakeThumb()
        {
            // Returns without drawing when there is no thumbnail bitmap to draw into.
            if (thumbImage == null)
                return;

            base.MakeThumb();

            // Draw Into the Region
            DrawInRectangle(m_ThumbGraphics, RectangleF.Empty, new RectangleF(0, 0, Parent.GetThumbSize(), Parent.GetThumbSize()));
            // The index label is drawn after the image so it stays visible on top of it.
            GraphicUtils.DrawString(m_ThumbGraphics, "Index: " + Index, Brushes.Black, 2, 2, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Draw the EntityUI.
        /// </summary>
        /// <param name="g">Graphics context.</param>
        public override void Draw(Graphics g)
        {
            // Only the selection overlay and outline are drawn here, and the module's image is not
            // painted by this method.
            DrawSelection(g);
        }

        public override void DrawSelection(Graphics g)
        {

            // Draw the selection
            try
            {
                // Handle sizes are multiplied by pixelSize so they follow the zoom of the graphics
                // context.
                float pixelSize = GraphicUtils.GetPixelSize(g);

                if (m_bSelected)
                {
                    // The filled overlay is optional, but the resize handles are always drawn for
                    // a selected module.
                    if (SpriteUI.csParent.optionsParams.ShowSelection)
                    {
                        m_SolidBrush.Color = m_OutlineColor;
                        GraphicUtils.FillRectangle(g, m_SolidBrush, X, Y, Width, Height);
                    }

                    // Each handle is centered on a corner or edge midpoint. The walk goes
                    // top-left, top-middle, top-right, right-middle, bottom-right, bottom-middle,
                    // bottom-left and left-middle, stepping half the width or height each time.
                    m_RectF.X = m_RectF.Y = -ConstantsUI.CORNER_SIZE * pixelSize / 2;
                    m_RectF.Width = m_RectF.Height = ConstantsUI.CORNER_SIZE * pixelSize + pixelSize;

                    m_RectF.X += X;
                    m_RectF.Y += Y;
                    m_SolidBrush.Color = m_ResizeBoxesColor;

                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.X += Width / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.X += Width / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.Y += Height / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.Y += Height / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.X -= Width / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.X -= Width / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                    m_RectF.Y -= Height / 2f;
                    GraphicUtils.FillRectangle(g, m_SolidBrush, m_RectF);
                }

                // The outline is drawn for every module, selected or not. The pixel offset mode is
                // switched off only for this stroke and then restored.
                PixelOffsetMode pixOffsetMode = g.PixelOffsetMode;

                g.PixelOffsetMode = PixelOffsetMode.None;
                // m_Pen is shared and its color and dash pattern are changed in place, so it is
                // locked while in use.
                ThreadingUtils.Lock(m_Pen, "Module::DrawSelection");
                m_Pen.Color = Color.Red;
                m_Pen.DashPattern = GraphicUtils.m_DashPattern;
                GraphicUtils.DrawRectangle(g, ref m_Pen, X, Y, Width, Height, 1);
                ThreadingUtils.Unlock(m_Pen, "Module::DrawSelection");
                g.PixelOffsetMode = pixOffsetMode;
            }
            catch (Exception e)
            {
                DebugTrace.Log(e);
            }
        }

        /// <summary>
        /// Implement EntityUI.DrawInRectangle function.
        /// </summary>
        public override void DrawInRectangle(Graphics g, RectangleF srcRect, RectangleF dstRect)
        {
            // An empty source rectangle means the whole module region.
            if (srcRect.IsEmpty)
                srcRect = Entity.m_Region;

            // If src is smaller than dst
            if (srcRect.Width < dstRect.Width)
            {
                // When the source fits in both dimensions, it is centered at its native size with
                // no scaling. For example, 10x8 into 32x32 moves X by 11 and Y by 12 and keeps the
                // size 10x8.
                if (srcRect.Height < dstRect.Height)
                {
                    // Center
                    dstRect.X += (dstRect.Width - srcRect.Width) / 2;
                    dstRect.Y += (dstRect.Height - srcRect.Height) / 2;

                    dstRect.Width = srcRect.Width;
                    dstRect.Height = srcRect.Height;
                }
                else
                {
                    // We keep the Scale factor
                    float ss = dstRect.Height / srcRect.Height;

                    // dstTst = size of the scaled bitmap 
                    dstRect.X += (int)(dstRect.Width - srcRect.Width * ss) / 2;
                    dstRect.Y += 0;

                    // Size is standardized on height
                    dstRect.Width = (int)(srcRect.Width * ss);
                    dstRect.Height = dstRect.Height;

                    // A very thin source could truncate to zero width, so the result is kept at
                    // least 1 pixel wide.
                    if (dstRect.Width == 0)
                        dstRect.Width = 1;
                }
            }
            else
            {
                // Wider but shorter means fitting by width instead, which mirrors the branch
                // above.
                if (srcRect.Height < dstRect.Height)
                {
                    // We keep the Scale factor
                    float ss = dstRect.Width / srcRect.Width;

                    // dstTst = size of the scaled bitmap 
                    dstRect.X += 0;
                    dstRect.Y += (int)(dstRect.Height - srcRect.Height * ss) / 2;

                    // Size is standardized on width
                    dstRect.Width = dstRect.Width;
                    dstRect.Height = (int)(srcRect.Height * ss);

                    if (dstRect.Height == 0)
                        dstRect.Height = 1;
                }
                else
                {
                    /*
                     * We keep the Scale factor
                     */
                    // Scaled size
                    int rw = (int)(dstRect.Width * srcRect.Width / System.Math.Max(srcRect.Width, srcRect.Height));
                    int rh = (int)(dstRect.Height * srcRect.Height / System.Math.Max(srcRect.Width, srcRect.Height));

                    dstRect.X += (dstRect.Width - rw) / 2;
                    dstRect.Y += (dstRect.Height - rh) / 2;

                    dstRect.Width = rw;
                    dstRect.Height = rh;

                    if (dstRect.Width == 0)
                        dstRect.Width = 1;

                    if (dstRect.Height == 0)
                        dstRect.Height = 1;
                }
            }

            // The image whole size should be render in the draw rectangle
            Image img = SpriteUI.GetImage(Entity.m_nImageId);

            float xScale = 0;

            // A zero-sized source leaves its scale at 0, and the check below then skips drawing
            // completely.
            if (srcRect.Width != 0)
                xScale = dstRect.Width / srcRect.Width;

            float yScale = 0;

            if (srcRect.Height != 0)
                yScale = dstRect.Height / srcRect.Height;

            if (xScale != 0 && yScale != 0)
            {
                // The graphics transform maps the source region onto the destination rectangle.
                // The scale is undone and then the translation, in the reverse order of applying
                // them.
                g.TranslateTransform(dstRect.X, dstRect.Y);
                g.ScaleTransform(xScale, yScale);

                GraphicUtils.DrawRegion(g, img, 0, 0, srcRect);

                g.ScaleTransform(1 / xScale, 1 / yScale);
                g.TranslateTransform(-dstRect.X, -dstRect.Y);
            }
        }

        /// <summary>
        /// Start to move the EntityUI.
        /// </summary>
        /// <param name="ScreenPoint">Starting screen point.</param>
        public override void StartMoving(ref Point ScreenPoint)
        {
            // Points are converted without this module's own translation, so the movement deltas
            // do not depend on the region's current position. The converted point is passed to the
            // base Move.
            Point screenMove = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            base.Move(ref screenMove);
        }

        /// <summary>
        /// End to move the EntityUI.
        /// </summary>
        /// <param name="ScreenPoint">Ending screen point.</param>
        public override void EndMoving(ref Point ScreenPoint)
        {
            Point screenMove = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            // The delta from currentPoint becomes a position-only change. For example,
            // currentPoint (100,50) and a new point (104,47) give dx=4 and dy=-3.
            ChangeParameters(screenMove.X - currentPoint.X, screenMove.Y - currentPoint.Y, 0, 0);
            
            base.EndMoving(ref screenMove);
        }
        
        /// <summary>
        /// Move the EntityUI.
        /// </summary>
        /// <param name="ScreenPoint">Ending screen point.</param>
        public override void Move(ref Point ScreenPoint)
        {
            Point screenMove = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            // The region is changed before the base receives the new point, so each call applies
            // only the movement since the last one.
            ChangeParameters(screenMove.X - currentPoint.X, screenMove.Y - currentPoint.Y, 0, 0);

            base.Move(ref screenMove);
        }

        /// <summary>
        /// Start to scale the EntityUI.
        /// </summary>
        /// <param name="ScreenPoint">Starting screen point.</param>
        public override void StartScaling(ref Point ScreenPoint)
        {
            Point screenMove = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            base.StartScaling(ref screenMove);
        }

        /// <summary>
        /// Scale the EntityUI.
        /// </summary>
        /// <param name="ScreenPoint">New screen point</param>
        public override void Scale(ref Point ScreenPoint)
        {
            Point screenMove = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);

            // Each flag moves one edge. N shifts the top while the bottom stays fixed, so y and h
            // change in opposite directions, and W does the same for the left edge. S and E only
            // grow or shrink the size. Corner flags combine both. For example, NW with a delta of
            // (3,2) gives x=3, w=-3, y=2 and h=-2.
            int x = 0, y = 0, w = 0, h = 0;

            // Tests if there is any movement of the module's bounds
            if ((m_eResizeDirection & eResizeDirection.N) != 0)
            {
                y = (screenMove.Y - currentPoint.Y);
                h = -(screenMove.Y - currentPoint.Y);
            }
            if ((m_eResizeDirection & eResizeDirection.S) != 0)
            {
                h = (screenMove.Y - currentPoint.Y);
            }
            if ((m_eResizeDirection & eResizeDirection.W) != 0)
            {
                x = (screenMove.X - currentPoint.X);
                w = -(screenMove.X - currentPoint.X);
            }
            if ((m_eResizeDirection & eResizeDirection.E) != 0)
            {
                w = (screenMove.X - currentPoint.X);
            }

            // ChangeParameters also flips the flags when an edge crosses its opposite, so the next
            // call follows the swapped edge.
            ChangeParameters(x, y, w, h);

            base.Scale(ref screenMove);
        }

        /// <summary>
        /// End to scale the EntityUI.
        /// </summary>
        /// <param name="ScreenPoint">End screen point</param>
        public override void EndScaling(ref Point ScreenPoint)
        {
            Point screenMove = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.NoTranslate);
            base.EndScaling(ref screenMove);
        }

        /// <summary>
        /// Test if the point is a resize handles or on the border of the region if not none handle
        /// </summary>
        /// <param name="ScreenPoint">Point to test</param>
        /// <returns>EntityUI.eResizeDirection.None or other</returns>
        public override eResizeDirection ScaleTest(ref Point ScreenPoint, Matrix2D matrix)
        {
            // Matrix test
            if (matrix == null)
            {
                // Without a matrix, the test starts from identity. Either way, the full chain
                // including this module's translation is applied and inverted, which puts the
                // point in module-local space.
                matrix = new Matrix2D();
                matrix.Reset();
            }
            ApplyTransforms(ref matrix, eTransforms.All);
            matrix.Invert();

            m_PointsF[0] = ScreenPoint;
            matrix.TransformPoints(m_PointsF);

            eResizeDirection eRes = eResizeDirection.None;

            float x = 0;
            float y = 0;
            float w = Width;
            float h = Height;
            // The band thickness is CORNER_SIZE screen pixels divided by zoom, so the grab area
            // stays the same size on screen.
            float pixelSize = 1 / SpriteUI.Zoom;

            float boxSize = ConstantsUI.CORNER_SIZE * pixelSize;
            // A horizontal band along the top edge, extended by half a box past each end. A hit
            // means N, or S when Height is zero.
            m_RectF.X = -boxSize / 2 + x;
            m_RectF.Y = -boxSize / 2 + y;
            m_RectF.Width = boxSize + pixelSize + w;
            m_RectF.Height = boxSize + pixelSize;

            if (m_RectF.Contains(m_PointsF[0]))
            {
                if (Height > 0)
                    eRes |= eResizeDirection.N;
                else
                    eRes |= eResizeDirection.S;
            }
            else
            {
                // The same band moved down by the height tests the bottom edge. It is checked only
                // when the top band misses, so a very short region favors the top edge.
                m_RectF.Y += h;

                if (m_RectF.Contains(m_PointsF[0]))
                {
                    if (Height > 0)
                        eRes |= eResizeDirection.S;
                    else
                        eRes |= eResizeDirection.N;
                }
            }

            // Vertical bands test the left and then the right edge in the same way. Combined with
            // the horizontal result, this gives corners such as NW or SE.
            m_RectF.X = -boxSize / 2 + x;
            m_RectF.Y = -boxSize / 2 + y;
            m_RectF.Width = boxSize + pixelSize;
            m_RectF.Height = boxSize + pixelSize + h;
            
            if (m_RectF.Contains(m_PointsF[0]))
            {
                if (Width > 0)
                    eRes |= eResizeDirection.W;
                else
                    eRes |= eResizeDirection.E;
            }
            else
            {
                m_RectF.X += w;

                if (m_RectF.Contains(m_PointsF[0]))
                {
                    if (Width > 0)
                        eRes |= eResizeDirection.E;
                    else
                        eRes |= eResizeDirection.W;
                }
            }

            return eRes;
        }

        /// <summary>
        /// Update the cursor
        /// </summary>
        /// <param name="ScreenPoint"></param>
        /// <returns></returns>
        public override Cursor GetCursor(ref Point ScreenPoint)
        {
            // Matches exact flag values only, so any combination not listed falls through to the
            // base cursor.
            switch (ScaleTest(ref ScreenPoint, null))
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

                    // Only the parent transforms are inverted here, because GetBBox returns the
                    // region in parent space. A point inside the region shows the move cursor.
                    Matrix2D matrix = new Matrix2D();

                    matrix.Reset();
                    Parent.ApplyTransforms(ref matrix, eTransforms.All);
                    matrix.Invert();

                    m_Points[0] = ScreenPoint;
                    matrix.TransformPoints(m_Points);
                    
                    if (GetBBox().Contains(m_Points[0]))
                        return Cursors.SizeAll;

                    break;
            }
            return base.GetCursor(ref ScreenPoint);
        }
        #endregion
    }
}
