/*
 * Base node of an editable tree of sprite entities: it wraps an Entity record and holds the child
 * list, the parent link and the root link. Setting Parent places the entity's id in a sorted id
 * list that every entity attached under the same root shares, and picks a new id when the current
 * one is negative or taken. SelfRemove and MoveItem keep Items, that id list and the tree-view
 * nodes in step. Icon and Thumb are bitmaps that are built on first read and redrawn whenever
 * their dirty flags are set. Point conversion builds a matrix by passing transform flags up the
 * parent chain through ApplyTransforms. Drawing, hit-test and transform members are virtual and
 * mostly empty or neutral in this class.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

using GameWizard.UndoRedo;
using GameWizard.Utils;
using GameWizard.SpriteModel;
using Aga.Controls.Tree;
using GameWizard.src.Aga.Controls;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Descrierea EntityUI de bază
    /// </summary>
    public class EntityUI
    {
        /// <summary>
        /// Flag true if icon is dirty and has to be regenerated
        /// </summary>
        private bool isIconDirty = true;
        /// <summary>
        /// When true, the next read of Icon calls MakeIcon and then clears the flag. A changed
        /// IconSize and a newly allocated icon bitmap both set it.
        /// </summary>
        protected bool IsIconDirty
        {
            get
            {
                return isIconDirty;
            }
            set
            {
                isIconDirty = value;
            }
        }
        
        /// <summary>
        /// Flag true if thumb is dirty and has to be regenerated
        /// </summary>
        private bool isThumbDirty = true;
        /// <summary>
        /// Hidden from the property grid. Setting it to true makes the next read of Thumb call
        /// MakeThumb to redraw the cached thumbnail.
        /// </summary>
        [Browsable(false)]
        public bool IsThumbDirty
        {
            get
            {
                return isThumbDirty;
            }
            set
            {
                isThumbDirty = value;
            }
        }

        /// <summary>
        /// Scratch matrix that each point-conversion method resets and rebuilds from scratch, so
        /// its contents only mean something during that one call.
        /// </summary>
        private Matrix2D m_TransMatrixEntity = new Matrix2D();

        /// <summary>
        /// Icon size
        /// </summary>
        protected int m_nIconSize = 24;
        /// <summary>
        /// The setter marks the icon dirty only when the size really changes. Setting 24 while it
        /// is already 24 keeps the cached icon. Changing 24 to 32 makes the next Icon read allocate
        /// a new 32×32 bitmap and redraw it.
        /// </summary>
        [Browsable(false)]
        public int IconSize
        {
            get
            {
                return m_nIconSize;
            }
            set
            {
                if (m_nIconSize != value)
                {
                    m_nIconSize = value;
                    IsIconDirty = true;
                }
            }
        }

        /// <summary>
        /// Static pen shared by every instance. Each drawing method below locks it through
        /// ThreadingUtils and sets its color and dash style before drawing, because the previous
        /// user may have left other settings.
        /// </summary>
        protected static Pen m_Pen = new Pen(Color.Red, 1);
        protected static SolidBrush m_SolidBrush = new SolidBrush(m_OutlineColor);
        protected System.Drawing.Graphics m_IconGraphics;
        protected System.Drawing.Graphics m_ThumbGraphics;

        protected static Color m_OutlineColor = Color.FromArgb(0x200000FF);
        protected static Color m_ResizeBoxesColor = Color.FromArgb(0x700000FF);

        protected static RectangleF m_RectF = new RectangleF(0, 0, 0, 0);
        protected static Rectangle m_Rect = new Rectangle(0, 0, 0, 0);
        
        /// <summary>
        /// One-element static arrays that carry a single point into Matrix2D.TransformPoints. Every
        /// instance shares them, so the conversion methods return the element immediately after
        /// transforming it.
        /// </summary>
        protected static PointF[] m_PointsF = new PointF[1];
        protected static Point[] m_Points = new Point[1];

        public eTreeRootType EntityType;
        /// <summary>
        /// Top entity of this tree. The Parent setter copies it from the new parent, or points it
        /// at this entity when the parent is null.
        /// </summary>
        public EntityUI m_Root;
        public TreeNodeAdv m_TreeNodeAdv;
        public EntityNode m_EntityNodeAdv;
        public bool m_bSelected;

        protected System.Drawing.Image m_Icon = null;
        [Browsable(false)]
        public virtual System.Drawing.Image Icon
        {
            get
            {
                // The bitmap is rebuilt when it is missing or its width no longer matches
                // IconSize. The old Graphics is disposed because it draws onto the old bitmap. The
                // dirty flag is then set so the blank new bitmap gets drawn.
                if (m_Icon == null || m_Icon.Width != IconSize)
                {
                    if (m_IconGraphics != null)
                        m_IconGraphics.Dispose();
                    m_Icon = new Bitmap(IconSize, IconSize);
                    m_IconGraphics = System.Drawing.Graphics.FromImage(m_Icon);
                    m_IconGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    IsIconDirty = true;
                }
                if (IsIconDirty)
                {
                    IsIconDirty = false;
                    // The flag is cleared before drawing. The base MakeIcon(false) draws nothing
                    // and returns true, so the visible content comes from overrides.
                    MakeIcon(false);
                }
                return m_Icon;
            }
            set 
            {
                // An image of a different size is scaled into the icon bitmap with high-quality
                // interpolation. For example, a 64×64 image assigned while IconSize is 24 is drawn
                // into a 24×24 bitmap. An image of exactly IconSize×IconSize replaces the cached
                // bitmap as it is.
                if (value.Size.Width != m_nIconSize || value.Size.Height != m_nIconSize)
                {
                    if (m_Icon == null || m_Icon.Width != m_nIconSize)
                    {
                        m_Icon = new Bitmap(IconSize, IconSize);
                    }
                    if (m_IconGraphics != null)
                        m_IconGraphics.Dispose();
                    m_IconGraphics = System.Drawing.Graphics.FromImage(m_Icon);
                    m_IconGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    Rectangle dstRect = new Rectangle(0, 0, m_nIconSize, m_nIconSize);
                    RectangleF srcRect = new Rectangle(0, 0, value.Width, value.Height);
                    GraphicUtils.DrawRegion(m_IconGraphics, value, dstRect, srcRect);
                }
                else
                {
                    m_Icon = value;
                }
            }
        }

        protected System.Drawing.Image thumbImage = null;
        [Browsable(false)]
        public System.Drawing.Image Thumb
        {
            get
            {
                // The thumbnail size is read from Parent.GetThumbSize() on every access, so Parent
                // must be set first. If the parent's size changes, the old Graphics and bitmap are
                // disposed and both are rebuilt at the new size.
                if (thumbImage == null || thumbImage.Width != Parent.GetThumbSize())
                {
                    if (thumbImage != null)
                    {
                        m_ThumbGraphics.Dispose();
                        thumbImage.Dispose();
                    }
                    thumbImage = new Bitmap(Parent.GetThumbSize(), Parent.GetThumbSize());
                    m_ThumbGraphics = System.Drawing.Graphics.FromImage(thumbImage);
                    m_ThumbGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    m_ThumbGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    m_ThumbGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    // Writing the backing field directly has the same effect as the property
                    // setter. It forces MakeThumb on the new blank bitmap a few lines below.
                    isThumbDirty = true;
                }
                if (IsThumbDirty)
                {
                    IsThumbDirty = false;
                    MakeThumb();
                }
                return thumbImage;
            }
            set           
            {
                // The given image is stored as it is. The dirty flag and m_ThumbGraphics are left
                // unchanged.
                thumbImage = value;
            }
        }
        
        [Category("EntityUI")]
        [Description("Childs number.")]
        public int Count
        {
            get { return Items.Count; }
        }

        private EntityUI m_Parent;
        /// <summary>
        ///  Getter/Setter parent.
        /// 
        /// The setter if for the constructor.
        /// </summary>
        [Browsable(false)]
        [Category("EntityUI")]
        [Description("The parent.")]
        public EntityUI Parent
        {
            get 
            {
                return m_Parent; 
            }
            // Besides storing the link, the setter attaches this entity to the id registry. A
            // non-null parent hands over its root and its shared id list. After that, the entity's
            // id is inserted so the shared list stays sorted.
            set 
            {
                m_Parent = value;
                if (value != null)
                {
                    m_Root = m_Parent.m_Root;
                    // The list reference is copied, not the contents, so every entity attached
                    // below one root reads and writes the same list.
                    m_vUsedIds = m_Parent.m_vUsedIds;
                }
                else
                {
                    // A root keeps its own m_vUsedIds list, which its descendants later share.
                    m_Root = this;
                }
                int pos = -1;
                // A free, non-negative id keeps its value and only needs its sorted slot from
                // FindPos. Otherwise GetUniqId writes a new id into entity.m_nId and returns the
                // slot for it.
                if (IsUniqId())
                {
                    pos = FindPos(entity.m_nId);
                }
                else                
                {
                    pos = GetUniqId();
                }
                // Inserting at the returned index keeps the list ascending, which FindPos and
                // GetUniqId both depend on.
                m_vUsedIds.Insert(pos, entity.m_nId); 
            
            }
        }

        private SpriteUI spr;

        //====================================================

        [Category("EntityUI")]
        [Description("Uniq id.")]
        public int Id
        {
            get 
            { 
                return entity.m_nId; 
            }
        }

        [Category("EntityUI")]
        [Description("The name of the constrant used at the export.")]
        public string Name
        {
            get 
            { 
                return entity.m_sName; 
            }
        }
        [Category("EntityUI")]
        [Description("Additional comment.")]
        public string Comment
        {
            get
            {
                return entity.m_sComment;
            }
            set
            {
                // The undo entry is added before the value changes, while the old comment is still
                // in place. It is skipped when there is no SpriteUI or no open undo action.
                if (SpriteUI != null && SpriteUI.urManager.CurrentAction != null)
                {
                    SpriteUI.urManager.CurrentAction.AddEntryPI(this, "Comment");
                }
                entity.m_sComment = value;
            }
        }

        [Category("EntityUI")]
        [Description("Uniq Id.")]
        public int Index
        {
            // Gives this entity's position in the parent's Items list, or 0 for a root. IndexOf
            // returns -1 if the entity is not in that list.
            get
            {
                if (m_Parent == null)
                {
                    return 0;
                }
                return m_Parent.Items.IndexOf(this);
            }
        }

        System.Drawing.Graphics IconGraphics
        {
            get 
            { 
                return m_IconGraphics; 
            }
            set 
            { 
                m_IconGraphics = value; 
            }
        }
        #region Accesrs
        /// <summary>
        /// Obtinerea informatiilor de genul icon, thumb, etc.
        /// </summary>
        [Browsable(false)]
        public SpriteUI SpriteUI
        {
            get
            {
                return spr;
            }
            // The value must be non-null because its IconSize is copied at once. Reading Icon in
            // the test creates or resizes the icon bitmap and redraws it if it is dirty.
            set
            {
                spr = value;
                IconSize=value.IconSize;
                if (Icon == null)
                {
                    IsIconDirty = true;
                }
            }
        }

        [Browsable(false)]
        public Entity Entity
        {
            get
            {
                return entity;
            }
            set
            {
                entity = value;
            }
        }

        [Category("EntityUI")]
        [Description("Export Name to .Java/.h file.")]
        public bool ExportName
        {
            get { return entity.m_bExportName; }
        }
        #endregion
        #region EntityActions
        /// <summary>
        /// The base version only records the drag start and the latest point, for overrides that
        /// compute an offset from them.
        /// </summary>
        public virtual void StartMoving(ref Point point)
        {
            firstPoint = point;
            currentPoint = point;
        }
        public virtual void Move(ref Point point)
        {
            currentPoint = point;
        }
        public virtual void EndMoving(ref Point point)
        {
            // Both points return to Point.Empty so that no stale drag state remains between
            // gestures.
            firstPoint = Point.Empty;
            currentPoint = Point.Empty;
        }
        #endregion
        #region Scale_and_point position
        /// <summary>
        /// The base entity has no resize handles, so every point reports None.
        /// </summary>
        public virtual eResizeDirection ScaleTest(ref Point ScreenPoint ,Matrix2D m)
        {
            return eResizeDirection.None;
        }
        public virtual void StartScaling(ref Point point)
        {
            firstPoint = point;
            currentPoint = point;
        }
        public virtual void Scale(ref Point point)
        {
            currentPoint = point;
        }
        public virtual void EndScaling(ref Point point)
        {
            firstPoint = Point.Empty;
            currentPoint = Point.Empty;
            // Unlike EndMoving, this also clears the resize direction chosen when scaling started.
            m_eResizeDirection = eResizeDirection.None;
        }
        public virtual Cursor GetCursor(ref Point ScreenPoint)
        {
            return Cursors.Default;
        }
        #endregion

        #region Vaiting_add_...
        /// <summary>
        /// Returneaza axis-aligned bounding box
        /// </summary>
        /// <returns></returns>
        public virtual RectangleF GetBBox()
        {
            return RectangleF.Empty;
        }
        public virtual RectangleF GetBBoxWithTransforms()
        {
            return RectangleF.Empty;
        }

        public virtual void TransformRotate(int angle)
        { }
        public virtual void TransformFlip2(bool horizontal, bool vertical)
        { }
        public virtual void TransformRotate2(int angle)
        { }

        /// <summary>
        /// Initializarea evenimentului de flip
        /// </summary>
        /// <param name="horizontal">true:flip orizontal</param>
        /// <param name="vertical">true:flip vertical</param>
        public virtual void TransformFlip(bool horizontal, bool vertical)
        { }

        /// <summary>
        /// Translatarea
        /// </summary>
        /// <param name="x">x in world space</param>
        /// <param name="y">y in world space</param>
        public void TransformTranslate(ref Graphics g, float x, float y)
        {
            g.TranslateTransform(x, y);
        }

        /// <summary>
        /// Passes a transform request up the chain, and the base class adds nothing of its own to
        /// m. The entity's own Translate, Rotate and Scale bits are removed. Each Parent* bit
        /// becomes the matching plain bit for the parent. For example, Translate|ParentRotate
        /// reaches the parent as ParentRotate|Rotate. The Parent* bits themselves stay set, so the
        /// same request keeps climbing to the root.
        /// </summary>
        public virtual void ApplyTransforms(ref Matrix2D m, eTransforms transform)
        {
            eTransforms updatedTranforms = transform & ~(eTransforms.Translate | eTransforms.Rotate | eTransforms.Scale);

            // Recursion happens only when at least one AllParrent bit is set and a parent exists.
            // A root therefore ends the chain.
            if ((transform & eTransforms.AllParrent) != 0
                && Parent != null)
            {
                if ((transform & eTransforms.ParentTranslate) != 0)
                {
                    updatedTranforms |= eTransforms.Translate;
                }
                if ((transform & eTransforms.ParentRotate) != 0)
                {
                    updatedTranforms |= eTransforms.Rotate;
                }
                if ((transform & eTransforms.ParentScale) != 0)
                {
                    updatedTranforms |= eTransforms.Scale;
                }

                Parent.ApplyTransforms(ref m, updatedTranforms);
            }        
        }

        /// <summary>
        /// Uses the same flag mapping as ApplyTransforms, but asks each ancestor to undo its
        /// transforms on the matrix.
        /// </summary>
        public virtual void RevertTransforms(ref Matrix2D m, eTransforms transform)
        {
            eTransforms updatedTranforms = transform & ~(eTransforms.Translate | eTransforms.Rotate | eTransforms.Scale);

            if ((transform & eTransforms.AllParrent) != 0
                && Parent != null)
            {
                if ((transform & eTransforms.ParentTranslate) != 0)
                {
                    updatedTranforms |= eTransforms.Translate;
                }
                if ((transform & eTransforms.ParentRotate) != 0)
                {
                    updatedTranforms |= eTransforms.Rotate;
                }
                if ((transform & eTransforms.ParentScale) != 0)
                {
                    updatedTranforms |= eTransforms.Scale;
                }

                Parent.RevertTransforms(ref m, updatedTranforms);
            }
        }

        /// <summary>
        /// Uses the same flag mapping and recursion as the matrix overload, applied to the Graphics
        /// transform of g.
        /// </summary>
        public virtual void ApplyTransforms(ref Graphics g, eTransforms transform)
        {
            eTransforms updatedTranforms = transform & ~(eTransforms.Translate | eTransforms.Rotate | eTransforms.Scale);

            if ((transform & eTransforms.AllParrent) != 0
                && Parent != null)
            {
                if ((transform & eTransforms.ParentTranslate) != 0)
                {
                    updatedTranforms |= eTransforms.Translate;
                }
                if ((transform & eTransforms.ParentRotate) != 0)
                {
                    updatedTranforms |= eTransforms.Rotate;
                }
                if ((transform & eTransforms.ParentScale) != 0)
                {
                    updatedTranforms |= eTransforms.Scale;
                }

                Parent.ApplyTransforms(ref g, updatedTranforms);
            }
        }

        /// <summary>
        /// Uses the same flag mapping as the other overloads. Each ancestor undoes its part of the
        /// transform on g.
        /// </summary>
        public virtual void RevertTransforms(ref Graphics g, eTransforms transform)
        {
            eTransforms updatedTranforms = transform & ~(eTransforms.Translate | eTransforms.Rotate | eTransforms.Scale);

            if ((transform & eTransforms.AllParrent) != 0
                && Parent != null)
            {
                if ((transform & eTransforms.ParentTranslate) != 0)
                {
                    updatedTranforms |= eTransforms.Translate;
                }
                if ((transform & eTransforms.ParentRotate) != 0)
                {
                    updatedTranforms |= eTransforms.Rotate;
                }
                if ((transform & eTransforms.ParentScale) != 0)
                {
                    updatedTranforms |= eTransforms.Scale;
                }

                Parent.RevertTransforms(ref g, updatedTranforms);
            }
        }
        /// <summary>
        /// Maps a screen point into this entity's local space. The method builds the
        /// local-to-screen matrix from identity through ApplyTransforms, inverts it, and transforms
        /// the single point with the inverse.
        /// </summary>
        public Point ScreenPointToLocalSpace(ref Point screenPoint, eTransforms transform )
        {
            m_TransMatrixEntity.Reset();
            ApplyTransforms(ref m_TransMatrixEntity, transform);
            m_TransMatrixEntity.Invert();

            m_Points[0] = screenPoint;
            m_TransMatrixEntity.TransformPoints(m_Points);
            return (m_Points[0]);
        }
        /// <summary>
        /// Floating-point version of the local-space conversion, so no rounding to whole pixels
        /// takes place.
        /// </summary>
        public PointF ScreenPointToLocalSpace(ref PointF screenPoint, eTransforms transform)
        {
            m_TransMatrixEntity.Reset();
            ApplyTransforms(ref m_TransMatrixEntity, transform);
            m_TransMatrixEntity.Invert();

            m_PointsF[0] = screenPoint;
            m_TransMatrixEntity.TransformPoints(m_PointsF);
            return (m_PointsF[0]);
        }
        /// <summary>
        /// The reverse direction of ScreenPointToLocalSpace. The point is mapped through the matrix
        /// built by ApplyTransforms, without inverting it.
        /// </summary>
        public Point PointToScreen(ref Point screenPoint, eTransforms transform)
        {
            m_TransMatrixEntity.Reset();
            ApplyTransforms(ref m_TransMatrixEntity, transform);
            m_Points[0] = screenPoint;
            m_TransMatrixEntity.TransformPoints(m_Points);
            return (m_Points[0]);
        }
        public PointF PointToScreen(ref PointF screenPoint, eTransforms transform)
        {
            m_TransMatrixEntity.Reset();
            ApplyTransforms(ref m_TransMatrixEntity, transform);
            m_PointsF[0] = screenPoint;
            m_TransMatrixEntity.TransformPoints(m_PointsF);
            return (m_PointsF[0]);
        }

        /// <summary>
        /// Desenaza entityul
        /// </summary>
        /// <param name="g">Device for draw</param>
        public virtual void Draw(Graphics g)
        {
        }

        /// <summary>
        /// Desenaza selectia entityul
        /// </summary>
        /// <param name="g">Device for draw</param>
        public virtual void DrawSelection(Graphics g)
        {
        }
        #endregion

        #region Center

        /// <summary>
        /// Draws the center marker in the current coordinates of g around its origin, so the caller
        /// must translate g to the center beforehand. Nothing is drawn when the options hide the
        /// center.
        /// </summary>
        public virtual void DrawCenter(Graphics g, int x, int y)
        {
            if( SpriteUI.csParent.optionsParams.CenterVisible )
            {
                ThreadingUtils.Lock(m_Pen, "DrawCenter");
                m_Pen.Color = Color.Blue;
                m_Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                GraphicUtils.DrawLines(g, m_Pen, centerPoints, 1);
                ThreadingUtils.Unlock(m_Pen, "DrawCenter");
            }
        }

        public virtual void DrawInRectangle( Graphics g, RectangleF srcRect, RectangleF dstRect )
        {
        }

        /// <summary>
        /// A closed plus-shaped outline around the origin, with arms reaching 8 units and a
        /// half-thickness of 1 unit. The last point repeats the first to close the shape.
        /// </summary>
        static PointF[] centerPoints = new PointF[]{
            new PointF(-8,-1),
            new PointF(-1,-1),
            new PointF(-1, -8),
            new PointF(1 , -8),
            new PointF(1 , -1),
            new PointF(8 , -1),
            new PointF(8 , 1),
            new PointF(1 , 1),
            new PointF(1 , 8 ),
            new PointF(-1, 8),
            new PointF(-1, 1),
            new PointF(-8,1),
            new PointF(-8,-1)
            };
        #endregion

        /// <summary>
        /// With cleanUp false, the base version draws nothing and only returns true. With true, it
        /// wipes the icon to white and outlines it in black.
        /// </summary>
        public virtual bool MakeIcon(bool cleanUp)
        {
            if (cleanUp)
            {
                // The entity lock is taken before the shared pen lock. MakeThumb uses the same
                // order.
                ThreadingUtils.Lock(this, "MakeIcon");
                {
                    ThreadingUtils.Lock(m_Pen, "MakeIcon");
                    {
                        m_IconGraphics.Clear(Color.White);
                        m_IconGraphics.ResetTransform();
                        m_Pen.Color = Color.Black;
                        m_Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                        // The rectangle spans 0 to IconSize-1, so a 24-pixel icon is outlined from
                        // 0 to 23 and the one-pixel border stays inside the bitmap.
                        GraphicUtils.DrawRectangle(m_IconGraphics, ref m_Pen, 0, 0, IconSize - 1, IconSize - 1, 1);
                    }
                    ThreadingUtils.Unlock(m_Pen, "MakeIcon");  
                }
                ThreadingUtils.Unlock(this, "MakeIcon");
            }
            return true;
        }

        /// <summary>
        /// The icon key is the entity id as text, so the key changes whenever GetUniqId assigns a
        /// new id.
        /// </summary>
        public virtual string GetIconKey()
        {
            return "" + entity.m_nId;
        }

        /// <summary>
        /// Resets the transform, clears the thumbnail to white and draws a one-pixel black border
        /// sized from the parent's thumb size. The locks are taken in the same order as in
        /// MakeIcon.
        /// </summary>
        public virtual void MakeThumb()
        {
            ThreadingUtils.Lock(this, "MakeIcon");

            ThreadingUtils.Lock(m_Pen, "MakeThumb");
            {
                m_Pen.Color = Color.Black;
                m_Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                m_ThumbGraphics.ResetTransform();
                m_ThumbGraphics.Clear(Color.White);
                GraphicUtils.DrawRectangle(m_ThumbGraphics, ref m_Pen, 0, 0, Parent.GetThumbSize() - 1, Parent.GetThumbSize() - 1, 1);
            }
            ThreadingUtils.Unlock(m_Pen, "MakeThumb"); 

            ThreadingUtils.Unlock(this, "MakeIcon");
        }

        /// <summary>
        /// The base returns 0. Children read this value from their parent to size their Thumb
        /// bitmap.
        /// </summary>
        public virtual int GetThumbSize()
        {
            return 0;
        }

        #region Parent-Child related

        protected Point firstPoint = Point.Empty;
        protected Point currentPoint = Point.Empty;
        /// <summary>
        /// Sorted ascending list of ids that are in use. Through the Parent setter it is shared by
        /// every entity attached under the same root.
        /// </summary>
        public List<int> m_vUsedIds = new List<int>();
        //--------------------------------
        public override string ToString()
        {
            return "" + entity.m_nId;
        }

        /// <summary>
        /// Verifica daca in parentul acesta id-ul e unic.
        /// </summary>
        /// <returns></returns>
        private bool IsUniqId()
        {
            // A negative id is never treated as unique, so it always goes through GetUniqId. Any
            // other id is unique when it is absent from the shared list.
            if (entity.m_nId < 0)
                return false;
            return !m_vUsedIds.Contains(entity.m_nId);
        }

        /// <summary>
        /// Binary search for the insertion index of _id in the sorted list. An empty list returns
        /// 0. For [0,2,5] and id 3, the search starts at index 1, where 2 is not greater than 3.
        /// The next value, 5, is greater than 3, so the result is 2, which gives [0,2,3,5].
        /// </summary>
        private int FindPos(int _id)
        {
            int pos = m_vUsedIds.Count / 2;
            int left = 0;
            int right = m_vUsedIds.Count;
            while (left != right)
            {
                if (m_vUsedIds[pos] > _id)
                {
                    if (pos == 0)
                    {
                        return 0;
                    }
                    else if (m_vUsedIds[pos - 1] < _id)
                    {
                        return pos;
                    }
                    else
                    {
                        right = pos - 1;
                        pos = left + (right - left) / 2;
                    }
                }
                else
                {
                    if (pos == (m_vUsedIds.Count - 1))
                    {
                        return m_vUsedIds.Count;
                    }
                    else if (m_vUsedIds[pos + 1] > _id)
                    {
                        return pos + 1;
                    }
                    else
                    {
                        left = pos + 1;
                        pos = left + (right - left) / 2;
                    }
                }
            }
            return pos;
        }

        /// <summary>
        /// Writes the smallest missing id into entity.m_nId and returns the index where it belongs.
        /// An empty list gives id 0 at index 0. A compact list such as [0,1,2] gives id 3 at the
        /// end.
        /// </summary>
        private int GetUniqId()
        {
            if (m_vUsedIds.Count == 0)
            {
                entity.m_nId = m_vUsedIds.Count;
                return 0;
            }

            // When the last value equals Count-1, the ids 0..Count-1 are all present, so the next
            // id is Count.
            if (m_vUsedIds.Count - 1 == m_vUsedIds[m_vUsedIds.Count - 1])
            {
                entity.m_nId = m_vUsedIds.Count;
                return m_vUsedIds.Count;
            }

            // Searches for the first gap by checking whether the value at a slot equals its index.
            // For [0,1,3], the search finds a gap after 1 and returns id 2 at index 2. For [1,2],
            // it reaches slot 0 and returns id 0 at index 0.
            int pos = m_vUsedIds.Count / 2;
            int left = 0;
            int right = m_vUsedIds.Count;
            while (true)
            {
                if (m_vUsedIds[pos] == pos)
                {
                    if (right - left == 1)
                    {
                        left = pos;
                        pos = m_vUsedIds[pos] + 1;
                        break;
                    }
                    else
                    {
                        left = pos;
                        pos = left + (right - left) / 2;
                    }
                }
                else
                {
                    if (pos == 0)
                    {
                        left = 0;
                        break;
                    }
                    if (m_vUsedIds[pos] - m_vUsedIds[pos - 1] == 1)
                    {
                        right = pos;
                        pos = left + (right - left) / 2;
                    }
                    else
                    {
                        left = pos;
                        pos = m_vUsedIds[pos - 1] + 1;
                        break;
                    }
                }
            }

            entity.m_nId = pos;
            // If the chosen id is already in the list, -1 is returned instead of an index.
            if (m_vUsedIds.Contains(pos))
            {
                return -1;
            }
            return left;
        }

        /// <summary>
        /// Linear search over direct children only. It returns the first child with a matching id,
        /// or null. Grandchildren are not searched.
        /// </summary>
        public EntityUI GetEntityById(int id)
        {
            foreach(EntityUI entityUI in Items )
            {
                if (entityUI.Id == id)
                    return entityUI;
            }
            return null;
        }
        /// <summary>
        /// Same search over direct children, but it matches the id recorded by ResetInitId instead
        /// of the current one.
        /// </summary>
        public EntityUI GetEntityByInitId(int id)
        {
            foreach (EntityUI entityUI in Items)
            {
                if (entityUI.entity.m_nInitId == id)
                    return entityUI;
            }
            return null;
        }
        /// <summary>
        /// Recursively copies the current id into m_nInitId for this entity and its whole subtree,
        /// which GetEntityByInitId later matches against.
        /// </summary>
        public void ResetInitId()
        {
            entity.m_nInitId = entity.m_nId;
            foreach (EntityUI entityUI in Items)
            {
                entityUI.ResetInitId();
            }
        }
        /// <summary>
        /// Returns the first direct child in Items order whose HitTest succeeds, not the deeper
        /// object that child returned. Because the base HitTest returns null, only children that
        /// override HitTest can be hit.
        /// </summary>
        public virtual EntityUI HitTestChildren(ref Point ScreenPoint)
        {
            foreach (EntityUI obj in Items)
            {
                if (obj.HitTest(ref ScreenPoint) != null)
                {
                    return obj;
                }
            }

            return null;
        }
        public virtual EntityUI HitTestChildren(int screenX, int screenY)
        {
            Point screenPoint = new Point(screenX, screenY);
            return HitTestChildren(ref screenPoint);
        }
        /// <summary>
        /// The base entity covers no area, so world-space hit tests always miss.
        /// </summary>
        public virtual EntityUI HitTestWorldPoint(ref Point p)
        {
            return null;
        }
        public virtual EntityUI HitTestWorldPoint(int x, int y)
        {
            Point screenPoint = new Point(x, y);
            return HitTestWorldPoint(ref screenPoint);
        }
        /// <summary>
        /// The base entity has no shape, so screen hit tests always miss.
        /// </summary>
        public virtual EntityUI HitTest(ref Point ScreenPoint)
        {
            return null;
        }
        public virtual EntityUI HitTest(int screenX, int screenY)
        {
            Point screenPoint = new Point(screenX, screenY);
            return HitTest(ref screenPoint);
        }
        #endregion
        #region Rotate
        public virtual void Rotate(ref Point ScreenPos)
        {
        }
        public virtual void Rotate(float angle)
        {
        }
        /// <summary>
        /// Draws around the origin of g: a green circle of radius r, a filled pie and a blue arc
        /// from 0 to angle, a reference line along +x, a line to the point at angle, and the angle
        /// value as text at that point. The bounding square starts at (-r,-r) with side 2r.
        /// </summary>
        public void DrawRotationWidget(Graphics g, float angle)
        {
            ThreadingUtils.Lock(m_Pen, "DrawRotationWidget");

            float r = ConstantsUI.ROTATION_CIRCLE_RADIUS;
            float d = 2 * r;
            m_Pen.Color = Color.Green;
            m_Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            GraphicUtils.DrawArc(g, m_Pen, -r, -r, d, d, 0, 360, 1);

            // The static brush is recolored right before filling, so its earlier color does not
            // matter.
            m_SolidBrush.Color = m_OutlineColor;
            g.FillPie(m_SolidBrush, -r, -r, d, d, 0, angle);
            m_Pen.Color = Color.Blue;
            GraphicUtils.DrawArc(g, m_Pen, -r, -r, d, d, 0, angle, 1);
            GraphicUtils.DrawLine(g, m_Pen, 0, 0, r * MathUtils.Cos(angle), r * MathUtils.Sin(angle), 1);
            GraphicUtils.DrawLine(g, m_Pen, 0, 0, r, 0, 1);
            GraphicUtils.DrawString(g, angle.ToString(), Brushes.Black, r * MathUtils.Cos(angle), r * MathUtils.Sin(angle), StringFormat.GenericDefault);

            ThreadingUtils.Unlock(m_Pen, "DrawRotationWidget");
        }
        public virtual void DrawRotationArc(Graphics g, ref Point ScreenPoint)
        {
        }
        public virtual void DrawRotationArc(Graphics g, int distance, float angle)
        {
        }
        #endregion
        //--------------------------------
        public EntityUI()
        {
            // An Entity is created at once, so the id, name and comment accessors work before
            // Entity is assigned.
            entity = new Entity();
        }

        protected Entity entity;

        public eResizeDirection m_eResizeDirection;

        /// <summary>
        /// Children in display order. This order decides Index, the hit-test priority and the order
        /// of the tree-view nodes.
        /// </summary>
        public List<EntityUI> Items = new List<EntityUI>();

        #region Remove items
        /// <summary>
        /// node.Tag must be an EntityNode. Its EntityTag is the child removed from Items.
        /// </summary>
        public virtual void RemoveItem(TreeNodeAdv node)
        {
            RemoveItem((node.Tag as EntityNode).EntityTag);
        }
        /// <summary>
        /// Only Items is changed here. The id registration, icon and tree node are left as they
        /// are, and SelfRemove handles those.
        /// </summary>
        public virtual void RemoveItem(EntityUI ent)
        {
            Items.Remove(ent);
        }
        /// <summary>
        /// Detaches this entity completely. It leaves the parent's Items, frees its id in the
        /// shared list for reuse by GetUniqId, drops its icon from the sprite, and unhooks its tree
        /// node. Parent, SpriteUI and m_TreeNodeAdv must all be set.
        /// </summary>
        public virtual void SelfRemove()
        {
            m_Parent.RemoveItem(this);
            m_vUsedIds.Remove(entity.m_nId);
            spr.RemoveIcon(this);
            // Selection is cleared before detaching, so the tree does not keep a selected node
            // that has left it.
            if( m_TreeNodeAdv.Tree != null && m_TreeNodeAdv.Tree.SelectedNode == m_TreeNodeAdv )
            {
                m_TreeNodeAdv.Tree.SelectedNode = null;
            }
            (m_TreeNodeAdv.Tag as EntityNode).Parent = null;
        }
        #endregion

        /// <summary>
        /// pos means "insert before the item now at pos", counted before this entity is removed. A
        /// negative pos does nothing. Unless a sprite is loading, an undo entry first records the
        /// old Index.
        /// </summary>
        public virtual void MoveItem(int pos)
        {
            if (pos < 0)
            {
                return;
            }
            if (!SpriteUI.loading)
            {
                GameWizard.SpriteUI.SpriteUI.UREntryMoveEntity einsert = new GameWizard.SpriteUI.SpriteUI.UREntryMoveEntity();
                einsert.SetObject(this);
                einsert.pos = Index;
                if (SpriteUI.urManager.CurrentAction != null)
                {
                    SpriteUI.urManager.CurrentAction.AddEntry(einsert);
                }
            }

            // Removing this entity shifts later items left by one, so a forward target moves back
            // one place. In [A,B,C,D], moving A to 3 inserts it at 2 of [B,C,D], giving [B,C,A,D].
            if (pos > Index)
            {
                pos--;
            }
            
            m_Parent.Items.Remove(this);
            m_Parent.m_EntityNodeAdv.Nodes.Remove(m_EntityNodeAdv);

            // A pos past the end is clamped, so the entity is appended.
            if (pos > m_Parent.Items.Count)
            {
                pos = m_Parent.Items.Count;
            }
            m_Parent.Items.Insert(pos, this);
            if (pos > m_Parent.Items.Count)
            {
                pos = m_Parent.Items.Count;
            }
            // The tree node is reinserted at the same index as in Items, so the view and the list
            // stay in the same order.
            m_Parent.m_EntityNodeAdv.Nodes.Insert(pos, m_EntityNodeAdv);
        }
    }
}
