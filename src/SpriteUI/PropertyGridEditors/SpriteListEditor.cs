/*
 * Drop-down picker that lists a sprite's modules or frames with their thumbnails and returns the
 * chosen entity id, hosted through an editor service stored in Tag. The constructor fills the list
 * for the requested type and preselects the entry whose id matches. A double-click records the
 * choice, clears Canceled and closes the drop-down, after which callers read EntityId and
 * Canceled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GameWizard.Utils;
using GameWizard.SpriteUI;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI.PropertyGridEditors
{
	public class SpriteListEditor : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private ListBox lbEntities;

		public int EntityId { get { return entityId; } }
		/// <summary>
		/// Stays true unless an entry is confirmed by double-click, so closing any other way means
		/// no change.
		/// </summary>
		public bool Canceled = true;
		public int Index = 0;
		private int entityId = -1;
		private eTreeRootType type;
		private SpriteUI sprite;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbEntities = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lbEntities
			// 
			this.lbEntities.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbEntities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbEntities.FormattingEnabled = true;
			this.lbEntities.ItemHeight = 48;
			this.lbEntities.Location = new System.Drawing.Point(0, 0);
			this.lbEntities.Name = "lbEntities";
			this.lbEntities.Size = new System.Drawing.Size(235, 358);
			this.lbEntities.TabIndex = 0;
			this.lbEntities.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbModules_DrawItem);
			this.lbEntities.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbEntities_MouseDoubleClick);
			// 
			// ModuleListEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lbEntities);
			this.Name = "ModuleListEditor";
			this.Size = new System.Drawing.Size(235, 358);
			this.ResumeLayout(false);

		}

		public SpriteListEditor(SpriteUI spr, int id, eTreeRootType type)
		{
			InitializeComponent();
			entityId = id;
			this.sprite = spr;
			this.type = type;
			// If no entry matches the id, Index stays 0 and the first entry is selected.
			switch(type)
			{
				case eTreeRootType.ModuleLink:
					for(int i = 0; i < sprite.Modules.Count; ++i)
					{
						lbEntities.Items.Add(sprite.Modules.Items[i]);
						if(sprite.Modules.Items[i].Id == id)
							Index = i;
					}
					break;
				case eTreeRootType.FrameLink:
					for(int i = 0; i < sprite.Frames.Count; ++i)
					{
						lbEntities.Items.Add(sprite.Frames.Items[i]);
						if(sprite.Frames.Items[i].Id == id)
							Index = i;
					}
					break;
			}
			if(lbEntities.Items.Count > 0)
				lbEntities.SelectedIndex = Index;
			// Overrides the 48-pixel row height set in InitializeComponent.
			lbEntities.ItemHeight = 64;
		}

		private void lbModules_DrawItem(object sender, DrawItemEventArgs e)
		{
			if(lbEntities.Items.Count == 0)
				return;

			// The entity is looked up again by row index in the collection for the type, so the
			// rows must follow that collection's order.
			int index = e.Index;
			EntityUI ent = null;
			switch(type)
			{
				case eTreeRootType.ModuleLink:
					ent = sprite.Modules.Items[index];
					break;
				case eTreeRootType.FrameLink:
					ent = sprite.Frames.Items[index];
					break;
				case eTreeRootType.Animation:
					ent = sprite.Animations.Items[index];
					break;
			}
			// Width reserved for a right-aligned index of up to three digits. The thumbnail square
			// starts after it, and the name and id sit to its right, above and below the row's
			// centre line.
			SizeF sizeIndex = e.Graphics.MeasureString("999" + ". ", Font);

			Rectangle r = e.Bounds;

			e.DrawBackground();
			Brush brush = ((e.State & DrawItemState.Selected) == 0) ? SystemBrushes.WindowText : SystemBrushes.HighlightText;

			//draw index
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Far;
			e.Graphics.DrawString(e.Index + "." , Font, brush, sizeIndex.Width, r.Top + r.Height / 2, sf);

			//draw module name
			sf.Alignment = StringAlignment.Near;
			e.Graphics.DrawString(ent.Name, Font, brush, sizeIndex.Width + r.X + r.Height + 2, r.Top + r.Height / 2 - sizeIndex.Height - 1, sf);
			e.Graphics.DrawString("Id: " + ent.Id.ToString(), Font, brush, sizeIndex.Width + r.X + r.Height + 2, r.Top + r.Height / 2 + 1, sf);

			//draw module icon
			RectangleF thumbBounds = new RectangleF(sizeIndex.Width + 1, r.Top + 1, r.Height - 2, r.Height - 2);
			ent.DrawInRectangle(e.Graphics, RectangleF.Empty, thumbBounds);
			Pen p = new Pen(Color.Black);
			GraphicUtils.DrawRectangle(e.Graphics, ref p, thumbBounds.X, thumbBounds.Y, thumbBounds.Width, thumbBounds.Height, 1);
			p.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// Reads the selected row rather than the clicked point; with no selection, nothing is
		/// committed.
		/// </summary>
		private void lbEntities_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			Index = lbEntities.SelectedIndex;
			if(Index < 0)
				return;
			switch(type)
			{
				case eTreeRootType.ModuleLink:
					entityId = sprite.Modules.Items[Index].Id;
					break;
				case eTreeRootType.FrameLink:
					entityId = sprite.Frames.Items[Index].Id;
					break;
			}
			Canceled = false;
			Close();
		}

		public void Close()
		{
			// Close the dialog, if we've been hosted in a drop down, this will close it.
			if(this.Tag != null && this.Tag is IWindowsFormsEditorService)
			{
				(this.Tag as IWindowsFormsEditorService).CloseDropDown();
			}
		}
	}
}
