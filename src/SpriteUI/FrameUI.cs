/*
 * Editor-side wrapper around a Frame that keeps the UI module links and the model links in step.
 * It derives the frame's position and size from the links' transformed bounding boxes and applies
 * move, rotate and flip edits to every link. GetBBox is the core geometry, and drawing, hit
 * testing, icons, thumbnails and the Rotate2/Flip2 variants all build on it. When the sprite's
 * undo manager has an open action, each editing method pushes a snapshot of this frame before
 * changing links and pops it afterwards. Link moves flow back through PositionChanged, which marks
 * the icon and thumbnail dirty and raises ParametersChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using GameWizard.Utils;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI
{
	public class FrameUI : EntityUIEx
	{
		[Browsable(false)]
		public Frame Entity
		{
			get
			{
				return entity as Frame;
			}
			set
			{
				entity = value;
			}
		}

		[Category("FrameUI"), Description("Frame X")]
		public int X
		{
			get
			{
				return GetFrameX();
			}
		}

		[Category("FrameUI"), Description("Frame Y")]
		public int Y
		{
			get
			{
				return GetFrameY();
			}
		}

		[Category("FrameUI"),
		Description("Frame Width")]
		public uint Width
		{
			get
			{
				return GetFrameWidth();
			}
		}

		[Category("FrameUI"), Description("Frame Height")]
		public uint Height
		{
			get
			{
				return GetFrameHeight();
			}
		}

		public event ParameterValueChanged ParametersChanged;

		private void OnParameterValueChange()
		{
			if(ParametersChanged != null)
				ParametersChanged(this);
		}

		public FrameUI(Frame frame)
		{
			this.EntityType = eTreeRootType.Frame;
			Entity = frame;
		}

		/// <summary>
		/// Subscribed to each added link, so any link move invalidates the cached icon and
		/// thumbnail and notifies the frame's listeners.
		/// </summary>
		private void OnModuleLinkPositionChange(object sender)
		{
			IsIconDirty = true;
			IsThumbDirty = true;
			OnParameterValueChange();
		}

		public void AddModuleLink(ModuleLinkUI ml)
		{
			// Appends at the end by using the current item count as the insert position.
			AddModuleLink(ml, Count);
		}

		/// <summary>
		/// While an undo action is open, ImplicitUndo is raised for the duration of the wiring and
		/// lowered at the end.
		/// </summary>
		public void AddModuleLink(ModuleLinkUI ml, int pos)
		{
			SpriteUI.InsertItem(this, ml, pos);
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.ImplicitUndo = true;
			// Assigning the id to itself runs the ModuleID setter again for the newly inserted
			// link.
			ml.ModuleID = ml.ModuleID;
			ml.PositionChanged += new ParameterValueChanged(OnModuleLinkPositionChange);
			IsIconDirty = true;
			OnParameterValueChange();
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.ImplicitUndo = false;
		}

		/// <summary>
		/// Removes the model link from the Frame as well as the UI link, then detaches the handler;
		/// a new delegate with the same target and method is enough for -= to remove it.
		/// </summary>
		public override void RemoveItem(EntityUI ent)
		{
			Entity.Items.Remove((ent as ModuleLinkUI).Entity);
			base.RemoveItem(ent);

			IsIconDirty = true;
			(ent as ModuleLinkUI).PositionChanged -= new ParameterValueChanged(OnModuleLinkPositionChange);
			OnParameterValueChange();
		}

		/// <summary>
		/// Returns the first link, in item order, that points to the module's id, or null if none
		/// does.
		/// </summary>
		public ModuleLinkUI GetModuleLinkByModule(ModuleUI mod)
		{
			foreach(EntityUI ent in this.Items)
			{
				if(!(ent is ModuleLinkUI))
					continue;
				ModuleLinkUI mlink = ent as ModuleLinkUI;
				if(mlink.ModuleID == mod.Id)
					return mlink;
			}
			return null;
		}

		/// <summary>
		/// Negative positions are ignored. After the UI move, the same move is applied to the
		/// Frames model list.
		/// </summary>
		public override void MoveItem(int pos)
		{
			if(pos < 0)
				return;
			base.MoveItem(pos);

			// Removing this frame shifts later entries down by one, so a target past Index is
			// reduced by one; it is then clamped to the list length.
			if(pos > Index)
				--pos;

			Frames framesE = (this.Parent as FramesUI).Entity;
			framesE.Items.Remove(Entity);
			if(pos > framesE.Items.Count)
				pos = framesE.Items.Count;
			framesE.Items.Insert(pos, Entity);
		}

		/// <summary>
		/// Left edge of the union of the link boxes, truncated to int, or 0 with no links; unlike
		/// the width, this includes links that have no module.
		/// </summary>
		public int GetFrameX()
		{
			if(Items.Count == 0)
				return 0;

			float min_x = float.MaxValue;
			RectangleF tmpRect;
			foreach(ModuleLinkUI mlink in Items)
			{
				tmpRect = mlink.GetBBoxWithTransforms();
				if(tmpRect.Left < min_x)
					min_x = tmpRect.Left;
			}
			return (int)min_x;
		}

		public int GetFrameY()
		{
			if(Items.Count == 0)
				return 0;

			float min_y = int.MaxValue;
			RectangleF tmpRect;
			foreach(ModuleLinkUI mlink in Items)
			{
				tmpRect = mlink.GetBBoxWithTransforms();
				if(tmpRect.Top < min_y)
					min_y = tmpRect.Top;
			}
			return (int)min_y;
		}

		/// <summary>
		/// Width of the union of the boxes of links that have a module. Example: boxes spanning
		/// 10..40 and -5..20 give min -5 and max 40, so the width is 45. If every link lacks a
		/// module, min keeps its start value and 0 is returned.
		/// </summary>
		public uint GetFrameWidth()
		{
			if(Items.Count == 0)
				return 0;

			float min_x = int.MaxValue;
			float max_x = int.MinValue;
			RectangleF tmpRect;
			foreach(ModuleLinkUI mlink in Items)
			{
				if(mlink.m_ModuleUI == null)
					continue;

				tmpRect = mlink.GetBBoxWithTransforms();
				if(tmpRect.Left < min_x)
					min_x = tmpRect.Left;
				if(tmpRect.Right > max_x)
					max_x = tmpRect.Right;
			}
			if(min_x == int.MaxValue)
				return 0;
			return (uint)(max_x - min_x);
		}

		public uint GetFrameHeight()
		{
			if(Items.Count == 0)
				return 0;

			float min_y = int.MaxValue;
			float max_y = int.MinValue;
			RectangleF tmpRect;
			foreach(ModuleLinkUI mlink in Items)
			{
				if(mlink.m_ModuleUI == null)
					continue;

				tmpRect = mlink.GetBBoxWithTransforms();
				if(tmpRect.Top < min_y)
					min_y = tmpRect.Top;
				if(tmpRect.Bottom > max_y)
					max_y = tmpRect.Bottom;
			}
			if(min_y == int.MaxValue)
				return 0;
			return (uint)(max_y - min_y);
		}

		/// <summary>
		/// The frame applies no transforms of its own here, so the transformed box is the plain
		/// union box.
		/// </summary>
		public override RectangleF GetBBoxWithTransforms()
		{
			return GetBBox();
		}
		/// <summary>
		/// Links with a negative ModuleID or no module are ignored. Each field is set only if some
		/// link supplied it, so a frame with no usable link yields an empty rectangle at the
		/// origin.
		/// </summary>
		public override RectangleF GetBBox()
		{
			if(Items.Count == 0)
				return Rectangle.Empty;

			float min_x = int.MaxValue;
			float max_x = int.MinValue;
			float min_y = int.MaxValue;
			float max_y = int.MinValue;
			RectangleF tmpRect = Rectangle.Empty;
			foreach(ModuleLinkUI mlink in Items)
			{
				if(mlink.ModuleID < 0 || mlink.m_ModuleUI == null)
					continue;

				tmpRect = mlink.GetBBoxWithTransforms();
				if(tmpRect.Left < min_x)
					min_x = tmpRect.Left;
				if(tmpRect.Right > max_x)
					max_x = tmpRect.Right;
				if(tmpRect.Top < min_y)
					min_y = tmpRect.Top;
				if(tmpRect.Bottom > max_y)
					max_y = tmpRect.Bottom;
			}
			tmpRect = Rectangle.Empty;
			if(min_x != int.MaxValue)
				tmpRect.X = min_x;
			if(min_y != int.MaxValue)
				tmpRect.Y = min_y;
			if(!(min_x == int.MaxValue || max_x == int.MinValue))
				tmpRect.Width = max_x - min_x;
			if(!(min_y == int.MaxValue || max_y == int.MinValue))
				tmpRect.Height = max_y - min_y;
			return tmpRect;
		}

		/// <summary>
		/// Rotates by a quarter turn about the frame origin. A positive angle maps (x, y) to (-y,
		/// x), so a link at (10, 0) moves to (0, 10); any other angle maps it to (y, -x). Each link
		/// then rotates itself by the same angle.
		/// </summary>
		public override void TransformRotate(int angle)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);

			foreach(ModuleLinkUI mlink in Items)
			{
				int old_x = mlink.X;
				int old_y = mlink.Y;

				if(angle > 0)
				{
					mlink.X = -old_y;
					mlink.Y = old_x;
				}
				else
				{
					mlink.X = old_y;
					mlink.Y = -old_x;
				}

				mlink.TransformRotate(angle);
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		/// <summary>
		/// Mirrors link positions about the origin and negates the width or height. Each flipped
		/// axis also negates the angle, so flipping both axes leaves the angle as it was.
		/// </summary>
		public override void TransformFlip(bool horizontal, bool vertical)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);

			foreach(ModuleLinkUI mlink in Items)
			{
				if(horizontal)
				{
					mlink.X = -mlink.X;
					mlink.Width = -mlink.Width;
					mlink.Angle = -mlink.Angle;
				}
				if(vertical)
				{
					mlink.Y = -mlink.Y;
					mlink.Height = -mlink.Height;
					mlink.Angle = -mlink.Angle;
				}
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		/// <summary>
		/// Rotates like TransformRotate, then shifts every link so the box's top-left returns to
		/// where it was. Example: if the box moves from (0, 0) to (-30, 0), each link gains 30 in
		/// X.
		/// </summary>
		public override void TransformRotate2(int angle)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);

			RectangleF bbox1 = GetBBox();
			TransformRotate(angle);
			RectangleF bbox2 = GetBBox();

			foreach(ModuleLinkUI mlink in Items)
			{
				mlink.X -= (int)(bbox2.X - bbox1.X);
				mlink.Y -= (int)(bbox2.Y - bbox1.Y);
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		/// <summary>
		/// Applies the same top-left anchoring as TransformRotate2, but after a flip.
		/// </summary>
		public override void TransformFlip2(bool horizontal, bool vertical)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);

			RectangleF bbox1 = GetBBox();
			TransformFlip(horizontal, vertical);
			RectangleF bbox2 = GetBBox();

			foreach(ModuleLinkUI mlink in Items)
			{
				mlink.X -= (int)(bbox2.X - bbox1.X);
				mlink.Y -= (int)(bbox2.Y - bbox1.Y);
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		/// <summary>
		/// Links without a module are neither drawn nor outlined. With ShowAllModulesLink on,
		/// unselected links get an outline here and selected links are left out.
		/// </summary>
		public override void Draw(Graphics g)
		{
			for(int i = 0; i < Count; ++i)
			{
				ModuleLinkUI item = Items[i] as ModuleLinkUI;
				if(item.m_ModuleUI == null)
					continue;
				Items[i].Draw(g);
				if(SpriteUI.csParent.optionsParams.ShowAllModulesLink &&
					!Items[i].m_bSelected)
					Items[i].DrawSelection(g);
			}

			if(m_bSelected)
				DrawSelection(g);
		}

		/// <summary>
		/// Fills the box with the outline color only when ShowSelection is on, then draws a red
		/// dashed border. Pixel offset mode is switched off while the border is drawn and restored
		/// afterwards, and the shared pen is locked while its color and dash are changed.
		/// </summary>
		public override void DrawSelection(Graphics g)
		{
			if(!m_bSelected)
				return;

			RectangleF tmpRect = GetBBox();

			if(SpriteUI.csParent.optionsParams.ShowSelection && m_bSelected)
			{
				m_SolidBrush.Color = m_OutlineColor;
				GraphicUtils.FillRectangle(g, m_SolidBrush, tmpRect);
			}

			PixelOffsetMode pom = g.PixelOffsetMode;
			g.PixelOffsetMode = PixelOffsetMode.None;
			ThreadingUtils.Lock(m_Pen, "Frame::DrawSelection");
			m_Pen.Color = Color.Red;
			m_Pen.DashPattern = GraphicUtils.m_DashPattern;
			GraphicUtils.DrawRectangle(g, ref m_Pen, tmpRect.X, tmpRect.Y, tmpRect.Width, tmpRect.Height, 1.0f);
			ThreadingUtils.Unlock(m_Pen, "Frame::DrawSelection");
			g.PixelOffsetMode = pom;
		}

		/// <summary>
		/// Fits the frame into dstRect by comparing the larger side of each, and only ever scales
		/// down. A smaller source is drawn at scale 1 and offset by half the leftover space.
		/// Example: a 200 by 100 source into a 64 by 64 target gives scale 64/200 = 0.32. An empty
		/// srcRect means the frame's own box.
		/// </summary>
		public override void DrawInRectangle(Graphics g, RectangleF srcRect, RectangleF dstRect)
		{
			if(srcRect.IsEmpty)
			{
				srcRect = GetBBox();
			}
			int srcMaxDim = (int)Math.Max(srcRect.Width, srcRect.Height);
			int dstMaxdim = (int)Math.Max(dstRect.Width, dstRect.Height);
			float scale = 1;
			if(srcMaxDim > dstMaxdim)
			{
				scale = dstMaxdim/(float)srcMaxDim;
			}
			else
			{
				g.TranslateTransform((dstRect.Width - srcMaxDim)/2.0f, (dstRect.Height - srcMaxDim)/2.0f);
			}

			g.TranslateTransform(dstRect.X, dstRect.Y);
			g.ScaleTransform(scale, scale);
			foreach(ModuleLinkUI mlink in this.Items)
			{
				if(mlink.m_ModuleUI == null)
					continue;
				mlink.DrawInRectangle(g, srcRect, dstRect);
			}
			// Undoes the transforms in reverse order, so the caller's Graphics is left as it was
			// found.
			g.ScaleTransform(1/scale, 1/scale);
			g.TranslateTransform(-dstRect.X, -dstRect.Y);
			if(srcMaxDim <= dstMaxdim)
			{
				g.TranslateTransform(-(dstRect.Width - srcMaxDim)/2.0f, -(dstRect.Height - srcMaxDim)/2.0f);
			}
		}

		/// <summary>
		/// Returns false when there is no icon bitmap. Without a SpriteUI, a cross is drawn instead
		/// of the frame content.
		/// </summary>
		public override bool MakeIcon(bool cleanUp)
		{
			if(Icon == null)
				return false;
			base.MakeIcon(true);
			if(SpriteUI == null)
			{
				m_IconGraphics.DrawLine(Pens.Black, m_nIconSize, 0, 0, m_nIconSize);
				m_IconGraphics.DrawLine(Pens.Black, 0, 0, m_nIconSize, m_nIconSize);
			}
			else
				DrawInRectangle(m_IconGraphics, RectangleF.Empty, new RectangleF(0, 0, m_nIconSize, m_nIconSize));
			return true;
		}

		/// <summary>
		/// Draws the frame fitted into the parent's square thumbnail size and labels it with its
		/// index.
		/// </summary>
		public override void MakeThumb()
		{
			if(thumbImage == null)
				return;
			base.MakeThumb();
			DrawInRectangle(m_ThumbGraphics, RectangleF.Empty, new RectangleF(0, 0, Parent.GetThumbSize(), Parent.GetThumbSize()));
			GraphicUtils.DrawString(m_ThumbGraphics, "Index: "+Index, Brushes.Black, 2, 2, StringFormat.GenericDefault);
		}

		/// <summary>
		/// A selected frame drags all its links; otherwise only the links that are themselves
		/// selected take part. EndMoving and Move follow the same rule.
		/// </summary>
		public override void StartMoving(ref Point ScreenPoint)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);

			base.StartMoving(ref ScreenPoint);
			if(m_bSelected)
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					mlink.StartMoving(ref ScreenPoint);
				}
			}
			else
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					if(mlink.m_bSelected)
						mlink.StartMoving(ref ScreenPoint);
				}
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		public override void EndMoving(ref Point ScreenPoint)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);

			base.EndMoving(ref ScreenPoint);
			if(m_bSelected)
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					mlink.EndMoving(ref ScreenPoint);
				}
			}
			else
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					if(mlink.m_bSelected)
						mlink.EndMoving(ref ScreenPoint);
				}
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		public override void Move(ref Point ScreenPoint)
		{
			// Check if we need to store a snapshot of the current frame position and params
			// so we can undo this operation.
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PushActionByObject(this);
			if(m_bSelected)
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					mlink.Move(ref ScreenPoint);
				}
			}
			else
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					if(mlink.m_bSelected)
						mlink.Move(ref ScreenPoint);
				}
			}
			if(this.SpriteUI.urManager.CurrentAction != null)
				this.SpriteUI.urManager.PopAction();
		}

		/// <summary>
		/// Maps the screen point back through the inverse of the frame's transforms, without
		/// translation, then tests it against the union box.
		/// </summary>
		public override EntityUI HitTest(ref Point ScreenPoint)
		{
			Utils.Matrix2D mx = new Utils.Matrix2D();
			mx.Reset();
			ApplyTransforms(ref mx, eTransforms.NoTranslate);
			mx.Invert();
			Point[] pts = { ScreenPoint };
			mx.TransformPoints(pts);

			if(GetBBox().Contains(pts[0].X,pts[0].Y))
				return this;

			return null;
		}

		/// <summary>
		/// When the frame is not selected, the first selected link that offers a non-default cursor
		/// wins. When it is selected, the move cursor shows inside the box. Otherwise the base
		/// cursor is used.
		/// </summary>
		public override Cursor GetCursor(ref Point ScreenPoint)
		{
			if(!m_bSelected)
			{
				foreach(ModuleLinkUI mlink in Items)
				{
					if(mlink.m_bSelected)
					{
						Cursor csr = mlink.GetCursor(ref ScreenPoint);
						if(csr != Cursors.Default)
							return csr;
					}
				}
			}
			else
			{
				RectangleF tmpRect = GetBBox();
				Point pt = ScreenPointToLocalSpace(ref ScreenPoint, eTransforms.All);
				if(tmpRect.Contains(pt))
					return Cursors.SizeAll;
			}
			return base.GetCursor(ref ScreenPoint);
		}
	}
}
