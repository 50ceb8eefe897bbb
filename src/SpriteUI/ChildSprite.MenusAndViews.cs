/*
 * Event handlers for the sprite editor window: the context menus over the module, frame and image
 * thumbnail strips and over the drawing canvas, the toolbar view toggles, the image view modes,
 * keyboard nudging of the selection, and the dialogs for module optimizing, import, export and
 * options. All of them work on the shared Sprite model and the optionsParams settings, then
 * repaint pictureBoxBackBuffer so the change shows. Each strip's Opening handler first selects the
 * thumbnail under the mouse, and the item handlers then act on that selection, so the menu must
 * open before its items run. Each view toggle comes as a pair: the Click handler flips Checked,
 * and the matching CheckStateChanged handler copies the new state into optionsParams, which the
 * canvas painting reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GameWizard.Debug;
using GameWizard.SpriteUI.Options;
using GameWizard.SpriteUI.Export;

namespace GameWizard.SpriteUI
{
    public partial class ChildSprite : Form
    {
        private void tsmiAddFrame_Click(object sender, EventArgs e)
        {
            // Passing the current frame count as the index appends the new frame after the last
            // one; selecting its tree node and scrolling it into view puts the new frame in focus.
            var frame = Sprite.GenerateFrame(Sprite.Frames.Count);
            treeSpriteAdv.SelectedNode = frame.m_TreeNodeAdv;
            frame.m_TreeNodeAdv.EnsureVisible();
        }

        private void tsmiDeleteFrame_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("Are you sure you want to delete selected frame?\n This action will automatically delete frames from animations!", "Confirm Delete", MessageBoxButtons.YesNo);
            if (res != DialogResult.Yes)
            {
                return;
            }

            // The frame to delete is the one whose thumbnail is selected, which cmsFrames_Opening
            // sets when the menu opens over a thumbnail.
            FrameUI selectedFrame = Sprite.Frames.GetFrameBySelectedThumb();

            // BeginAction and EndAction group the removal, including any frames it takes out of
            // animations, into a single undo step.
            Sprite.urManager.BeginAction("Delete Module");
            Sprite.RemoveItem(selectedFrame);
            Sprite.urManager.EndAction();
        }

        private void tsmiMoveLeftFrame_Click(object sender, EventArgs e)
        {
            FrameUI frame = Sprite.Frames.GetFrameBySelectedThumb();
            frame.MoveItem(frame.Index - 1);
            // Repaints the strip so the thumbnails show the new order.
            Sprite.Frames.ThumbsControl.Refresh();
        }

        private void tsmiMoveRightFrame_Click(object sender, EventArgs e)
        {
            FrameUI frame = Sprite.Frames.GetFrameBySelectedThumb();
            frame.MoveItem(frame.Index + 2);
            Sprite.Frames.ThumbsControl.Refresh();
        }

        private void cmsModules_Opening(object sender, CancelEventArgs e)
        {
            // Looks for the thumbnail control under the current mouse position, converted from
            // screen to strip coordinates; a null result means the menu was opened over empty
            // space.
            Control pb = Sprite.Modules.ThumbsControl.GetChildAtPoint(Sprite.Modules.ThumbsControl.PointToClient(Control.MousePosition));
            if (pb == null)
            {
                // With no thumbnail under the mouse, every action that needs a module is disabled,
                // and the handler returns early.
                tsmiDeleteModule.Enabled = false;
                tsmiMoveLeftModule.Enabled = false;
                tsmiMoveRightModule.Enabled = false;
                generateAFrameFromThisModuleToolStripMenuItem.Enabled = false;

                return;
            }

            // Simulating a click on the thumbnail makes it the selected module, so the delete,
            // move and generate actions act on the module that was right-clicked.
            Sprite.Modules.pbThumbs_Click(pb, EventArgs.Empty);

            tsmiDeleteModule.Enabled = true;
            generateAFrameFromThisModuleToolStripMenuItem.Enabled = true;
            // The position in the strip's Controls collection is taken as the module's position,
            // so the strip's controls are expected to match the order of Sprite.Modules.
            int index = Sprite.Modules.ThumbsControl.Controls.IndexOf(pb);

            if (index != 0)
            {
                tsmiMoveLeftModule.Enabled = true;
            }
            else
            {
                tsmiMoveLeftModule.Enabled = false;
            }

            // Example with 3 modules: index 0 enables only move right, index 2 enables only move
            // left, and index 1 enables both.
            if (index != (Sprite.Modules.Count - 1))
            {
                tsmiMoveRightModule.Enabled = true;
            }
            else
            {
                tsmiMoveRightModule.Enabled = false;
            }
        }

        private void cmsFrames_Opening(object sender, CancelEventArgs e)
        {
            // Same hit test as for modules, done on the frames strip.
            Control pb = Sprite.Frames.ThumbsControl.GetChildAtPoint(Sprite.Frames.ThumbsControl.PointToClient(Control.MousePosition));
            if (pb == null)
            {
                tsmiDeleteFrame.Enabled = false;
                tsmiMoveLeftFrame.Enabled = false;
                tsmiMoveRightFrame.Enabled = false;

                return;
            }

            // Selects the frame under the mouse so that tsmiDeleteFrame and the move items act on
            // it.
            Sprite.Frames.pbThumbs_Click(pb, EventArgs.Empty);

            tsmiDeleteFrame.Enabled = true;
            int index = Sprite.Frames.ThumbsControl.Controls.IndexOf(pb);

            if (index != 0)
            {
                tsmiMoveLeftFrame.Enabled = true;
            }
            else
            {
                tsmiMoveLeftFrame.Enabled = false;
            }

            // The last frame (index Count - 1) can't move right and the first can't move left; a
            // single frame disables both.
            if (index != (Sprite.Frames.Count - 1))
            {
                tsmiMoveRightFrame.Enabled = true;
            }
            else
            {
                tsmiMoveRightFrame.Enabled = false;
            }
        }

        private void cmsImages_Opening(object sender, CancelEventArgs e)
        {
            Control pb = Sprite.SpriteImages.ThumbsControl.GetChildAtPoint(Sprite.SpriteImages.ThumbsControl.PointToClient(Control.MousePosition));
            if (pb == null)
            {
                tsmiDeleteImage.Enabled = false;
                tsmiMoveImageLeft.Enabled = false;
                tsmiMoveImageRight.Enabled = false;

                return;
            }

            // Selects the image under the mouse before the menu shows.
            Sprite.SpriteImages.pbThumbs_Click(pb, EventArgs.Empty);

            tsmiDeleteImage.Enabled = true;
            int index = Sprite.SpriteImages.ThumbsControl.Controls.IndexOf(pb);

            if (index != 0)
            {
                tsmiMoveImageLeft.Enabled = true;
            }
            else
            {
                tsmiMoveImageLeft.Enabled = false;
            }

            // Here the right move is enabled only while index < Count - 1; with 4 images, indexes
            // 0 to 2 can move right and index 3 can't.
            if (index < (Sprite.SpriteImages.Count - 1))
            {
                tsmiMoveImageRight.Enabled = true;
            }
            else
            {
                tsmiMoveImageRight.Enabled = false;
            }

        }

        private void tsmiAddAnimation_Click(object sender, EventArgs e)
        {
            // Appends the animation at the end, just as tsmiAddFrame_Click does for frames, then
            // selects and reveals its tree node.
            var anim = Sprite.GenerateAnimation(Sprite.Animations.Count);
            treeSpriteAdv.SelectedNode = anim.m_TreeNodeAdv;
            anim.m_TreeNodeAdv.EnsureVisible();
        }

        private void tsmiSplitH_Click(object sender, EventArgs e)
        {
            Sprite.SplitHorizontal();
        }

        private void tsmiSplitV_Click(object sender, EventArgs e)
        {
            Sprite.SplitVertical();
        }

        private void tsmiMerge_Click(object sender, EventArgs e)
        {
            Sprite.MergeModule();
        }

        private void tsmiOptimalSplit_Click(object sender, EventArgs e)
        {
            Sprite.OptimalSplitModule();
        }

        #region PictureBox Contextmenu
        /// <summary>
        /// The canvas menu items reuse the main menu and toolbar handlers, so both routes behave
        /// the same.
        /// </summary>
        private void tsmiPBAddModule_Click(object sender, EventArgs e)
        {
            tsmiAddModule_Click(sender, e);
        }

        private void tsmiPBDelete_Click(object sender, EventArgs e)
        {
            tsbDelete_Click(sender, e);
            // tsbDelete_Click doesn't repaint the canvas here, so the deleted item would stay
            // drawn without this Refresh.
            pictureBoxBackBuffer.Refresh();
        }

        private void tsmiPBSplitH_Click(object sender, EventArgs e)
        {
            tsmiSplitH_Click(sender, e);
        }

        private void tsmiPBSplitV_Click(object sender, EventArgs e)
        {
            tsmiSplitV_Click(sender, e);
        }

        private void tsmiPBMerge_Click(object sender, EventArgs e)
        {
            tsmiMerge_Click(sender, e);
        }

        private void cmsPBModules_Opening(object sender, CancelEventArgs e)
        {
            // Converts the mouse position from screen coordinates to canvas client coordinates
            // before the hit test.
            Point loc = pictureBoxBackBuffer.PointToClient(Control.MousePosition);
            // The direct cast requires HitTestChildren to return either null or a ModuleUI.
            ModuleUI hitModule = (ModuleUI)Sprite.Modules.HitTestChildren(ref loc);

            // The canvas items are enabled only when the module under the mouse is already
            // selected; right-clicking an unselected module doesn't select it. Their state then
            // mirrors the matching main menu items, which keeps any conditions set on those.
            if (hitModule != null && hitModule.m_bSelected)
            {
                tsmiPBDelete.Enabled = tsmiDelete.Enabled;
                tsmiPBSplitV.Enabled = tsmiSplitV.Enabled;
                tsmiPBSplitH.Enabled = tsmiSplitH.Enabled;
                tsmiPBMerge.Enabled = tsmiMerge.Enabled;

                whereIsIusedToolStripMenuItem1.Enabled = true;
            }
            else
            {
                tsmiPBDelete.Enabled = false;
                tsmiPBSplitV.Enabled = false;
                tsmiPBSplitH.Enabled = false;
                tsmiPBMerge.Enabled = false;

                whereIsIusedToolStripMenuItem1.Enabled = false;
            }
            
            // Add list of used frames.

            if (hitModule != null && Sprite.GetEntityType(hitModule.m_TreeNodeAdv) == eTreeRootType.Module)
            {
                // The where-used submenu is shown for any module hit, selected or not, and is
                // cleared and rebuilt on each opening so entries from a previous module don't
                // build up.
                whereIsIusedToolStripMenuItem1.Visible = true;
                whereIsIusedToolStripMenuItem1.DropDownItems.Clear();
                foreach (FrameUI frame in Sprite.Frames.Items)
                {
                    foreach (ModuleLinkUI moduleLink in frame.Items)
                    {
                        // Every module link in every frame that points at this module gets an
                        // entry; a module linked twice in one frame gets two, and an unused module
                        // leaves the submenu empty.
                        if (moduleLink.ModuleID == hitModule.Id)
                        {
                            var m = new ToolStripMenuItem();
                            m.Text = moduleLink.Name;
                            m.Image = moduleLink.Icon;
                            m.Click += whereIsUsedItem_Click;
                            // The link's tree node is kept in Tag, so whereIsUsedItem_Click can
                            // find the link the entry stands for.
                            m.Tag = moduleLink.m_TreeNodeAdv;

                            whereIsIusedToolStripMenuItem1.DropDownItems.Add(m);
                        }
                    }
                }
            }
            else
            {
                whereIsIusedToolStripMenuItem1.Visible = false;
                whereIsIusedToolStripMenuItem1.DropDownItems.Clear();
            }
        }

        private void tsmiPBAddFrame_Click(object sender, EventArgs e)
        {
            tsmiAddFrame_Click(sender, e);
        }

        private void tsmiPBAddModuleLink_Click(object sender, EventArgs e)
        {
            // Adding a module link goes through the toolbar's add handler.
            tsbAdd_Click(sender, e);
            switch (Sprite.GetSelectedEntityType())
            {
                case eTreeRootType.Frame:
                    break;
                case eTreeRootType.ModuleLink:
                    break;
            }
        }

        private void tsmiPBFrameDelete_Click(object sender, EventArgs e)
        {
            tsbDelete_Click(sender, e);
            pictureBoxBackBuffer.Refresh();
        }

        private void tsmiPBFrameWhereIsUsed_Click(object sender, EventArgs e)
        {

        }

        private void cmsPBFrames_Opening(object sender, CancelEventArgs e)
        {
            // Same conversion to canvas coordinates as in cmsPBModules_Opening.
            Point loc = pictureBoxBackBuffer.PointToClient(Control.MousePosition);
            EntityUI hitModule = null;
            // Only the selected items are hit-tested, and the first one that reports a hit wins.
            foreach (var item in Sprite.selectedItems)
            {
                hitModule = item.HitTest(ref loc);
                if (hitModule != null)
                {
                    break;
                }
            }
            // Clears the where-used entries before anything else, so each opening starts with an
            // empty list.
            tsmiPBFrameWhereIsUsed.DropDownItems.Clear();
            
            if (hitModule != null && hitModule.m_bSelected)
            {
                tsmiPBFrameDelete.Enabled = true;
                tsmiPBFrameClone.Enabled = true;
                tsmiPBFrameWhereIsUsed.Enabled = true;
                
                
            }
            else
            {
                tsmiPBFrameDelete.Enabled = false;
                tsmiPBFrameClone.Enabled = false;
                tsmiPBFrameWhereIsUsed.Enabled = false;

            }

            // Add list of used frames.
            if (hitModule != null)
            {
                // The where-used list is built only when the item hit is a frame.
                var entityType = Sprite.GetEntityType(hitModule.m_TreeNodeAdv);
                if (entityType == eTreeRootType.Frame)
                {
                    tsmiPBFrameWhereIsUsed.Visible = true;
                    foreach (AnimationUI anim in Sprite.Animations.Items)
                    {
                        foreach (FrameLinkUI frameLink in anim.Items)
                        {
                            // Every frame link, in every animation, that refers to this frame is
                            // listed, with its tree node in Tag for whereIsUsedItem_Click.
                            if (frameLink.FrameID == hitModule.Id)
                            {
                                var m = new ToolStripMenuItem();
                                m.Text = frameLink.Name;
                                m.Image = frameLink.Icon;
                                m.Click += whereIsUsedItem_Click;
                                m.Tag = frameLink.m_TreeNodeAdv;

                                tsmiPBFrameWhereIsUsed.DropDownItems.Add(m);
                            }
                        }
                    }
                }
                else
                {
                    // For a frame link or any other non-frame item, the where-used submenu is
                    // hidden.
                    tsmiPBFrameWhereIsUsed.Visible = false;
                    tsmiPBFrameWhereIsUsed.DropDownItems.Clear();
                }
            }
        }

        #endregion

        private void moduleOptimizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The optimizer starts with the default module width and height from the options.
            ModuleOptimizerUI mdOptUI = new ModuleOptimizerUI();

            mdOptUI.nudX.Value = optionsParams.DefaultWidth;
            mdOptUI.nudY.Value = optionsParams.DefaultHeight;

            // Builds a second SpriteUI with its own tree, sharing this form's canvas and
            // right-hand panel. Sprite.Entity.Clone() is handed to this copy, and the optimizer
            // gets both the current sprite and the copy.
            Aga.Controls.Tree.TreeViewAdv nTree = new Aga.Controls.Tree.TreeViewAdv();
            nTree.NodeAdded += treeSpriteAdv_NodeAdded; // the copy's nodes stay in a tree of their own
            SpriteUI nSprite = new SpriteUI(this, pictureBoxBackBuffer, nTree, scMainRight.Panel2);

            // CreateNodes runs before SetSprite so that the copy has its tree nodes ready when the
            // cloned entity is loaded.
            nSprite.CreateNodes();
            // loadAll stays true through SetSprite and the optimizer's Init, and is reset before
            // the dialog is shown.
            nSprite.loadAll = true;
            nSprite.SetSprite(Sprite.Entity.Clone());
            
            mdOptUI.OldSprite = Sprite;
            mdOptUI.NewSprite = nSprite;

            mdOptUI.Init();

            nSprite.loadAll = false;

            mdOptUI.Dock = DockStyle.Left;

            DialogResult res = mdOptUI.ShowDialog(this); // This form contains OK button.

            // Working with mdOptUI.oldSprite on this step is dangerous. 
            // As MDOpt deletes Images and Modules from this sprite.
            
            // copy images in first
            if (res == DialogResult.OK)
            {
                // On OK, the images and the module regions of the current sprite are replaced with
                // those of the optimized copy, and the copy's file info is taken over.
                Sprite.RefreshSpriteImages(mdOptUI.NewSprite.SpriteImages);
                Sprite.RefreshModuleRegion(mdOptUI.NewSprite.Modules.Entity);

                Sprite.Entity.m_FileInfo = mdOptUI.NewSprite.Entity.m_FileInfo;
                // The window title shows the full path of the sprite file.
                Text = Sprite.File.FullName;

                pictureBoxBackBuffer.Refresh();
                // After this, no edit made before the optimizer can be undone.
                Sprite.urManager.Clear(); // we dont want to keep the references. GC will clean all.
            }
            // The dialog is disposed whether it returned OK or not.
            mdOptUI.Dispose();
        }

        private void importSpriteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult res = ofdImportSprite.ShowDialog(this);
            if (res == DialogResult.OK)
            {
                // The chosen file is loaded into a separate model sprite first, and then merged
                // into the sprite being edited.
                GameWizard.SpriteModel.Sprite sprite = new GameWizard.SpriteModel.Sprite();
                sprite.LoadFromFile(ofdImportSprite.FileName);

                Sprite.ImportSprite(sprite);
            }
        }

        private void exportSpriteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportSprite expSprite = new ExportSprite(Sprite);
            expSprite.ShowDialog();
        }

        private void InitializeOptionsButton()
        {
            // Copies the saved options into the five toolbar toggles; the CheckStateChanged
            // handlers then write the same values back into optionsParams.
            tsbShowItemCenter.Checked = optionsParams.CenterVisible;
            tsbShowSelection.Checked = optionsParams.ShowSelection;
            tsbShowAllModules.Checked = optionsParams.ShowAllModule;
            tsbShowAllModulesLink.Checked = optionsParams.ShowAllModulesLink;
            tsbShowAllFramesLink.Checked = optionsParams.ShowAllFramesLink;
        }

        private void optionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsForm optFrm = new OptionsForm(optionsParams);
            if (optFrm.ShowDialog(this) == DialogResult.OK)
            {
                // On OK, the dialog's option object replaces the current settings as a whole.
                optionsParams = optFrm.option;

                // Rebuilding the image list walks the whole tree, so it is done only when the icon
                // size has changed.
                if (Sprite.IconSize != optionsParams.IconSize)
                    SetImageListSize(optionsParams.IconSize);

                // The offset and zoom are set both on the sprite and on the canvas, so that the
                // two agree.
                Sprite.ox = optionsParams.OffsetX;
                Sprite.oy = optionsParams.OffsetY;
                Sprite.Zoom = optionsParams.Zoom;
                pictureBoxBackBuffer.ScrollX = optionsParams.OffsetX;
                pictureBoxBackBuffer.ScrollY = optionsParams.OffsetY;
                pictureBoxBackBuffer.Zoom = optionsParams.Zoom;

                // Setting Checked on these buttons runs their CheckStateChanged handlers, which
                // write the values back into optionsParams; one Refresh then repaints everything.
                tsbViewAxes.Checked = optionsParams.AxesVisible;
                tsbViewBackground.Checked = optionsParams.EnabledBackground;
                tsbViewMajorGrid.Checked = optionsParams.MajorGridVisible;
                tsbViewMinorGrid.Checked = optionsParams.MinorGridVisible;
                pictureBoxBackBuffer.Refresh();
            }
        }

        private void SetImageListSize(int newSize)
        {
            Sprite.IconSize = newSize;
            // The tree indent follows the icon size, and the image list is rebuilt from the root
            // node so every node gets icons of the new size.
            treeSpriteAdv.Indent = newSize;
            Sprite.RefreshImageList(Sprite.m_Root);
        }

        private void pictureBoxBackBuffer_Resize(object sender, EventArgs e)
        {
            // A canvas with zero width or height is skipped, so no brush is built for an empty
            // area.
            if ((pictureBoxBackBuffer.Width != 0) && (pictureBoxBackBuffer.Height != 0))
            {
                // fill background values
                optionsParams.PaintableAreaSize = new Rectangle(0, 0, pictureBoxBackBuffer.Width, pictureBoxBackBuffer.Height);

                switch (optionsParams.BrushType)
                {
                    case eBrushesType.LinearGradient:
                        optionsParams.CreateLinearGradientBrush();
                        break;
                    case eBrushesType.Hatch:
                        optionsParams.CreateHatchBrush();
                        break;
                    case eBrushesType.Texture:
                        optionsParams.CreateTextureBrush(false);
                        break;
                }

                pictureBoxBackBuffer.Refresh();
            }
        }

        private void tsbViewAxes_Click(object sender, EventArgs e)
        {
            // Flipping Checked runs tsbViewAxes_CheckStateChanged, which stores the value in
            // optionsParams; the Refresh after it repaints with the new setting. The other toggle
            // pairs below work the same way.
            tsbViewAxes.Checked = !tsbViewAxes.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbShowItemCenter_Click(object sender, EventArgs e)
        {
            tsbShowItemCenter.Checked = !tsbShowItemCenter.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbViewMajorGrid_Click(object sender, EventArgs e)
        {
            tsbViewMajorGrid.Checked = !tsbViewMajorGrid.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbViewMinorGrid_Click(object sender, EventArgs e)
        {
            tsbViewMinorGrid.Checked = !tsbViewMinorGrid.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbViewBackground_Click(object sender, EventArgs e)
        {
            tsbViewBackground.Checked = !tsbViewBackground.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbViewAxes_CheckStateChanged(object sender, EventArgs e)
        {
            // The painting reads this option, so the canvas shows or hides the axes on its next
            // repaint.
            optionsParams.AxesVisible = tsbViewAxes.Checked;
        }

        private void tsbShowItemCenter_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.CenterVisible = tsbShowItemCenter.Checked;
        }

        private void tsbViewMajorGrid_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.MajorGridVisible = tsbViewMajorGrid.Checked;
        }

        private void tsbViewMinorGrid_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.MinorGridVisible = tsbViewMinorGrid.Checked;
        }

        private void tsbViewBackground_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.EnabledBackground = tsbViewBackground.Checked;
        }

        private void tsbShowAllModulesLink_Click(object sender, EventArgs e)
        {
            tsbShowAllModulesLink.Checked = !tsbShowAllModulesLink.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbShowAllModulesLink_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.ShowAllModulesLink = tsbShowAllModulesLink.Checked;
        }

        private void tsbShowAllModules_Click(object sender, EventArgs e)
        {
            tsbShowAllModules.Checked = !tsbShowAllModules.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbShowAllModules_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.ShowAllModule = tsbShowAllModules.Checked;
        }

        private void tsbShowAllFramesLink_Click(object sender, EventArgs e)
        {
            tsbShowAllFramesLink.Checked = !tsbShowAllFramesLink.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbShowAllFramesLink_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.ShowAllFramesLink = tsbShowAllFramesLink.Checked;
        }

        private void tsbShowSelection_Click(object sender, EventArgs e)
        {
            tsbShowSelection.Checked = !tsbShowSelection.Checked;
            pictureBoxBackBuffer.Refresh();
        }

        private void tsbShowSelection_CheckStateChanged(object sender, EventArgs e)
        {
            optionsParams.ShowSelection = tsbShowSelection.Checked;
        }

        private void tsmiBruteFroce_Click(object sender, EventArgs e)
        {
            // The two algorithm items act as a radio pair: checking one clears the other, the
            // choice is stored on the sprite, and the drop-down caption names it.
            tsmiBruteFroce.Checked = true;
            tsmiEnergyMethod.Checked = false;
            Sprite.ModuleFinderAlgorithm = eModuleFinderAlgorithm.BRUTE_FORCE;
            tsddbFindMethod.Text = "Algorithm - " + tsmiBruteFroce.Text;
        }

        private void tsmiEnergyMethod_Click(object sender, EventArgs e)
        {
            tsmiBruteFroce.Checked = false;
            tsmiEnergyMethod.Checked = true;
            Sprite.ModuleFinderAlgorithm = eModuleFinderAlgorithm.TRUNCATE_IMAGE;
            tsddbFindMethod.Text = "Algorithm - " + tsmiEnergyMethod.Text;
        }

        /// <summary>
        /// Only ToolStripMenuItem entries have a Checked state, so separators and other items are
        /// skipped.
        /// </summary>
        private void UncheckedAllSubItems(ToolStripItemCollection collection)
        {
            foreach (ToolStripItem item in collection)
            {
                if (item is ToolStripMenuItem)
                {
                    (item as ToolStripMenuItem).Checked = false;
                }
            }
        }

        private void SetImageViewType(eViewImageAs type)
        {
            // Applies the mode to every image, so every entry in SpriteImages.Items is expected to
            // be a SpriteImageUI; the as-cast would give null for anything else.
            foreach (var im in Sprite.SpriteImages.Items)
            {
                (im as SpriteImageUI).ViewImageType = type;
            }

            pictureBoxBackBuffer.Refresh();
        }

        private void SetImageTransformationDepth(int depth)
        {
            // Applies the same depth to every image, with the same SpriteImageUI expectation as
            // SetImageViewType, then repaints once.
            foreach (var im in Sprite.SpriteImages.Items)
            {
                (im as SpriteImageUI).ImageTransformationDepth = depth;
            }

            pictureBoxBackBuffer.Refresh();
        }

        private void tsmiNormal_Click(object sender, EventArgs e)
        {
            // Each view-mode handler unchecks every entry in the drop-down, checks its own,
            // applies the mode to all images and shows the mode's name in the drop-down caption;
            // the seven handlers below follow the same steps.
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiNormal.Checked = true;
            SetImageViewType(eViewImageAs.Normal);
            tsddbViewImage.Text = "View Image - " + tsmiNormal.Text;
        }

        private void tsmiNormalWithAlfa_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiNormalWithAlfa.Checked = true;
            SetImageViewType(eViewImageAs.NormalWithAlfa);
            tsddbViewImage.Text = "View Image - " + tsmiNormalWithAlfa.Text;
        }

        private void tsmiNormalTruncated_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiNormalTruncated.Checked = true;
            SetImageViewType(eViewImageAs.NormalTruncated);
            tsddbViewImage.Text = "View Image - " + tsmiNormalTruncated.Text;
        }

        private void tsmiNormalTruncatedWithAlfa_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiNormalTruncatedWithAlfa.Checked = true;
            SetImageViewType(eViewImageAs.NormalTruncatedWithAlfa);
            tsddbViewImage.Text = "View Image - " + tsmiNormalTruncatedWithAlfa.Text;
        }

        private void tsmiBlackandWhite_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiBlackandWhite.Checked = true;
            SetImageViewType(eViewImageAs.BlackAndWhite);
            tsddbViewImage.Text = "View Image - " + tsmiBlackandWhite.Text;
        }

        private void tsmiBlackandWhiteTruncated_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiBlackandWhiteTruncated.Checked = true;
            SetImageViewType(eViewImageAs.BlackAndWhiteTruncated);
            tsddbViewImage.Text = "View Image - " + tsmiBlackandWhiteTruncated.Text;
        }

        private void tsmiWhiteWithAlfa_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiWhiteWithAlfa.Checked = true;
            SetImageViewType(eViewImageAs.WhiteWithAlfa);
            tsddbViewImage.Text = "View Image - " + tsmiWhiteWithAlfa.Text;
        }

        private void tsmiWhiteTruncatedWithAlfa_Click(object sender, EventArgs e)
        {
            UncheckedAllSubItems(tsddbViewImage.DropDownItems);
            tsmiWhiteTruncatedWithAlfa.Checked = true;
            SetImageViewType(eViewImageAs.WhiteTruncatedWithAlfa);
            tsddbViewImage.Text = "View Image - " + tsmiWhiteTruncatedWithAlfa.Text;
        }

        private void tstbDepth_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is handled; any other key is ignored, so the text box keeps the typed
            // text until Enter is pressed.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    int val = 0;
                    bool accepted = int.TryParse(tstbDepth.Text, out val);

                    if (accepted == true)
                    {
                        // Accepts 1 to 100 inclusive: "25" sets depth 25 on every image, while
                        // "0", "101" and "abc" all get the same error and change nothing.
                        if (val < 1 || val > 100)
                        {
                            MessageBox.Show("Invalid number format.", "Error", MessageBoxButtons.OK);
                            break;
                        }

                        SetImageTransformationDepth(val);

                        break;
                    }

                    MessageBox.Show("Invalid number format.", "Error", MessageBoxButtons.OK);
                    break;
            }
        }

        private void getsmiGenerateFont_Click(object sender, EventArgs e)
        {
            // The font generator dialog is modal and its result is not used.
            FontGenerator.FontGeneratorUI fgUI = new FontGenerator.FontGeneratorUI();
            DialogResult res = fgUI.ShowDialog(this);
        }

        private void pictureBoxBackBuffer_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys set a one-unit offset, for example Left gives (-1, 0); Page Down and Page
            // Up call the down and up toolbar handlers and leave the offset empty, so nothing
            // moves.
            Point move = new Point(0, 0);
            // KeyCode drops the modifier bits, so an arrow key held with Shift or Ctrl still moves
            // one unit.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    {
                        move.X = 0;
                        move.Y = -1;
                    }break;
                case Keys.Down:
                    {
                        move.X = 0;
                        move.Y = 1;
                    }break;
                case Keys.Left:
                    {
                        move.X = -1;
                        move.Y = 0;
                    }break;
                case Keys.Right:
                    {
                        move.X = 1;
                        move.Y = 0;
                    }break;
                case Keys.Next:
                    {
                        tsbDown_Click(null, EventArgs.Empty);
                    }break;
                case Keys.Prior:
                    {
                        tsbUp_Click(null, EventArgs.Empty);
                    }break;
            }

            // The nudge reuses the drag code: StartMoving from the origin and EndMoving at the
            // offset moves the selection by exactly that offset.
            if (move != Point.Empty)
            {
                switch (Sprite.GetSelectedEntityType())
                {
                    case eTreeRootType.Module:
                        {
                            // Each case wraps the move in a single "Move" undo action, so nudging
                            // several selected items undoes in one step.
                            Sprite.urManager.BeginAction("Move");

                            Point p = Point.Empty;

                            // Modules are moved through the Modules collection in one call, while
                            // the other entity types below are moved one selected item at a time.
                            Sprite.Modules.StartMoving(ref p);
                            Sprite.Modules.EndMoving(ref move);

                            Sprite.urManager.EndAction();

                            pictureBoxBackBuffer.Refresh();
                            propertyGrid.Refresh();
                        }break;
                    case eTreeRootType.ModuleLink:
                        {
                            Sprite.urManager.BeginAction("Move");
                            foreach (var item in Sprite.selectedItems)
                            {
                                // The as-casts in these loops expect every selected item to match
                                // the selected entity type.
                                ModuleLinkUI modLink = item as ModuleLinkUI;

                                Point p = Point.Empty;
                                modLink.StartMoving(ref p);
                                modLink.EndMoving(ref move);
                            }
                            Sprite.urManager.EndAction();

                            pictureBoxBackBuffer.Refresh();
                            propertyGrid.Refresh();
                        }break;
                    case eTreeRootType.Frame:
                        {
                            Sprite.urManager.BeginAction("Move");
                            foreach (var item in Sprite.selectedItems)
                            {
                                FrameUI frame = item as FrameUI;

                                Point p = Point.Empty;
                                frame.StartMoving(ref p);
                                frame.EndMoving(ref move);
                            }
                            Sprite.urManager.EndAction();

                            pictureBoxBackBuffer.Refresh();
                            propertyGrid.Refresh();
                        }break;
                    case eTreeRootType.FrameLink:
                        {
                            Sprite.urManager.BeginAction("Move");
                            foreach (var item in Sprite.selectedItems)
                            {
                                FrameLinkUI modLink = item as FrameLinkUI;

                                Point p = Point.Empty;
                                modLink.StartMoving(ref p);
                                modLink.EndMoving(ref move);
                            }
                            Sprite.urManager.EndAction();

                            pictureBoxBackBuffer.Refresh();
                            propertyGrid.Refresh();
                        }break;
                    case eTreeRootType.Animation:
                        {
                            Sprite.urManager.BeginAction("Move");
                            foreach (var item in Sprite.selectedItems)
                            {
                                AnimationUI anim = item as AnimationUI;

                                Point p = Point.Empty;
                                anim.StartMoving(ref p);
                                anim.EndMoving(ref move);
                            }
                            Sprite.urManager.EndAction();

                            pictureBoxBackBuffer.Refresh();
                            propertyGrid.Refresh();
                        }break;
                }

                propertyGrid.Refresh();
            }
        }

        private void pictureBoxBackBuffer_KeyUp(object sender, KeyEventArgs e)
        {
            // Only a plain S or R switches tool, calling the same handlers as the matching menu
            // items; with a modifier held, the key does nothing here.
            if(e.Modifiers == Keys.None)
            switch (e.KeyCode)
            {
                case Keys.S:
                    {
                        tsmiSelectMoveScale_Click(this, EventArgs.Empty);
                    } break;
                case Keys.R:
                    {
                        tsmiRotate_Click(this, EventArgs.Empty);
                    } break;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Logs every command key that reaches the form.
            DebugTrace.Log("ProcessCmdKey: " + keyData);
            // Arrow keys are taken as navigation keys before the canvas's KeyDown would get them,
            // so they are sent to the nudge handler here, but only while the canvas has focus.
            // They still go on to base processing afterwards.
            if (pictureBoxBackBuffer.Focused)
            {
                if ((keyData & Keys.Up) == Keys.Up)
                {
                    pictureBoxBackBuffer_KeyDown(this, new KeyEventArgs(keyData));
                }
                else if ((keyData & Keys.Down) == Keys.Down)
                {
                    pictureBoxBackBuffer_KeyDown(this, new KeyEventArgs(keyData));
                }
                else if ((keyData & Keys.Left) == Keys.Left)
                {
                    pictureBoxBackBuffer_KeyDown(this, new KeyEventArgs(keyData));
                }
                else if ((keyData & Keys.Right) == Keys.Right)
                {
                    pictureBoxBackBuffer_KeyDown(this, new KeyEventArgs(keyData));
                }
            }
            // A plain Page Down or Page Up is handled from anywhere in the form, and returning
            // true stops other controls from also handling it. With a modifier held, keyData no
            // longer equals Keys.Next or Keys.Prior, so the key goes to base processing.
            if (keyData == Keys.Next)
            {
                pictureBoxBackBuffer_KeyDown(this, new KeyEventArgs(keyData));
                return true;
            }
            else if (keyData == Keys.Prior)
            {
                pictureBoxBackBuffer_KeyDown(this, new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

}
