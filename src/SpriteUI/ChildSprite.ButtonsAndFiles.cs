/*
 * Drives the sprite editor window's toolbar and menu state, along with its clone, insert, delete,
 * move, wand, file and drag-and-drop actions, all working through the shared Sprite model and the
 * treeSpriteAdv tree. Button state is recomputed from Sprite.GetSelectedEntityType() and
 * Sprite.SelectedImageIndex. ActivateItemButtons fans out to the module, image, move, delete and
 * wand helpers, while CheckButtons refreshes only the part that depends on image selection and
 * move position. Multi-node edits first sort the selected nodes with TreeComp and wrap their
 * changes in Sprite.urManager BeginAction/EndAction, so each edit is recorded as one named action.
 * Save, SaveAs and Open refresh the window title from Sprite.File after the model writes or reads
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Aga.Controls.Tree;

namespace GameWizard.SpriteUI
{
	public partial class ChildSprite : Form
	{
		#region Editing

        /// <summary>
        /// When the grid selection changes, snapshots the current value of the edited property on
        /// every selected object into selectedObjectsValues, which is parallel by index to
        /// selectedObjects.
        /// </summary>
        private void propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            selectedGridItem = e.NewSelection;
            // Walks up while the parent is itself a property, so selecting a sub-row such as X
            // under Location ends on Location; the loop stops at a category or root parent.
            while (selectedGridItem.Parent != null && selectedGridItem.Parent.GridItemType == GridItemType.Property)
                selectedGridItem = selectedGridItem.Parent; // a sub-property changes the value of the object's own property
            // Category rows have no property descriptor, so snapshots are taken only for property
            // items; selecting a category leaves the previous arrays as they were.
            if (selectedGridItem.GridItemType != GridItemType.Category)
            {
                selectedObjects = propertyGrid.SelectedObjects;
                selectedObjectsValues = new object[selectedObjects.Length];
                for (int i = 0; i < selectedObjects.Length; ++i)
                {
                    Type type = selectedObjects[i].GetType();
                    // The property is looked up by its descriptor name through reflection on each
                    // object's own runtime type.
                    PropertyInfo info = type.GetProperty(selectedGridItem.PropertyDescriptor.Name);
                    selectedObjectsValues[i] = info.GetValue(selectedObjects[i], null);
                }
            }
        }

		#region Buttons

        /// <summary>
        /// Refreshes the buttons that depend on the tree selection and the selected image index;
        /// call it after anything changes either one.
        /// </summary>
        public void CheckButtons()
        {
            CanMoveItem();
            CanMoveImage();
            CanDeleteImage();
            ActivateWands();
        }

		/// <summary>
		/// Enables the wand and both find-all-modules buttons only when an image is selected, that
		/// is, when the index is 0 or higher.
		/// </summary>
		private void ActivateWands()
		{
			bool activate = true;
			if (Sprite.SelectedImageIndex < 0)
			{
				activate = false;
			}
			// Only tsbWand's current state decides whether all three buttons are written, so the
			// three are kept sharing one enabled state.
			if (tsbWand.Enabled != activate)
			{
                tsbWand.Enabled = activate;
                tsbFindAllModules.Enabled = activate;
                tsbFindAllModulesInAllImages.Enabled = activate;
				// Unchecking the wand when it is disabled raises tsbWand_CheckedChanged, which
				// resets the edit tool and the cursor.
				if(!activate)
					tsbWand.Checked = false;
			}
		}

		/// <summary>
		/// The split, merge and optimal split items are enabled only when the selected node type is
		/// Module.
		/// </summary>
		private void EnableModuleButtons(eTreeRootType type)
		{
			bool enabled = (type == eTreeRootType.Module);

			tsmiSplitH.Enabled = enabled;
			tsmiSplitV.Enabled = enabled;
			tsmiMerge.Enabled = enabled;
			tsmiOptimalSplit.Enabled = enabled;
		}

		private void EnableFrameButtons(eTreeRootType type)
		{

		}

		private void EnableAnimationsButtons(eTreeRootType type)
		{

		}
		
		private void EnableImagesButtons(eTreeRootType type)
		{
            CanDeleteImage();
            CanMoveImage();
		}

		/// <summary>
		/// Sets Add, Clone, Insert and Delete for the selected node type, then refreshes the
		/// dependent helpers. Group roots allow only Add, and only when their source exists:
		/// modules need at least one image, while frames and animations need at least one module.
		/// </summary>
		private void ActivateItemButtons(eTreeRootType type)
		{
			switch (type)
			{
				case eTreeRootType.Modules:
					tsbAdd.Enabled = false;
					tsbClone.Enabled = false;
					tsbInsert.Enabled = false;
					tsbDelete.Enabled = false;
					if (Sprite.SpriteImages.Count > 0)
                        tsbAdd.Enabled = true;
					break;
				case eTreeRootType.Frames:
					tsbAdd.Enabled = false;
					tsbClone.Enabled = false;
					tsbInsert.Enabled = false;
					tsbDelete.Enabled = false;
					if (Sprite.Modules.Count > 0)
                        tsbAdd.Enabled = true;
					break;
				case eTreeRootType.Images:
					tsbClone.Enabled = false;
					tsbInsert.Enabled = false;
					tsbDelete.Enabled = false;
					tsbAdd.Enabled = true;
					break;
				// An image node can be added or deleted but not cloned or inserted.
				case eTreeRootType.Image:
					tsbAdd.Enabled = true;
					tsbInsert.Enabled = false;
					tsbClone.Enabled = false;
					tsbDelete.Enabled = true;
					break;
				case eTreeRootType.Animations:
					tsbAdd.Enabled = false;
					tsbClone.Enabled = false;
					tsbInsert.Enabled = false;
					tsbDelete.Enabled = false;
					if (Sprite.Modules.Count > 0)
                        tsbAdd.Enabled = true;
					break;
				// Single entities and links allow all four actions.
				case eTreeRootType.Module:
				case eTreeRootType.ModuleLink:
				case eTreeRootType.Frame:
				case eTreeRootType.FrameLink:
				case eTreeRootType.Animation:
					tsbAdd.Enabled = true;
					tsbClone.Enabled = true;
					tsbInsert.Enabled = true;
					tsbDelete.Enabled = true;
					break;
				default:
					tsbAdd.Enabled = false;
					tsbClone.Enabled = false;
					tsbInsert.Enabled = false;
					tsbDelete.Enabled = false;
					break;
			}

			EnableModuleButtons(type);
			EnableFrameButtons(type);
			EnableAnimationsButtons(type);
			EnableImagesButtons(type);

			CanMoveItem();
			CanDeleteItem();
			ActivateTransforms(type);
			ActivateWands();
		}

		/// <summary>
		/// Keeps the toolbar button and the menu item for each direction enabled in step with each
		/// other.
		/// </summary>
		public void CanMoveItem()
		{
			if (CanMoveUp())
			{
				tsbUp.Enabled = true;
				tsmiMoveUp.Enabled = true;
			}
			else
			{
				tsbUp.Enabled = false;
				tsmiMoveUp.Enabled = false;
			}
			if (CanMoveDown())
			{
				tsbDown.Enabled = true;
				tsmiMoveDown.Enabled = true;
			}
			else
			{
				tsbDown.Enabled = false;
				tsmiMoveDown.Enabled = false;
			}
		}

        public void SelectedImageChanged(object sender, EventArgs args)
        {
            CanMoveImage();
        }

		/// <summary>
		/// Move left is off at index 0 or with no selection (-1). Move right is off at the last
		/// index: with 3 images and index 2, 2 &gt;= 3-1 disables it, and with no images -1 &gt;=
		/// -1 disables it too.
		/// </summary>
		public void CanMoveImage()
		{
			if (Sprite.SelectedImageIndex <= 0)
			{
				tsmiMoveImageLeft.Enabled = false;
			}
			else
			{
				tsmiMoveImageLeft.Enabled = true;
			}
			if (Sprite.SelectedImageIndex >= Sprite.SpriteImages.Count - 1)
			{
				tsmiMoveImageRight.Enabled = false;
			}
			else
			{
				tsmiMoveImageRight.Enabled = true;
			}
		}

		public void CanDeleteImage()
		{
			if (Sprite.SelectedImageIndex < 0)
			{
				tsmiDeleteImage.Enabled = false;
			}
			else
			{
				tsmiDeleteImage.Enabled = true;
			}
		}

		/// <summary>
		/// Root and group nodes cannot be deleted; every other selected type enables the Delete
		/// menu item.
		/// </summary>
		private bool CanDeleteItem()
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.None:
                case eTreeRootType.Sprite:
				case eTreeRootType.Modules:
				case eTreeRootType.Frames:
				case eTreeRootType.Animations:
                case eTreeRootType.Images:
                    tsmiDelete.Enabled = false;
                    break;
                default:
                    tsmiDelete.Enabled = true;
                    break;
            }
			
			return true;
        }

		/// <summary>
		/// Moving up is refused if any selected item already sits at index 0, so a multi-selection
		/// moves only when all of its items can.
		/// </summary>
		private bool CanMoveUp()
		{
			eTreeRootType type = Sprite.GetSelectedEntityType();
			switch (type)
			{
				case eTreeRootType.None:
				case eTreeRootType.Sprite:
				case eTreeRootType.Modules:
				case eTreeRootType.Frames:
				case eTreeRootType.Animations:
				case eTreeRootType.Images:
					return false;
				default:
					foreach (EntityUI obj in Sprite.selectedItems)
					{
						if (obj.Index == 0)
						{
							return false;
						}
					}
					return true;
			}
		}

		/// <summary>
		/// Moving down is refused if any selected item has no parent or is its parent's last child,
		/// for example index 4 of a parent with 5 children.
		/// </summary>
		private bool CanMoveDown()
		{
			eTreeRootType type = Sprite.GetSelectedEntityType();
			switch (type)
			{
				case eTreeRootType.None:
				case eTreeRootType.Sprite:
				case eTreeRootType.Modules:
				case eTreeRootType.Frames:
				case eTreeRootType.Animations:
				case eTreeRootType.Images:
					return false;
				default:
					foreach (EntityUI obj in Sprite.selectedItems)
					{
						if (obj.Parent == null || obj.Index == obj.Parent.Count - 1)
						{
							return false;
						}
					}
					return true;
			}
		}

		/// <summary>
		/// Creates a new entity directly after the selected node (its index + 1) and then selects
		/// it. Link types are created inside the selected node's parent frame or animation.
		/// </summary>
		private void tsbInsert_Click(object sender, EventArgs e)
		{
			EntityUI entity = null;
			eTreeRootType selectedType = Sprite.GetSelectedEntityType();
			switch (selectedType)
			{
				case eTreeRootType.Module:
					entity = Sprite.GenerateModule(treeSpriteAdv.SelectedNode.Index + 1);
					break;
				case eTreeRootType.ModuleLink:
					entity = Sprite.GenerateModuleLink(Sprite.GetEntity(treeSpriteAdv.SelectedNode.Parent) as FrameUI, treeSpriteAdv.SelectedNode.Index + 1);
					break;
				case eTreeRootType.Frame:
					entity = Sprite.GenerateFrame(treeSpriteAdv.SelectedNode.Index + 1);
					break;
				case eTreeRootType.FrameLink:
					entity = Sprite.GenerateFrameLink(Sprite.GetEntity(treeSpriteAdv.SelectedNode.Parent) as AnimationUI, treeSpriteAdv.SelectedNode.Index + 1);
					break;
				case eTreeRootType.Animation:
					entity = Sprite.GenerateAnimation(treeSpriteAdv.SelectedNode.Index + 1);
					break;
			}
			if (entity != null)
				treeSpriteAdv.SelectedNode = entity.m_TreeNodeAdv;			
		}

		/// <summary>
		/// Orders nodes ascending by their Index among siblings, with null nodes sorting after all
		/// others. Indexes are compared without checking which parent each node belongs to.
		/// </summary>
		public int TreeComp(TreeNodeAdv t1, TreeNodeAdv t2)
		{
			if (t1 == null)
				return 1;
			else
				if (t2 == null)
					return -1;

			if (t1.Index > t2.Index)
				return 1;
			else
				if (t1.Index < t2.Index)
					return -1;
			return 0;
		}

		/// <summary>
		/// Duplicates each selected node right after its original, all inside one "Clone" action.
		/// </summary>
		private void tsbClone_Click(object sender, EventArgs e)
		{
			Sprite.urManager.BeginAction("Clone");
			List<TreeNodeAdv> copyNodes = new List<TreeNodeAdv>();
			copyNodes.AddRange(treeSpriteAdv.SelectedNodes);
			// Sorting by index makes the clones get created in tree order.
			copyNodes.Sort(TreeComp);

			EntityUI entity;
			List<TreeNodeAdv> selectNodes = new List<TreeNodeAdv>();
			treeSpriteAdv.BeginUpdate();
			// Visibility scrolling stays off while nodes are generated inside
			// BeginUpdate/EndUpdate, and it is restored before the clones are selected.
			Sprite.ensureVisibility = false;
			foreach(TreeNodeAdv t in copyNodes)
			{
				entity = null;
				eTreeRootType type = Sprite.GetEntityType(t);
				switch (type)
				{
					case eTreeRootType.Module:
						entity = Sprite.GenerateModule(Sprite.GetEntity(t) as ModuleUI, t.Index + 1);
						break;
					case eTreeRootType.ModuleLink:
						entity = Sprite.GenerateModuleLink(
							(Sprite.GetEntity(t.Parent) as FrameUI), 
							(Sprite.GetEntity(t) as ModuleLinkUI),
							t.Index + 1);
						break;
					case eTreeRootType.Frame:
						entity = Sprite.GenerateFrame(Sprite.GetEntity(t) as FrameUI, t.Index + 1);
						break;
					case eTreeRootType.FrameLink:
						entity = Sprite.GenerateFrameLink(
							(Sprite.GetEntity(t.Parent) as AnimationUI),
							(Sprite.GetEntity(t) as FrameLinkUI), 
							t.Index + 1);
						break;
					case eTreeRootType.Animation:
						entity = Sprite.GenerateAnimation(Sprite.GetEntity(t) as AnimationUI, t.Index + 1);
						break;
				}
				if(entity != null)
					selectNodes.Add(entity.m_TreeNodeAdv);
			}
			treeSpriteAdv.EndUpdate();
            Sprite.ensureVisibility = true;
			// Selects all the clones at once, then collapses each of them.
			treeSpriteAdv.SelectNodes(selectNodes);
			foreach (TreeNodeAdv t in selectNodes)
			{
				t.Collapse();
			}
			Sprite.urManager.EndAction();
		}

		/// <summary>
		/// Deletes the selected nodes, asking for confirmation for some types, then moves the
		/// selection to a nearby node that was not deleted.
		/// </summary>
		private void tsbDelete_Click(object sender, EventArgs e)
		{
			int selectedNodeIndex = -1;
			bool update = false;
			TreeNodeAdv newSelectedNode = null;

            List<TreeNodeAdv> deleteNodes = new List<TreeNodeAdv>();
			foreach(TreeNodeAdv t in treeSpriteAdv.SelectedNodes)
			{
				deleteNodes.Add(t);
			}
			deleteNodes.Sort(TreeComp);
			
			if (treeSpriteAdv.SelectedNode != null)
			{
				selectedNodeIndex = treeSpriteAdv.SelectedNode.Index;
				// If only some siblings are selected, the nearest unselected sibling above is
				// picked first, then the nearest below; if every sibling is selected, the parent
				// becomes the new selection. Example: children 0 to 4, with 2 and 3 selected and 2
				// as SelectedNode, picks node 1.
				if (treeSpriteAdv.SelectedNodes.Count != treeSpriteAdv.SelectedNode.Parent.Count)
				{
					for (int i = selectedNodeIndex - 1; i >= 0 && newSelectedNode == null; i--)
					{
						TreeNodeAdv node = treeSpriteAdv.SelectedNode.Parent.Children[i];
                        if (!treeSpriteAdv.SelectedNodes.Contains(node))
                            newSelectedNode = node;
					}
					for (int i = selectedNodeIndex + 1; 
						 i < treeSpriteAdv.SelectedNode.Parent.Count && newSelectedNode == null; 
						 i++)
					{
						TreeNodeAdv node = treeSpriteAdv.SelectedNode.Parent.Children[i];
						if (treeSpriteAdv.SelectedNode.Parent != null && !treeSpriteAdv.SelectedNodes.Contains(node))
							newSelectedNode = node;
					}
				}
				else
				{
					newSelectedNode = treeSpriteAdv.SelectedNode.Parent;
				}
			}
			
			eTreeRootType type = Sprite.GetSelectedEntityType();
			DialogResult result = DialogResult.Yes;
			// Modules, frames and images ask for confirmation because removing them also removes
			// the links or modules that depend on them; links and animations are deleted without
			// asking.
			switch (type)
			{
				case eTreeRootType.Module:
                    Sprite.urManager.BeginAction("Delete Modules");
					result = MessageBox.Show(
						"Are you sure you want to delete selected modules?\n This action will automatically delete modules from frames!",
						"Confirm Delete", MessageBoxButtons.YesNo);
					break;
				case eTreeRootType.Frame:
                    Sprite.urManager.BeginAction("Delete Frames");
					result = MessageBox.Show(
						"Are you sure you want to delete selected frames?\n This action will automatically delete frames from animations!", 
						"Confirm Delete", MessageBoxButtons.YesNo);
					break;
				case eTreeRootType.ModuleLink:
                    Sprite.urManager.BeginAction("Delete ModuleLinks");
					break;
				case eTreeRootType.Animation:
                    Sprite.urManager.BeginAction("Delete Animations");
					break;
				case eTreeRootType.FrameLink:
                    Sprite.urManager.BeginAction("Delete FrameLinks");
					break;
				case eTreeRootType.Image:
                    Sprite.urManager.BeginAction("Delete Images");
					result = MessageBox.Show(
						"Are you sure you want to delete selected images?\n This action will automatically delete some of the modules!",
						"Confirm Delete", MessageBoxButtons.YesNo);
					break;
			}

			if (result == DialogResult.Yes)
			{
				update = true;
				foreach (TreeNodeAdv node in deleteNodes)
				{
                    switch (type)
                    {
                        case eTreeRootType.Module:
                            Sprite.RemoveItem(node);
                            break;
                        case eTreeRootType.Frame:
                            Sprite.RemoveItem(node);
                            break;
                        case eTreeRootType.ModuleLink:
                            Sprite.RemoveItem(node);
                            break;
                        case eTreeRootType.FrameLink:
                            Sprite.RemoveItem(node);
                            break;
                        case eTreeRootType.Animation:
                            Sprite.RemoveItem(node);
                            break;
                        case eTreeRootType.Image:
                            // Images are removed through their index rather than through their
                            // tree node.
                            Sprite.RemoveImage(node.Index);
                            break;
                        default:
                            return;
                    }
				}
			}
            Sprite.urManager.EndAction();

			// The selection changes only when the deletion went ahead; answering No leaves it as
			// it was.
			if (update)
			{
				treeSpriteAdv.SelectedNode = newSelectedNode;
			}

			ActivateItemButtons(type);
            CheckButtons();
		}
		
		/// <summary>
		/// Toggling Checked raises tsbWand_CheckedChanged, which switches the edit tool.
		/// </summary>
		private void tsbWand_Click(object sender, EventArgs e)
		{
            tsbWand.Checked = !tsbWand.Checked; 
		}

        /// <summary>
        /// Reapplies the tool and cursor that match the wand's checked state whenever its enabled
        /// state changes.
        /// </summary>
        private void tsbWand_EnabledChanged(object sender, EventArgs e)
        {
            if (tsbWand.Checked)
            {
                ChangeEditTool(eTools.Wand);
                SetPictureBoxCursor(XCursors.Wand);
            }
            else
            {
                ChangeEditTool(eTools.None);
                SetPictureBoxCursor(Cursors.Default);
            }
        }

		private void tsbWand_CheckedChanged(object sender, EventArgs e)
		{
			if (tsbWand.Checked)
			{
                ChangeEditTool(eTools.Wand);
                SetPictureBoxCursor(XCursors.Wand);
			}
			else
			{
                ChangeEditTool(eTools.None);
                SetPictureBoxCursor(Cursors.Default);
			}
		}

        /// <summary>
        /// Selects the module nodes found for the selected image inside one tree update batch, then
        /// repaints the back buffer so the selection shows.
        /// </summary>
        private void tsbFindAllModules_Click(object sender, EventArgs e)
        {
            treeSpriteAdv.BeginUpdate();
            treeSpriteAdv.SelectNodes(Sprite.FindAllModules(Sprite.SelectedImageIndex));
            treeSpriteAdv.EndUpdate();
            pictureBoxBackBuffer.Refresh();
        }

        /// <summary>
        /// Works like the single-image search, but across every image.
        /// </summary>
        private void tsbFindAllModulesInAllImages_Click(object sender, EventArgs e)
        {
            treeSpriteAdv.BeginUpdate();
            treeSpriteAdv.SelectNodes(Sprite.FindAllModules());
            treeSpriteAdv.EndUpdate();
            pictureBoxBackBuffer.Refresh();
        }

		/// <summary>
		/// A call while the button is disabled does nothing, so the move rules from CanMoveUp also
		/// hold for calls that bypass the button.
		/// </summary>
		private void tsbUp_Click(object sender, EventArgs e)
		{
			if(!tsbUp.Enabled)
				return;
			
			eTreeRootType type = Sprite.GetSelectedEntityType();
			switch (type)
			{
				case eTreeRootType.Module:
				case eTreeRootType.ModuleLink:
				case eTreeRootType.Frame:
				case eTreeRootType.FrameLink:
				case eTreeRootType.Animation:
					Sprite.MoveItems(-1);
					CanMoveItem();
					break;
				// For images, both the image order and the selected tree items are shifted by one
				// position.
				case eTreeRootType.Image:
					Sprite.MoveImages(-1);
					Sprite.MoveItems(-1);
					CanMoveItem();
					break;						
			}
		}

		private void tsbDown_Click(object sender, EventArgs e)
		{
			if(!tsbDown.Enabled)
				return;
			
			eTreeRootType type = Sprite.GetSelectedEntityType();
			switch (type)
			{
				case eTreeRootType.Module:
				case eTreeRootType.ModuleLink:
				case eTreeRootType.Frame:
				case eTreeRootType.FrameLink:
				case eTreeRootType.Animation:
					Sprite.MoveItems(+1);
					CanMoveItem();
					break;
				case eTreeRootType.Image:
					Sprite.MoveImages(+1);
					Sprite.MoveItems(+1);
					CanMoveItem();
					break;
			}
		}

		#endregion

		#region Files

		/// <summary>
		/// Always asks for a path; cancelling leaves the file and the title unchanged.
		/// </summary>
		public void SaveAs()
		{
			string path = "";
			DialogResult result = sfdSaveSprite.ShowDialog(this);
			if (result == DialogResult.OK && sfdSaveSprite.FileName != null)
			{
				path = sfdSaveSprite.FileName;
			}
			else
			{
				return;
			}
			Sprite.SaveToFile(path);
			this.Text = Sprite.File.FullName;
		}

		public void Save()
		{
			string path = "";
			// Asks for a path when the sprite has no file yet or its entity type is not a
			// supported one; otherwise it writes back to the current file.
			if (Sprite.File == null || !Sprite.Entity.IsSupportedType())
			{				
				DialogResult result = sfdSaveSprite.ShowDialog(this);
				if (result == DialogResult.OK && sfdSaveSprite.FileName != null)
				{
					path = sfdSaveSprite.FileName;
				}
				else
				{
					return;
				}
			}
			else
			{
				path = Sprite.File.FullName;
			}
			Sprite.SaveToFile(path);
			this.Text = Sprite.File.FullName;
		}

		/// <summary>
		/// If loading fails, returns false without touching the buttons or the title. On success,
		/// resets the buttons as if the sprite root were selected.
		/// </summary>
		public bool Open(string path)
		{
			if (!Sprite.LoadFromFile(path))
			{
				return false;
			}
			ActivateItemButtons(eTreeRootType.Sprite);
			this.Text = Sprite.File.FullName;
			return true;
		}

		#endregion

		#region Drag & Drop


		/// <summary>
		/// Root and group nodes cannot be dragged; any other selection clears prevNode and starts
		/// the drag.
		/// </summary>
		private void treeSprite_ItemDrag(object sender, ItemDragEventArgs e)
		{
			eTreeRootType type = Sprite.GetSelectedEntityType();
			switch (type)
			{
				case eTreeRootType.Sprite:
				case eTreeRootType.Modules:
				case eTreeRootType.Frames:
				case eTreeRootType.Animations:
				case eTreeRootType.Images:
					return;
				default:
					break;
			}
			prevNode = null;
			DoDragDrop(e.Item, DragDropEffects.All);
		}

		/// <summary>
		/// Moves every selected node to the drop target as one named action, placing them according
		/// to prevDropLocation.
		/// </summary>
		private void OnDragMoveItems(TreeNodeAdv node)
		{
            Sprite.urManager.BeginAction("Move Items in pos: " + node.Index);
			eTreeRootType destType = Sprite.GetEntityType(node);
			List<TreeNodeAdv> selectedNodes = new List<TreeNodeAdv>();
			List<TreeNodeAdv> selectedNodes1 = new List<TreeNodeAdv>();

			foreach (TreeNodeAdv t in treeSpriteAdv.SelectedNodes)
			{
				selectedNodes1.Add(t);
			}
			selectedNodes1.Sort(TreeComp);

			switch (prevDropLocation)
			{
				// Above moves each item to the target's index, reading node.Index again for each
				// item.
				case DropLocation.Above:
					for (int i = 0; i < selectedNodes1.Count; i++)
					{
						EntityUI entity = Sprite.GetEntity(selectedNodes1[i]);
						entity.MoveItem(node.Index);
						selectedNodes.Add(entity.m_TreeNodeAdv);
					}
					break;

				case DropLocation.Below:
				// Below and Inner place item i at target index + 1 + i, so the items keep their
				// sorted order: with the target at 2, three items go to 3, 4 and 5.
				case DropLocation.Inner:
					for (int i = 0; i < selectedNodes1.Count; i++)
					{
						EntityUI entity = Sprite.GetEntity(selectedNodes1[i]);
						entity.MoveItem(node.Index + 1 + i);
						selectedNodes.Add(entity.m_TreeNodeAdv);
					}
					break;
			}
			// Reselects the moved items through their entities' current tree nodes.
			treeSpriteAdv.SelectNodes(selectedNodes);
            Sprite.urManager.EndAction();
		}

		#endregion

		#endregion
	}
}
