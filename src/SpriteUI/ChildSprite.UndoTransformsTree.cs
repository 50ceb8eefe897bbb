/*
 * Event handlers for the sprite editor window, covering undo/redo, recentring, flip and rotate,
 * tool toggles, selection history, tree selection and the loading timer. Edits go through
 * Sprite.urManager. Each toolbar transform opens one action, changes every selected entity, closes
 * the action, then repaints the canvas and property grid. Tree selection changes rebuild
 * Sprite.selectedItems from the tree's selected nodes and record an UREntrySelectEntity in
 * urNavigateManager, a separate history that the back and forward buttons replay. Sprite.loading
 * is the shared flag that stops replayed selections from being recorded again. Each entity's
 * m_TreeNodeAdv, set when its node is added, links entities back to tree nodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using System.Drawing.Design;

using System.Drawing.Drawing2D;

using GameWizard.UndoRedo;


using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

using GameWizard.Utils;
using GameWizard.UI;




/// <summary>
/// This file implements all events that are selected in the UI, and by input, where only the main
/// UI object is ChildSprite
/// </summary>

namespace GameWizard.SpriteUI
{
    public partial class ChildSprite : Form
    {
        #region UNDO/REDO

        /// <summary>
        /// Undoes the last edit, then selects and reveals the tree nodes of the entities it
        /// touched. BeginUpdate and ensureVisibility = false hold off tree redraws while nodes are
        /// expanded one by one. EndUpdate runs on both branches, so the tree is never left
        /// suspended when there was nothing to undo.
        /// </summary>
        private void undoToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            treeSpriteAdv.BeginUpdate();

            Sprite.ensureVisibility = false;
            // Undo returns the action it reverted, or null when there is none; the entries of that
            // action name the entities to reselect.
            URAction oldAction = Sprite.urManager.Undo();

            if (oldAction != null)
            {
                // Select the nodes in the tree that changed when Undo was performed
                List<TreeNodeAdv> nodeList = new List<TreeNodeAdv>();

                // A "Name" action selects the entry's own node. Other actions step up to the
                // parent when the entity's Index is negative, so the node of the owning entity is
                // selected instead.
                if (oldAction.Label == "Name")
                {
                    foreach (var obj in oldAction.redoEntries)
                    {
                        EntityUI entityUI = obj.GetObject() as EntityUI;
                        TreeNodeAdv node = entityUI.m_TreeNodeAdv;
                        // Several entries can point at the same entity; the Contains check keeps
                        // each node once, so SelectNodes gets no duplicates.
                        if (nodeList.Contains(node) == false)
                        {
                            nodeList.Add(node);
                            node.EnsureVisible();
                        }
                    }
                }
                else
                {
                    foreach (var obj in oldAction.redoEntries)
                    {
                        EntityUI entityUI = obj.GetObject() as EntityUI;
                        if (entityUI.Index < 0)
                        {
                            entityUI = entityUI.Parent;
                        }
                        TreeNodeAdv node = entityUI.m_TreeNodeAdv;
                        if (nodeList.Contains(node) == false)
                        {
                            nodeList.Add(node);
                            node.EnsureVisible();
                        }
                    }
                }

                // The update block ends and ensureVisibility is restored before selecting, so the
                // selection change and scrolling run against a tree that redraws normally.
                treeSpriteAdv.EndUpdate();
                Sprite.ensureVisibility = true;
                treeSpriteAdv.SelectNodes(nodeList);

                treeSpriteAdv.Refresh();
                propertyGrid.Refresh();
                pictureBoxBackBuffer.Refresh();
                scMainRight.Panel2.Refresh();

                // The selected entity type may differ after undo, so the item buttons are
                // recomputed from the new selection.
                ActivateItemButtons(Sprite.GetSelectedEntityType());
            }
            else
            {
                treeSpriteAdv.EndUpdate();
                Sprite.ensureVisibility = true;
            }
        }

        /// <summary>
        /// Mirror of the undo handler. It walks the redone action's undo entries to find the
        /// touched entities, with the same "Name" rule and the same step up to the parent for
        /// negative Index. It also clears the tree selection first.
        /// </summary>
        private void redoToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            treeSpriteAdv.BeginUpdate();

            Sprite.ensureVisibility = false;
            URAction oldAction = Sprite.urManager.Redo();

            if (oldAction != null)
            {
                // Select the nodes in the tree that changed when Redo was performed
                List<TreeNodeAdv> nodeList = new List<TreeNodeAdv>();
                treeSpriteAdv.ClearSelection();

                if (oldAction.Label == "Name")
                {
                    foreach (var obj in oldAction.undoEntries)
                    {
                        EntityUI entityUI = obj.GetObject() as EntityUI;
                        TreeNodeAdv node = entityUI.m_TreeNodeAdv;

                        if (nodeList.Contains(node) == false)
                        {
                            nodeList.Add(node);
                            node.EnsureVisible();
                        }
                    }
                }
                else
                {
                    foreach (var obj in oldAction.undoEntries)
                    {
                        EntityUI entityUI = obj.GetObject() as EntityUI;
                        if (entityUI.Index < 0)
                        {
                            entityUI = entityUI.Parent;
                        }
                        TreeNodeAdv node = entityUI.m_TreeNodeAdv;

                        if (nodeList.Contains(node) == false)
                        {
                            nodeList.Add(node);
                            node.EnsureVisible();
                        }
                    }
                }

                treeSpriteAdv.EndUpdate();
                Sprite.ensureVisibility = true;
                treeSpriteAdv.SelectNodes(nodeList);

                treeSpriteAdv.Refresh();
                propertyGrid.Refresh();
                pictureBoxBackBuffer.Refresh();
                scMainRight.Panel2.Refresh();

                ActivateItemButtons(Sprite.GetSelectedEntityType());
            }
            else
            {
                treeSpriteAdv.EndUpdate();
                Sprite.ensureVisibility = true;
            }
        }

        /// <summary>
        /// Sets the Edit menu's Undo and Redo items from urManager each time the menu drops down,
        /// so their enabled state matches the history at that moment.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(Object sender, EventArgs e)
        {
            if (Sprite.urManager.CanUndo)
                undoToolStripMenuItem.Enabled = true;
            else
                undoToolStripMenuItem.Enabled = false;
            if (Sprite.urManager.CanRedo)
                redoToolStripMenuItem.Enabled = true;
            else
                redoToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Keeps the Undo and Redo toolbar buttons in step with urManager's CanUndo and CanRedo.
        /// </summary>
        private void UndoRedoStateChanged()
        {
            if (Sprite.urManager.CanUndo)
                tsbUndo.Enabled = true;
            else
                tsbUndo.Enabled = false;
            if (Sprite.urManager.CanRedo)
                tsbRedo.Enabled = true;
            else
                tsbRedo.Enabled = false;
            // the menu items too: a disabled item ignores its shortcut (Ctrl+Z, Ctrl+Y)
            undoToolStripMenuItem.Enabled = tsbUndo.Enabled;
            redoToolStripMenuItem.Enabled = tsbRedo.Enabled;
        }

        #endregion

        private void tsbCenterEntity_Click(Object sender, EventArgs e)
        {
            CenteEntityInOrigin();
        }

        /// <summary>
        /// Moves each selected entity so the centre of its transformed bounding box sits on the
        /// origin, all inside one "CenterInOrigin" undo action. The new position is X − rect.Left −
        /// rect.Width/2, which is the old X minus the offset of the box centre from 0. For example,
        /// X = 10, Left = 4 and Width = 20 give 10 − 4 − 10 = −4. The (Int32) cast truncates toward
        /// zero, so an odd width such as 21 gives −4.5, stored as −4.
        /// </summary>
        private void CenteEntityInOrigin()
        {
            Sprite.urManager.BeginAction("CenterInOrigin");

            foreach (TreeNodeAdv node in treeSpriteAdv.SelectedNodes)
            {
                EntityUI entityUI = Sprite.GetEntity(node);

                // While an action is open, each entity's change is bracketed by PushActionByObject
                // before it and PopAction after it.
                if (Sprite.urManager.CurrentAction != null)
                    Sprite.urManager.PushActionByObject(entityUI);

                if (entityUI != null)
                    switch (entityUI.EntityType)
                    {
                        case eTreeRootType.ModuleLink:
                        {
                            ModuleLinkUI module = entityUI as ModuleLinkUI;

                            RectangleF rect = entityUI.GetBBoxWithTransforms();

                            // Same formula as the frame-link case, written in a different order:
                            // −W/2 + X − Left.
                            module.X = (Int32)((-rect.Width / 2f) + module.X - rect.Left);
                            module.Y = (Int32)((-rect.Height / 2f) + module.Y - rect.Top);

                            break;
                        }
                        case eTreeRootType.FrameLink:
                        {
                            FrameLinkUI frame = entityUI as FrameLinkUI;

                            RectangleF rect = entityUI.GetBBoxWithTransforms();

                            frame.X = (Int32)(frame.X - rect.Left - (rect.Width / 2f));
                            frame.Y = (Int32)(frame.Y - rect.Top - (rect.Height / 2f));

                            break;
                        }
                        // Frames and animations have no position of their own, so every child is
                        // shifted instead, measured against the parent's combined box.
                        case eTreeRootType.Frame:
                        case eTreeRootType.Animation:
                        {
                            RectangleF rectMain = entityUI.GetBBoxWithTransforms();

                            foreach (EntityUI child in entityUI.Items)
                            {
                                // X and Y are found by reflection, so any child type that has them
                                // is moved and a child without them is skipped on that axis. The
                                // unboxing cast needs the property to hold an Int32.
                                var propx = child.GetType().GetProperty("X");
                                var propy = child.GetType().GetProperty("Y");

                                RectangleF rectChild = child.GetBBoxWithTransforms();

                                // The rectChild.Left terms cancel out, leaving X − rectMain.Left −
                                // rectMain.Width/2. Every child therefore gets the same shift, and
                                // the group keeps its layout while its combined centre moves to 0.
                                if (propx != null)
                                    propx.SetValue(child, 
                                                   (Int32)((-rectMain.Width / 2f) + rectChild.Left - rectMain.Left + (Int32)propx.GetValue(child, null) - rectChild.Left), 
                                                   null);
                                if (propy != null)
                                    propy.SetValue(child, 
                                                   (Int32)((-rectMain.Height / 2f) + rectChild.Top - rectMain.Top + (Int32)propy.GetValue(child, null) - rectChild.Top),
                                                   null);
                            }

                            break;
                        }
                    }

                if (Sprite.urManager.CurrentAction != null)
                    Sprite.urManager.PopAction();
            }

            Sprite.urManager.EndAction();

            pictureBoxBackBuffer.Refresh();
            propertyGrid.Refresh();
        }

        #region Transforms

        /// <summary>
        /// Enables the flip, rotate and centre buttons, both the first and the second set, only for
        /// module links, frames, frame links and animations. Every other type, including root
        /// nodes, disables them.
        /// </summary>
        private void ActivateTransforms(eTreeRootType type)
        {
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    flipHtoolStripButton.Enabled=true;
                    flipVtoolStripButton.Enabled=true;
                    rotateLefttoolStripButton.Enabled=true;
                    rotateRighttoolStripButton.Enabled=true;

                    flipH2ToolStripButton.Enabled=true;
                    flipV2ToolStripButton.Enabled=true;
                    rotateLeft2ToolStripButton.Enabled=true;
                    rotateRight2ToolStripButton.Enabled=true;

                    tsbCenterEntity.Enabled = true;

                    break;
                }
                default:
                {
                    flipHtoolStripButton.Enabled=false;
                    flipVtoolStripButton.Enabled=false;
                    rotateLefttoolStripButton.Enabled=false;
                    rotateRighttoolStripButton.Enabled=false;

                    flipH2ToolStripButton.Enabled=false;
                    flipV2ToolStripButton.Enabled=false;
                    rotateLeft2ToolStripButton.Enabled=false;
                    rotateRight2ToolStripButton.Enabled=false;

                    tsbCenterEntity.Enabled = false;

                    break;
                }
            }
        }

        /// <summary>
        /// Flips every selected item horizontally inside a single "FlipH" action, so the whole
        /// selection undoes as one step. Other selection types do nothing.
        /// </summary>
        private void flipHtoolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("FlipH");

                    // TransformFlip(true, false) gives the horizontal axis; the vertical handler
                    // passes (false, true).
                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformFlip(true, false);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        private void flipVerticaltoolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("FlipV");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformFlip(false, true);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Rotates the selection by +90 degrees for the left button; the right button passes −90.
        /// Both use the "Rotate" label, so the undo history does not tell the direction apart.
        /// </summary>
        private void rotateLefttoolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("Rotate");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformRotate(90);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        private void rotateRighttoolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("Rotate");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformRotate(-90);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        #endregion

        #region ToolStripButtons
        /// <summary>
        /// The select/move/scale and rotate buttons exclude each other. Checking one unchecks the
        /// other and switches the edit tool. Unchecking raises the other button's
        /// CheckStateChanged, but that handler only acts on Checked, so the two never call each
        /// other in a loop.
        /// </summary>
        private void selectMoveScaletoolStripButton_CheckStateChanged(Object sender, EventArgs e)
        {
            if (selectMoveScaletoolStripButton.CheckState == CheckState.Checked)
            {
                rotatetoolStripButton.CheckState = CheckState.Unchecked;
                ChangeEditTool(eTools.None);
                pictureBoxBackBuffer.Refresh();
            }
        }

        private void rotatetoolStripButton_CheckStateChanged(Object sender, EventArgs e)
        {
            if (rotatetoolStripButton.CheckState == CheckState.Checked)
            {
                selectMoveScaletoolStripButton.CheckState = CheckState.Unchecked;
                ChangeEditTool(eTools.Rotate);
                pictureBoxBackBuffer.Refresh();
            }
        }
        #endregion

        #region TRS2 events

        /// <summary>
        /// Second transform set. It has the same shape and type filter as the first set, but it
        /// calls TransformFlip2 and TransformRotate2 and uses the labels "FlipH2", "FlipV2" and
        /// "Rotate2".
        /// </summary>
        private void flipH2ToolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("FlipH2");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformFlip2(true, false);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        private void flipV2ToolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("FlipV2");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformFlip2(false, true);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        private void rotateLeft2ToolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("Rotate2");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformRotate2(90);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Rotate2 by −90 for the right button, the opposite sign of rotateLeft2.
        /// </summary>
        private void rotateRight2ToolStripButton_Click(Object sender, EventArgs e)
        {
            eTreeRootType type = Sprite.GetSelectedEntityType();
            switch (type)
            {
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    Sprite.urManager.BeginAction("Rotate2");

                    foreach (EntityUI item in Sprite.selectedItems)
                        item.TransformRotate2(-90);

                    Sprite.urManager.EndAction();

                    pictureBoxBackBuffer.Refresh();
                    propertyGrid.Refresh();

                    break;
                }
                default:
                    break;
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Steps back through the selection history. Undoing a navigation action runs its
        /// UREntrySelectEntity.Undo, which reselects the earlier nodes, and the current node is
        /// then scrolled into view.
        /// </summary>
        private void tsbNavigateBackward_Click(Object sender, EventArgs e)
        {
            URAction oldAction = urNavigateManager.Undo();

            if (oldAction != null)
            {
                if (treeSpriteAdv.SelectedNode != null)
                    treeSpriteAdv.SelectedNode.EnsureVisible();
                treeSpriteAdv.Refresh();
            }
        }

        /// <summary>
        /// Steps forward through the selection history by replaying the entry's Redo, then scrolls
        /// the selected node into view.
        /// </summary>
        private void tsbNavigateForward_Click(Object sender, EventArgs e)
        {
            URAction oldAction = urNavigateManager.Redo();

            if (oldAction != null)
            {
                if (treeSpriteAdv.SelectedNode != null)
                    treeSpriteAdv.SelectedNode.EnsureVisible();
                treeSpriteAdv.Refresh();
            }
        }

        /// <summary>
        /// Enables the back and forward buttons from urNavigateManager, the selection history, not
        /// from the edit history in urManager.
        /// </summary>
        private void NavigatorStateChanged()
        {
            if (urNavigateManager.CanUndo)
                tsbNavigateBackward.Enabled = true;
            else
                tsbNavigateBackward.Enabled = false;
            if (urNavigateManager.CanRedo)
                tsbNavigateForward.Enabled = true;
            else
                tsbNavigateForward.Enabled = false;
        }

        #endregion

        #region SpriteTree events

        private void treeSpriteAdv_ItemDrag(Object sender, ItemDragEventArgs e)
        {
            treeSprite_ItemDrag(sender, e);
        }

        /// <summary>
        /// Undo entry for one selection change. It stores the selection before and after, and moves
        /// the tree selection between them.
        /// </summary>
        public class UREntrySelectEntity : UREntry
        {
            public SpriteUI Sprite;
            public List<EntityUI> oldEntityList = new List<EntityUI>();
            public List<EntityUI> newEntityList = new List<EntityUI>();

            /// <summary>
            /// AddRange copies the entity references into this entry's own list. Clearing or
            /// refilling Sprite.selectedItems later therefore leaves the recorded selection as it
            /// was.
            /// </summary>
            public void SetOldEntityList(List<EntityUI> list)
            {
                oldEntityList.AddRange(list);
            }
            public void SetNewEntityList(List<EntityUI> list)
            {
                newEntityList.AddRange(list);
            }

            public override int GetHashCode()
            {
                // The hash is the product of the two list objects' hashes, so it depends on which
                // list instances are held, not on their contents.
                return oldEntityList.GetHashCode() * newEntityList.GetHashCode();
            }

            /// <summary>
            /// An empty old list yields an empty node list, which SelectNodes receives as the
            /// selection to restore.
            /// </summary>
            public override void Undo()
            {
                // Select the nodes in the tree that were selected before
                List<TreeNodeAdv> nodeList = new List<TreeNodeAdv>();

                if (oldEntityList.Count > 0)
                {
                    foreach (var entity in oldEntityList)
                    {
                        nodeList.Add(entity.m_TreeNodeAdv);
                    }
                }

                // With loading set, treeSpriteAdv_SelectionChanged skips recording, so replaying
                // history does not push a new navigation entry.
                Sprite.loading = true;
                Sprite.treeView.SelectNodes(nodeList);
                Sprite.loading = false;
            }

            public override void Redo()
            {
                // Select the nodes in the tree that were selected afterwards
                List<TreeNodeAdv> nodeList = new List<TreeNodeAdv>();

                if (newEntityList.Count > 0)
                {
                    foreach (var entity in newEntityList)
                    {
                        nodeList.Add(entity.m_TreeNodeAdv);
                    }
                }

                Sprite.loading = true;
                Sprite.treeView.SelectNodes(nodeList);
                Sprite.loading = false;
            }

            /// <summary>
            /// Lists the newly selected entities one per line, each followed by "\n"; an empty
            /// selection gives "".
            /// </summary>
            public override string ToString()
            {
                string str = "";

                foreach (var entity in newEntityList)
                {
                    str += entity.ToString() + "\n";
                }

                return str;
            }
        };

        /// <summary>
        /// A double-click on a module or image makes its image the current one (a module through
        /// its ImageId, an image through its own Index), then centres the view on the entity.
        /// </summary>
        private void treeSpriteAdv_NodeMouseDoubleClick(Object sender, TreeNodeAdvMouseEventArgs e)
        {
            EntityUI entityUI = Sprite.GetEntity(e.Node);
            eTreeRootType type = Sprite.GetEntityType(entityUI);

            switch (type)
            {
                case eTreeRootType.Module:
                {
                    Sprite.SelectedImageIndex = (entityUI as ModuleUI).ImageId;
                    break;
                }
                case eTreeRootType.Image:
                {
                    Sprite.SelectedImageIndex = entityUI.Index;
                    break;
                }
            }

            CenterEntity();
        }

        private void treeSpriteAdv_DragDrop(Object sender, DragEventArgs e)
        {
            treeSprite_DragDrop(sender, e);
        }

        private void treeSpriteAdv_DragOver(Object sender, DragEventArgs e)
        {
            treeSprite_DragOver(sender, e);
        }

        /// <summary>
        /// Main selection handler. It picks the canvas context menu, the current image and the
        /// thumbnail panel for the focused node's type. It then rebuilds Sprite.selectedItems from
        /// all selected tree nodes, records the change in the navigation history, and feeds the
        /// property grid. Only the SelectedNode decides the type, even when several nodes are
        /// selected.
        /// </summary>
        private void treeSpriteAdv_SelectionChanged(Object sender, EventArgs e)
        {
            EntityUI entityUI = Sprite.GetEntity(treeSpriteAdv.SelectedNode);
            eTreeRootType type = Sprite.GetEntityType(entityUI);

            // Modules use the module menu, module links and frames use the frame menu, and every
            // other type has no canvas menu.
            switch (type)
            {
                case eTreeRootType.Modules:
                case eTreeRootType.Module:
                    pictureBoxBackBuffer.ContextMenuStrip = cmsPBModules;
                    break;
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                    pictureBoxBackBuffer.ContextMenuStrip = cmsPBFrames;
                    break;
                default:
                    pictureBoxBackBuffer.ContextMenuStrip = null;
                    break;
            }

            switch (type)
            {
                case eTreeRootType.Module:
                {
                    if (entityUI != null)
                    {
                        Sprite.SelectedImageIndex = (entityUI as ModuleUI).ImageId;
                    }
                    break;
                }
                case eTreeRootType.Image:
                {
                    Sprite.SelectedImageIndex = entityUI.Index;
                    break;
                }
            }

            switch (type)
            {
                case eTreeRootType.Sprite:
                case eTreeRootType.Modules:
                case eTreeRootType.Images:
                case eTreeRootType.Module:
                case eTreeRootType.Image:
                {
                    // The thumbnail control is swapped in only when it is not already the panel's
                    // first control. Reselecting within the same group therefore keeps the current
                    // scroll position, and a swap resets it to the top-left.
                    if (scMainRight.Panel2.Controls.Count == 0 
                        || (Sprite.SpriteImages.ThumbsControl != scMainRight.Panel2.Controls[0]))
                    {
                        Sprite.SpriteImages.ThumbsControl.AutoScrollPosition = new Point(0, 0);
                        Sprite.SpriteImages.ThumbsControl.Location = new Point(0, 0);

                        scMainRight.Panel2.Controls.Clear();
                        scMainRight.Panel2.Controls.Add(Sprite.SpriteImages.ThumbsControl);

                        scMainRight.Panel2.ContextMenuStrip = cmsImages;
                    }
                    break;
                }
                case eTreeRootType.Frames:
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                {
                    // Module thumbnails for frames, module links and the Frames root. Layout is
                    // suspended while the control is reset and the panel is refilled, so it is
                    // arranged once at the end.
                    if (scMainRight.Panel2.Controls.Count == 0
                        || (Sprite.Modules.ThumbsControl != scMainRight.Panel2.Controls[0]))
                    {
                        Sprite.Modules.ThumbsControl.SuspendLayout();
                        Sprite.Modules.ThumbsControl.AutoScrollPosition = new Point(0, 0);
                        Sprite.Modules.ThumbsControl.Location = new Point(0, 0);
                        Sprite.Modules.ThumbsControl.ResumeLayout();

                        scMainRight.Panel2.SuspendLayout();
                        scMainRight.Panel2.Controls.Clear();
                        scMainRight.Panel2.Controls.Add(Sprite.Modules.ThumbsControl);

                        scMainRight.Panel2.ContextMenuStrip = cmsModules;
                        scMainRight.Panel2.ResumeLayout();
                    }

                    break;
                }
                case eTreeRootType.Animations:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    if (scMainRight.Panel2.Controls.Count == 0
                        || (Sprite.Frames.ThumbsControl != scMainRight.Panel2.Controls[0]))
                    {
                        Sprite.Frames.ThumbsControl.AutoScrollPosition = new Point(0, 0);
                        Sprite.Frames.ThumbsControl.Location = new Point(0, 0);

                        scMainRight.Panel2.Controls.Clear();
                        scMainRight.Panel2.Controls.Add(Sprite.Frames.ThumbsControl);

                        scMainRight.Panel2.ContextMenuStrip = cmsFrames;
                    }
                    break;
                }
            }

            // The old selection is captured before ClearSelectedItems empties it; the new one is
            // captured after it is rebuilt from the tree.
            UREntrySelectEntity entry = null;

            if (Sprite.loading == false)
            {
                entry = new UREntrySelectEntity();
                entry.SetOldEntityList(Sprite.selectedItems);
                entry.Sprite = Sprite;
            }

            Sprite.ClearSelectedItems();

            foreach (TreeNodeAdv node in treeSpriteAdv.SelectedNodes)
            {
                Sprite.SelectItem(Sprite.GetEntity(node));
            }

            if (Sprite.loading == false)
            {
                entry.SetNewEntityList(Sprite.selectedItems);

                // With no navigation action open, one is opened for this entry alone and closed
                // right away. The label is "SelectEntity" if the focused entity ended up selected,
                // otherwise "UnselectEntity". An already open action just gets the entry added.
                if (urNavigateManager.CurrentAction == null)
                {
                    if (entityUI != null && entityUI.m_bSelected == true)
                        urNavigateManager.BeginAction("SelectEntity");
                    else
                        urNavigateManager.BeginAction("UnselectEntity");
                    urNavigateManager.CurrentAction.AddEntry(entry);
                    urNavigateManager.EndAction();
                }
                else
                {
                    urNavigateManager.CurrentAction.AddEntry(entry);
                }
            }

            // The focused entity is kept apart from the multi-selection list.
            Sprite.selectedItem = entityUI;

            switch (type)
            {
                case eTreeRootType.Sprite:
                case eTreeRootType.Modules:
                case eTreeRootType.Frames:
                case eTreeRootType.Animations:
                case eTreeRootType.Images:
                case eTreeRootType.Image:
                {
                    propertyGrid.SelectedObjects = Sprite.selectedItems.ToArray();
                    break;
                }
                case eTreeRootType.Module:
                case eTreeRootType.ModuleLink:
                case eTreeRootType.Frame:
                case eTreeRootType.FrameLink:
                case eTreeRootType.Animation:
                {
                    // For these types every selected item is cast to EntityUIEx by the foreach, so
                    // the selection must hold only EntityUIEx items or the cast throws.
                    List<EntityUIEx> list = new List<EntityUIEx>();
                    foreach (EntityUIEx obj in Sprite.selectedItems)
                        list.Add(obj);
                    propertyGrid.SelectedObjects = list.ToArray();
                    break;
                }
            }

            // While playback is on, selecting animations restarts each one from its start; items
            // that are not AnimationUI are skipped.
            if (tsbPlay.Checked && type == eTreeRootType.Animation)
            {
                foreach (EntityUI item in Sprite.selectedItems)
                {
                    AnimationUI anim = item as AnimationUI;

                    if (item is AnimationUI)
                    {
                        anim.RestartAnim();
                    }
                }
            }

            ActivateItemButtons(type);

            pictureBoxBackBuffer.Refresh();
        }

        #endregion

        #region TreeViewAdv

        /// <summary>
        /// Links an entity back to its tree node as the node is added. The undo, redo and selection
        /// entries reach nodes only through m_TreeNodeAdv.
        /// </summary>
        private void treeSpriteAdv_NodeAdded(Object sender, TreeViewAdvEventArgs e)
        {
            EntityUI entityUI = Sprite.GetEntity(e.Node);
            if (entityUI != null)
            {
                entityUI.m_TreeNodeAdv = e.Node;
            }
        }

        private void treeSpriteAdv_NodeMouseClick(Object sender, TreeNodeAdvMouseEventArgs e)
        {
        }
        #endregion

        #region Misc
        /// <summary>
        /// Where a dragged tree node lands relative to the target node.
        /// </summary>
        private enum DropLocation
        {
            Unknown,
            Above,
            Below,
            Inner
        }

        /// <summary>
        /// Canvas edit tools; ChangeEditTool receives None for select/move/scale and Rotate for
        /// rotation.
        /// </summary>
        private enum eTools
        {
            None,
            Pan,
            Move,
            Resize,
            Wand,
            Select,
            Rotate
        }
        #endregion

        #region timerLoading

        /// <summary>
        /// Polled until the sprite reports its loading progress as 100 or more; it then swaps the
        /// progress bar for the editor toolbars.
        /// </summary>
        private void timerLoading_Tick(Object sender, EventArgs e)
        {
            if (Sprite.GetLoadingProgress() >= 100)
            {
                loadingProgressBar1.Hide();
                toolStripContainer.Show();
            }
        }

        #endregion
    }
}
