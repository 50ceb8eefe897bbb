/*
 * Handles canvas mouse and key input for the sprite editor, plus the tree view's context menu and
 * some toolbar and property-grid actions. A left press hit-tests the selected items for the tree's
 * selected entity type, switches the edit tool and may open an undo action. The matching release
 * dispatches on m_eTool to end the move, scale or rotate, turns a press without a drag into a tree
 * selection, resets the tool and closes the action. Tree and canvas stay in step through each
 * entity's m_TreeNodeAdv. Creating entities and changing grid properties are bracketed by
 * urManager BeginAction and EndAction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GameWizard.Utils;
using System.Drawing;
using System.Xml.Serialization;
namespace GameWizard.SpriteUI
{
    partial class ChildSprite
    {
        #region Picture Box Events       

        /// <summary>
        /// Starts a canvas gesture. The press point is converted into p, which is used for hit
        /// tests and edits; lastMousePos keeps the raw screen location. The left button chooses an
        /// action from the current tool and the tree's selected entity type. The right button only
        /// syncs the tree selection with the module under the pointer. The canvas is repainted at
        /// the end, whichever branch ran.
        /// </summary>
        private void pictureBoxBackBuffer_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = e.Location;
            // Sprite.ScreenPointToLocalSpace takes p by ref, so every hit test below works on the
            // value that call leaves in p rather than on e.Location.
            Sprite.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.All);

            // Gives the canvas keyboard focus, taking it from the tree or the property grid when
            // either held it.
            pictureBoxBackBuffer.Focus();

            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                        // bDragging is cleared on every left press. MouseUp reads it: while it is
                        // still false, the release counts as a plain click and selects what lies
                        // under the pointer.
                        bDragging = false;
                        switch (m_eTool)
                        {
                            // The Select tool starts nothing on press. Every left release still
                            // reaches EndAction in MouseUp.
                            case eTools.Select:
                                break;
                            case eTools.None:
                                {
                                    // lastMousePos stores the unconverted screen point. The link
                                    // scale tests below use it, while the moves and scales
                                    // themselves use the converted p.
                                    lastMousePos = e.Location;

                                    // What a press grabs depends on the tree's selected entity
                                    // type, and only already selected items are tested. Pressing
                                    // an item that is not selected therefore starts no move or
                                    // resize here; selecting it is left to the release.
                                    switch (Sprite.GetSelectedEntityType())
                                    {
                                        case eTreeRootType.Module:
                                            {
                                                // A nonzero ScaleTest result means the press hit a
                                                // resize handle. This test runs before the move
                                                // test, so a press on a handle resizes instead of
                                                // moving.
                                                if (Sprite.Modules.ScaleTest(ref p, null) != 0)
                                                {
                                                    // The undo action opened here is closed by MouseUp
                                                    // after EndScaling. StartScaling followed at once by
                                                    // Scale with the same point is the start-then-apply
                                                    // order used by every resize and move in this
                                                    // handler.
                                                    Sprite.urManager.BeginAction("Resize");
                                                    ChangeEditTool(eTools.Resize);
                                                    Sprite.Modules.StartScaling(ref p);
                                                    Sprite.Modules.Scale(ref p);
                                                }
                                                else if (Sprite.Modules.InSelectedItems(ref p, Sprite.SelectedImageIndex))
                                                {
                                                    // The move starts only when InSelectedItems reports
                                                    // p inside a selected module of the image at
                                                    // SelectedImageIndex. A press elsewhere leaves the
                                                    // tool at None, and the release then handles it as a
                                                    // click.
                                                    Sprite.urManager.BeginAction("Move");
                                                    ChangeEditTool(eTools.Move);
                                                    Sprite.Modules.StartMoving(ref p);
                                                    Sprite.Modules.Move(ref p);
                                                }
                                                break;
                                            }
                                        case eTreeRootType.ModuleLink:
                                            {
                                                // For module links, resizing wins if any single
                                                // selected link reports a handle under the pointer.
                                                // In that case every selected link is scaled
                                                // together, each starting from the same point p.
                                                bool bRes = false;
                                                foreach (ModuleLinkUI module in Sprite.selectedItems)
                                                {
                                                    if (module.ScaleTest(ref lastMousePos, null) != 0)
                                                    {
                                                        bRes = true;
                                                        break;
                                                    }
                                                }
                                                // The loop above stops at the first link that
                                                // reports a handle, so with three selected links
                                                // only the first needs a hit for all three to enter
                                                // resize.
                                                if (bRes)
                                                {
                                                    Sprite.urManager.BeginAction("Resize");
                                                    ChangeEditTool(eTools.Resize);
                                                    foreach (ModuleLinkUI module in Sprite.selectedItems)
                                                    {
                                                        module.StartScaling(ref p);
                                                        module.Scale(ref p);
                                                    }
                                                }
                                                else
                                                {
                                                    bool found = false;
                                                    // determine if this module's coordinate is within the list of selected module's. 
                                                    // if it is, then move all selected modules
                                                    // if not, then don't do anything

                                                    foreach (ModuleLinkUI module in Sprite.selectedItems)
                                                    {
                                                        if (module.HitTest(ref p) != null)
                                                        {
                                                            found = true;
                                                            break;
                                                        }
                                                    }
                                                    if (found)
                                                    {
                                                        // The tool is switched before BeginAction here,
                                                        // which is the reverse of the resize branch. Both
                                                        // happen before any item starts moving.
                                                        ChangeEditTool(eTools.Move);
                                                        Sprite.urManager.BeginAction("Move");
                                                        foreach (ModuleLinkUI module in Sprite.selectedItems)
                                                        {
                                                            module.StartMoving(ref p);
                                                            module.Move(ref p);
                                                        }
                                                    }
                                                }

                                                break;
                                            }
                                        case eTreeRootType.Frame:
                                            {
                                                // Frames have no resize path. A press on any
                                                // selected frame moves all selected frames, and a
                                                // press anywhere else leaves the tool at None.
                                                bool found = false;
                                                foreach (FrameUI frame in Sprite.selectedItems)
                                                {
                                                    if (frame.HitTest(ref p) != null)
                                                    {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                                if (found)
                                                {
                                                    ChangeEditTool(eTools.Move);
                                                    Sprite.urManager.BeginAction("Move");
                                                    foreach (FrameUI frame in Sprite.selectedItems)
                                                    {
                                                        frame.StartMoving(ref p);
                                                        frame.Move(ref p);
                                                    }
                                                }

                                                break;
                                            }
                                        case eTreeRootType.FrameLink:
                                            {
                                                // Frame links follow the same order as module links:
                                                // resize handles are tested first against
                                                // lastMousePos, then a move starts if the press hits
                                                // any selected frame link.
                                                bool res = false;
                                                foreach (FrameLinkUI frame in Sprite.selectedItems)
                                                {
                                                    if (frame.ScaleTest(ref lastMousePos, null) != 0)
                                                    {
                                                        res = true;
                                                        break;
                                                    }
                                                }
                                                if (res)
                                                {
                                                    Sprite.urManager.BeginAction("Resize");
                                                    ChangeEditTool(eTools.Resize);
                                                    foreach (FrameLinkUI frame in Sprite.selectedItems)
                                                    {
                                                        frame.StartScaling(ref p);
                                                        frame.Scale(ref p);
                                                    }
                                                }
                                                else
                                                {
                                                    bool found = false;
                                                    foreach (FrameLinkUI frame in Sprite.selectedItems)
                                                    {
                                                        if (frame.HitTest(ref p) != null)
                                                        {
                                                            found = true;
                                                            break;
                                                        }
                                                    }
                                                    if (found)
                                                    {
                                                        ChangeEditTool(eTools.Move);
                                                        Sprite.urManager.BeginAction("Move");
                                                        foreach (FrameLinkUI frame in Sprite.selectedItems)
                                                        {
                                                            frame.StartMoving(ref p);
                                                            frame.Move(ref p);
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                    }
                                    break;
                                }
                            // The wand creates a module from the clicked point inside an undo
                            // action that this handler both opens and closes. InitScan is called
                            // before GenerateModule on every wand press.
                            case eTools.Wand:
                                {
                                    Sprite.urManager.BeginAction("New Entity");
                                    Point pp = Sprite.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.All);
                                    Sprite.InitScan();
                                    ModuleUI module = null;
                                    // The source image depends on the selection. With the Modules
                                    // group or a module selected, the sprite's SelectedImageIndex
                                    // is used; with an image node, that image's own Index. Any
                                    // other type leaves module null, so no node is selected and an
                                    // empty action is closed.
                                    switch (Sprite.GetSelectedEntityType())
                                    {
                                        case eTreeRootType.Modules:
                                        case eTreeRootType.Module:
                                            module = Sprite.GenerateModule(pp, Sprite.SelectedImageIndex);
                                            break;
                                        case eTreeRootType.Image:
                                            module = Sprite.GenerateModule(pp, Sprite.selectedItem.Index);
                                            break;
                                    }
                                    if (module != null)
                                    {
                                        // The new module's tree node becomes the current tree
                                        // selection.
                                        treeSpriteAdv.SelectedNode = module.m_TreeNodeAdv;
                                    }
                                    Sprite.urManager.EndAction();
                                    break;
                                }
                            // Rotation is applied at press and again at release, using the same
                            // modifier rules. Only module links and frame links rotate; any other
                            // selected type turns the press into a pan.
                            case eTools.Rotate:
                                {
                                    lastMousePos = e.Location;

                                    switch (Sprite.GetSelectedEntityType())
                                    {
                                        case eTreeRootType.ModuleLink:
                                        case eTreeRootType.FrameLink:
                                            {
                                                // This undo action stays open until the left release
                                                // calls EndAction, so the press-time and
                                                // release-time rotations fall inside the same
                                                // action.
                                                Sprite.urManager.BeginAction("BeginRotate");
                                                // The comparison with Keys.Control is an exact
                                                // match. Ctrl+Shift equals neither Control nor
                                                // Shift, so it falls through to the plain branch
                                                // below.
                                                if (ModifierKeys == Keys.Control)
                                                {
                                                    // With Ctrl, every selected item gets the same
                                                    // angle. That angle comes from AngleX applied to the
                                                    // pointer relative to (0,0) in the selected item's
                                                    // local space, converted with all transforms except
                                                    // rotation.
                                                    Point s = Sprite.selectedItem.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.NoRotate);
                                                    MathUtils.Distance(s);
                                                    float newAngle = (float)MathUtils.AngleX(s.X, s.Y, 0, 0);

                                                    foreach (EntityUI module in Sprite.selectedItems)
                                                    {
                                                        module.Rotate(newAngle);
                                                    }
                                                }
                                                else if (ModifierKeys == Keys.Shift)
                                                {
                                                    // With Shift, an offset is taken from the primary
                                                    // item and each item receives its own Angle minus
                                                    // that offset. For example, with the primary item at
                                                    // 30 and the pointer at 50, newAngle is 30 - 50 =
                                                    // -20. The primary item then receives 50 and an item
                                                    // at 10 receives 30, so their 20-degree difference
                                                    // is kept.
                                                    Point s = Sprite.selectedItem.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.NoRotate);
                                                    MathUtils.Distance(s);
                                                    float newAngle = (float)MathUtils.AngleX(s.X, s.Y, 0, 0);
                                                    // The primary selected item's type decides the cast
                                                    // both for the offset and for every item in the loop
                                                    // below. An item that matches neither case receives
                                                    // no Rotate call.
                                                    eTreeRootType type = Sprite.selectedItem.EntityType;
                                                    switch (type)
                                                    {
                                                        case eTreeRootType.ModuleLink:
                                                            newAngle = (Sprite.selectedItem as ModuleLinkUI).Angle - newAngle;
                                                            break;
                                                        case eTreeRootType.FrameLink:
                                                            newAngle = (Sprite.selectedItem as FrameLinkUI).Angle - newAngle;
                                                            break;
                                                    }
                                                    foreach (EntityUI module in Sprite.selectedItems)
                                                    {
                                                        switch (type)
                                                        {
                                                            case eTreeRootType.ModuleLink:
                                                                module.Rotate((module as ModuleLinkUI).Angle - newAngle);
                                                                break;
                                                            case eTreeRootType.FrameLink:
                                                                module.Rotate((module as FrameLinkUI).Angle - newAngle);
                                                                break;
                                                        }
                                                    }
                                                }
                                                else
                                                {

                                                    // With no modifier, each selected item is given p
                                                    // through its Rotate(ref p) overload.
                                                    foreach (EntityUI module in Sprite.selectedItems)
                                                    {
                                                        module.Rotate(ref p);
                                                    }
                                                }
                                                // Both views are refreshed right away, so the canvas
                                                // and the grid show the press-time rotation.
                                                pictureBoxBackBuffer.Refresh();
                                                propertyGrid.Refresh();
                                                break;
                                            }
                                        default:
                                            {
                                                // Any other selected type switches to panning with
                                                // the closed-hand cursor. The Pan case in MouseUp
                                                // returns the tool to None.
                                                SetPictureBoxCursor(XCursors.PanHandClosed);
                                                ChangeEditTool(eTools.Pan);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                // A right press changes only the selection. In module views, an unselected module
                // under the pointer becomes the sole tree selection. An already selected module
                // keeps the current multi-selection, and a module link selection changes nothing.
                case MouseButtons.Right:
                    {
                        // if module was selected in ThumbView, check it in TreeView
                        switch (Sprite.GetSelectedEntityType())
                        {
                            case eTreeRootType.Modules:
                            case eTreeRootType.Module:
                                {
                                    ModuleUI module = (ModuleUI)Sprite.Modules.HitTestChildren(ref p);
                                    if (module != null)
                                    {
                                        if (module.m_bSelected == false)
                                        {
                                            // ClearSelection followed by AddNodeToSelection
                                            // replaces the whole selection with this node.
                                            // EnsureVisible then scrolls the tree to it.
                                            treeSpriteAdv.ClearSelection();
                                            treeSpriteAdv.AddNodeToSelection(module.m_TreeNodeAdv);
                                            module.m_TreeNodeAdv.EnsureVisible();
                                            treeSpriteAdv.Refresh();
                                        }
                                    }
                                    break;
                                }
                            case eTreeRootType.ModuleLink:
                                break;
                        }
                        break;
                    }
            }
            // The canvas is repainted after every press, including presses that start nothing.
            pictureBoxBackBuffer.Refresh();
        }




        /// <summary>
        /// Finishes the gesture MouseDown started. On the left button it dispatches on m_eTool.
        /// Move and Resize end the edit on the selected items, Rotate applies the final angle, None
        /// and a non-drag Move turn the click into a tree selection, and Pan only resets the tool.
        /// Every left release then clears bDragging and lastMousePos and calls EndAction.
        /// </summary>
        private void pictureBoxBackBuffer_MouseUp(object sender, MouseEventArgs e)
        {
            Point p = e.Location;
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                        // The point is converted only for the left button. The middle-button
                        // branch below passes the raw location.
                        Sprite.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.All);
                        switch (m_eTool)
                        {
                            case eTools.Move:
                                {
                                    switch (Sprite.GetSelectedEntityType())
                                    {
                                        case eTreeRootType.Module:
                                            {
                                                // Modules end their move as a group through
                                                // Sprite.Modules, while links and frames are ended
                                                // one by one. This mirrors how MouseDown started
                                                // them.
                                                Sprite.Modules.EndMoving(ref p);
                                                // A release with bDragging still false counts as a
                                                // click. The child under the pointer either replaces
                                                // the tree selection or, with exactly Ctrl held, is
                                                // toggled in or out of it.
                                                if (!bDragging)
                                                {
                                                    EntityUI found = Sprite.Modules.HitTestChildren(ref p);
                                                    if (found != null)
                                                    {
                                                        // if CTRL is pressed, add it to the selection
                                                        if (ModifierKeys == Keys.Control)
                                                        {
                                                            treeSpriteAdv.ToggleNodeSelection(found.m_TreeNodeAdv, false);
                                                        }
                                                        else
                                                        {
                                                            treeSpriteAdv.SelectedNode = found.m_TreeNodeAdv;
                                                        }
                                                        found.m_TreeNodeAdv.EnsureVisible();
                                                        treeSpriteAdv.Refresh();
                                                    }
                                                }
                                                break;
                                            }
                                        case eTreeRootType.ModuleLink:
                                            {
                                                foreach (ModuleLinkUI module in Sprite.selectedItems)
                                                {
                                                    module.EndMoving(ref p);
                                                }
                                                if (!bDragging)
                                                {
                                                    // Link clicks are hit-tested among the children of
                                                    // the primary selected link's Parent, so this click
                                                    // can only pick a sibling in the same container.
                                                    EntityUI parent = (Sprite.selectedItem as ModuleLinkUI).Parent;
                                                    EntityUI found = parent.HitTestChildren(ref p);
                                                    if (found != null)
                                                    {
                                                        // if CTRL is pressed, add it to the selection
                                                        if (ModifierKeys == Keys.Control)
                                                        {
                                                            treeSpriteAdv.ToggleNodeSelection(found.m_TreeNodeAdv, false);
                                                        }
                                                        else
                                                        {
                                                            treeSpriteAdv.SelectedNode = found.m_TreeNodeAdv;
                                                        }
                                                        found.m_TreeNodeAdv.EnsureVisible();
                                                        treeSpriteAdv.Refresh();
                                                    }
                                                }
                                                break;
                                            }
                                        case eTreeRootType.Frame:
                                            {
                                                foreach (FrameUI frame in Sprite.selectedItems)
                                                {
                                                    frame.EndMoving(ref p);
                                                }
                                                if (!bDragging)
                                                {
                                                    // For frames, the click is tested against the
                                                    // selected frame's children, so it picks a link
                                                    // inside that frame. Ctrl is not checked here; the
                                                    // hit item replaces the selection.
                                                    EntityUI found = Sprite.selectedItem.HitTestChildren(ref p);
                                                    if (found != null)
                                                    {
                                                        treeSpriteAdv.SelectedNode = found.m_TreeNodeAdv;
                                                        found.m_TreeNodeAdv.EnsureVisible();
                                                        treeSpriteAdv.Refresh();
                                                    }
                                                }
                                                break;
                                            }
                                        case eTreeRootType.FrameLink:
                                            {
                                                // Frame links end their move, but a click on them
                                                // does not change the selection.
                                                foreach (FrameLinkUI frame in Sprite.selectedItems)
                                                {
                                                    frame.EndMoving(ref p);
                                                }
                                                break;
                                            }
                                    }
                                    // After any move, the grid is refreshed, the cursor is reset
                                    // and the tool returns to None, so the next press goes through
                                    // the None branch of MouseDown.
                                    propertyGrid.Refresh();
                                    SetPictureBoxCursor(Cursors.Default);
                                    ChangeEditTool(eTools.None);
                                    break;
                                }
                            case eTools.Resize:
                                {
                                    // Resize ends with the same group-or-each pattern as the move.
                                    // Frames have no case here because MouseDown never starts a
                                    // frame resize.
                                    switch (Sprite.GetSelectedEntityType())
                                    {
                                        case eTreeRootType.Module:
                                            {
                                                Sprite.Modules.EndScaling(ref p);
                                                break;
                                            }
                                        case eTreeRootType.ModuleLink:
                                            {

                                                foreach (ModuleLinkUI module in Sprite.selectedItems)
                                                {
                                                    module.EndScaling(ref p);
                                                }
                                                break;
                                            }
                                        case eTreeRootType.FrameLink:
                                            foreach (FrameLinkUI frame in Sprite.selectedItems)
                                            {
                                                frame.EndScaling(ref p);
                                            }
                                            break;
                                    }
                                    propertyGrid.Refresh();
                                    SetPictureBoxCursor(Cursors.Default);
                                    ChangeEditTool(eTools.None);
                                    break;
                                }
                            case eTools.Rotate:
                                {

                                    // The release repeats the press-time rotation using the
                                    // pointer position at release, so the last rotation applied is
                                    // the one at the point where the button lifts. The Module case
                                    // is listed only so that it does nothing.
                                    switch (Sprite.GetSelectedEntityType())
                                    {
                                        case eTreeRootType.Module:
                                            break;
                                        case eTreeRootType.ModuleLink:
                                        case eTreeRootType.FrameLink:
                                            {
                                                // The modifier state is read again now, so it is the
                                                // keys held at release that decide. Pressing with
                                                // Shift and releasing with no modifier applies the
                                                // plain Rotate(ref p) rule last.
                                                if (ModifierKeys == Keys.Control)
                                                {
                                                    Point s = Sprite.selectedItem.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.NoRotate);
                                                    MathUtils.Distance(s);
                                                    float newAngle = (float)MathUtils.AngleX(s.X, s.Y, 0, 0);
                                                    foreach (EntityUI module in Sprite.selectedItems)
                                                    {
                                                        module.Rotate(newAngle);
                                                    }
                                                }
                                                else if (ModifierKeys == Keys.Shift)
                                                {
                                                    Point s = Sprite.selectedItem.ScreenPointToLocalSpace(ref p, SpriteModel.eTransforms.NoRotate);
                                                    MathUtils.Distance(s);
                                                    float newAngle = (float)MathUtils.AngleX(s.X, s.Y, 0, 0);
                                                    eTreeRootType type = Sprite.selectedItem.EntityType;
                                                    switch (type)
                                                    {
                                                        case eTreeRootType.ModuleLink:
                                                            newAngle = (Sprite.selectedItem as ModuleLinkUI).Angle - newAngle;
                                                            break;
                                                        case eTreeRootType.FrameLink:
                                                            newAngle = (Sprite.selectedItem as FrameLinkUI).Angle - newAngle;
                                                            break;
                                                    }
                                                    foreach (EntityUI module in Sprite.selectedItems)
                                                    {
                                                        switch (type)
                                                        {
                                                            case eTreeRootType.ModuleLink:
                                                                module.Rotate((module as ModuleLinkUI).Angle - newAngle);
                                                                break;
                                                            case eTreeRootType.FrameLink:
                                                                module.Rotate((module as FrameLinkUI).Angle - newAngle);
                                                                break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    foreach (EntityUI module in Sprite.selectedItems)
                                                    {
                                                        module.Rotate(ref p);
                                                    }
                                                }
                                                // Only the grid is refreshed here. The canvas
                                                // repaint happens once, at the end of the handler.
                                                propertyGrid.Refresh();
                                                break;
                                            }
                                    }
                                    break;
                                }
                            // With no tool active, nothing was moved, so a release only changes
                            // the selection, and only when bDragging is still false.
                            case eTools.None:
                                switch (Sprite.GetSelectedEntityType())
                                {
                                    case eTreeRootType.Module:
                                        {
                                            if (!bDragging)
                                            {
                                                EntityUI found = Sprite.Modules.HitTestChildren(ref p);
                                                if (found != null)
                                                {
                                                    // if CTRL is pressed, add it to the selection
                                                    if (ModifierKeys == Keys.Control)
                                                    {
                                                        treeSpriteAdv.ToggleNodeSelection(found.m_TreeNodeAdv, false);
                                                    }
                                                    else
                                                    {
                                                        treeSpriteAdv.SelectedNode = found.m_TreeNodeAdv;
                                                    }

                                                    found.m_TreeNodeAdv.EnsureVisible();
                                                    treeSpriteAdv.Refresh();

                                                    found.m_TreeNodeAdv.IsSelected = true;
                                                }
                                            }
                                            break;
                                        }
                                    // With the Modules group node selected, a click on a module
                                    // selects it outright; Ctrl is not consulted.
                                    case eTreeRootType.Modules:
                                        {

                                            if (!bDragging)
                                            {
                                                EntityUI found = Sprite.Modules.HitTestChildren(ref p);
                                                if (found != null)
                                                {
                                                    treeSpriteAdv.SelectedNode = found.m_TreeNodeAdv;
                                                    found.m_TreeNodeAdv.EnsureVisible();
                                                    treeSpriteAdv.Refresh();
                                                }
                                            }
                                            break;
                                        }
                                    case eTreeRootType.ModuleLink:
                                        {
                                            if (!bDragging)
                                            {

                                                // As in the Move case, the click is tested among the
                                                // children of the selected link's Parent, and Ctrl
                                                // toggles instead of replacing.
                                                EntityUI parent = (Sprite.selectedItem as ModuleLinkUI).Parent;
                                                EntityUI found = parent.HitTestChildren(ref p);
                                                if (found != null)
                                                {
                                                    if (ModifierKeys == Keys.Control)
                                                    {
                                                        treeSpriteAdv.ToggleNodeSelection(found.m_TreeNodeAdv, false);
                                                    }
                                                    else
                                                    {
                                                        treeSpriteAdv.SelectedNode = found.m_TreeNodeAdv;
                                                    }

                                                    found.m_TreeNodeAdv.EnsureVisible();
                                                    treeSpriteAdv.Refresh();
                                                }
                                            }
                                            break;
                                        }
                                }
                                break;
                            case eTools.Pan:
                                {
                                    // Pan only resets the tool to None; no entity edit has to be
                                    // ended.
                                    ChangeEditTool(eTools.None);
                                    break;
                                }
                        }
                        // These resets run on every left release. bDragging and lastMousePos
                        // return to their idle values, and EndAction closes the undo step opened
                        // at press time.
                        bDragging = false;
                        lastMousePos = Point.Empty;
                        Sprite.urManager.EndAction();
                        break;
                    }
                case MouseButtons.Middle:
                    // A middle release clears lastMousePos and lets
                    // SetPictureBoxCursorByScreenLocation choose a cursor for the raw point. No
                    // undo action is closed here.
                    lastMousePos = Point.Empty;
                    SetPictureBoxCursorByScreenLocation(p);
                    break;

            }

            // One repaint covers every release branch.
            pictureBoxBackBuffer.Refresh();
        }
        #endregion

        #region Key Events
        /// <summary>
        /// Keyboard shortcuts for the editor: Escape repaints, W toggles the wand and Space centers
        /// the selection. W and Space are ignored while the property grid has focus, so typing
        /// those characters into a grid value does not trigger them.
        /// </summary>
        private void ChildSprite_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Escape:
                    pictureBoxBackBuffer.Refresh();
                    break;
                case Keys.W:
                    {
                        if (!propertyGrid.Focused)
                        {
                            // The toolbar button's Checked state is flipped first and the tool
                            // follows it, so the key and the button stay in step. Pressing W twice
                            // returns the tool to None.
                            tsbWand.Checked = !tsbWand.Checked;
                            if (tsbWand.Checked)
                            {
                                ChangeEditTool(eTools.Wand);
                            }
                            else
                            {
                                ChangeEditTool(eTools.None);
                            }
                            pictureBoxBackBuffer.Refresh();
                        }
                    }
                    break;
                case Keys.Space:
                    {
                        if (!propertyGrid.Focused)
                        {
                            CenterEntity();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Scrolls the canvas so that the selected entity's transformed bounding box is centered at
        /// the current zoom. With nothing selected, it does nothing.
        /// </summary>
        private void CenterEntity()
        {
            if (Sprite.selectedItem != null)
            {
                EntityUI entity = Sprite.selectedItem;
                int ww = pictureBoxBackBuffer.Width;
                int wh = pictureBoxBackBuffer.Height;

                RectangleF r = Sprite.selectedItem.GetBBoxWithTransforms();
                // w and h hold the box's X and Y position, not its size; bw and bh hold its width
                // and height.
                float w = r.X, h = r.Y, bw = r.Width, bh = r.Height;

                float zoom = pictureBoxBackBuffer.Zoom;
                // The scroll offset is half the free space minus the scaled box origin. For
                // example, with a width of 800, a box 100 wide at X 10 and zoom 2, x = (800 - 200)
                // / 2 - 20 = 280. A box larger than the view gives a negative half-space term.
                int x = (int)((ww - (bw * zoom)) / 2 - (w * zoom));
                int y = (int)((wh - (bh * zoom)) / 2 - (h * zoom));
                // The scroll values are in zoomed pixels, as the formula shows, and are truncated
                // to int.
                pictureBoxBackBuffer.ScrollX = x;
                pictureBoxBackBuffer.ScrollY = y;
                pictureBoxBackBuffer.Refresh();
            }
        }
        #endregion

        #region tree events
        private void whereIsUsedItem_Click(object sender, EventArgs e)
        {
            // The tree node to jump to travels in the clicked menu item's Tag, which
            // cmsTreeView_Opening set when it built the "where is used" list.
            Aga.Controls.Tree.TreeNodeAdv node = ((sender as ToolStripMenuItem).Tag as Aga.Controls.Tree.TreeNodeAdv);
            treeSpriteAdv.SelectedNode = node;
            node.EnsureVisible();
        }
        private void cmsTreeView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // check if we clicked an item.
            Point p = treeSpriteAdv.PointToClient(Control.MousePosition);

            // GetNodeAt needs client coordinates, so the screen mouse position is converted first.
            // Empty space returns null, and the final else then cancels the menu.
            Aga.Controls.Tree.TreeNodeAdv node = treeSpriteAdv.GetNodeAt(p.X, p.Y);
            // These two items are hidden on every open and shown again only for module or frame
            // nodes.
            createAFrameForEachModuleToolStripMenuItem.Visible = false;
            exportAsPNGsToolStripMenuItem.Visible = false;
            if (node != null)
            {
                EntityUI entity = Sprite.GetEntity(node);
                e.Cancel = false;
                // The node under the pointer, not the tree's current selection, is stored in
                // cmsTreeView.Tag. goToLinkedEntityToolStripMenuItem_Click reads it from there.
                cmsTreeView.Tag = node;
                switch (Sprite.GetEntityType(node))
                {
                    case eTreeRootType.Module:
                        exportAsPNGsToolStripMenuItem.Visible = true;
                        createAFrameForEachModuleToolStripMenuItem.Visible = true;
                        whereIsIusedToolStripMenuItem.Visible = true;
                        // The submenu is cleared and rebuilt on every open. Every frame's module
                        // links are scanned, and each one whose ModuleID equals the module's Id
                        // adds an item; a module used three times across two frames gives three
                        // items.
                        whereIsIusedToolStripMenuItem.DropDownItems.Clear();
                        foreach (FrameUI frame in this.Sprite.Frames.Items)
                        {
                            foreach (ModuleLinkUI modulelink in frame.Items)
                            {
                                if (modulelink.ModuleID == entity.Id)
                                {
                                    ToolStripMenuItem item = new ToolStripMenuItem();
                                    item.Text = modulelink.Name;
                                    item.Image = modulelink.Icon;
                                    // Each new item gets its own click handler and carries its
                                    // link's node in Tag. The previous items are dropped by the
                                    // Clear above.
                                    item.Click += new EventHandler(whereIsUsedItem_Click);
                                    item.Tag = modulelink.m_TreeNodeAdv;
                                    whereIsIusedToolStripMenuItem.DropDownItems.Add(item);
                                }
                            }
                        }
                        break;
                    case eTreeRootType.Frame:
                        exportAsPNGsToolStripMenuItem.Visible = true;
                        whereIsIusedToolStripMenuItem.Visible = true;
                        whereIsIusedToolStripMenuItem.DropDownItems.Clear();
                        // For a frame, the same scan runs over every animation's frame links,
                        // matching FrameID to the frame's Id.
                        foreach (AnimationUI frame in this.Sprite.Animations.Items)
                        {
                            foreach (FrameLinkUI frameLink in frame.Items)
                            {
                                if (frameLink.FrameID == entity.Id)
                                {
                                    ToolStripMenuItem item = new ToolStripMenuItem();
                                    item.Text = frameLink.Name;
                                    item.Image = frameLink.Icon;
                                    item.Click += new EventHandler(whereIsUsedItem_Click);
                                    item.Tag = frameLink.m_TreeNodeAdv;
                                    whereIsIusedToolStripMenuItem.DropDownItems.Add(item);
                                }
                            }
                        }
                        break;
                    default:
                        // For any other type the submenu is hidden and emptied, so it holds no
                        // items left over from an earlier open.
                        whereIsIusedToolStripMenuItem.Visible = false;
                        whereIsIusedToolStripMenuItem.DropDownItems.Clear();
                        break;
                }

                // Link nodes get the navigation entries. revealInThumbViewToolStripMenuItem keeps
                // its own copy of the node in Tag, which is set to null for other types.
                switch (Sprite.GetEntityType(node))
                {
                    case eTreeRootType.ModuleLink:
                    case eTreeRootType.FrameLink:
                        goToLinkedEntityToolStripMenuItem.Visible = true;
                        revealInThumbViewToolStripMenuItem.Visible = true;
                        revealInThumbViewToolStripMenuItem.Tag = node;
                        break;
                    default:
                        goToLinkedEntityToolStripMenuItem.Visible = false;
                        revealInThumbViewToolStripMenuItem.Visible = false;
                        revealInThumbViewToolStripMenuItem.Tag = null;
                        break;
                }

                // Editing commands are enabled by level. The sprite root allows none, the four
                // group nodes allow only Add, and any other node allows all six.
                switch (Sprite.GetEntityType(node))
                {
                    case eTreeRootType.Sprite:
                        tsmiTreeViewAddNew.Enabled = false;
                        tsmiTreeViewInsertItem.Enabled = false;
                        tsmiTreeViewClone.Enabled = false;
                        tsmiTreeViewDelete.Enabled = false;
                        tsmiTreeViewMoveUp.Enabled = false;
                        tsmiTreeViewMoveDown.Enabled = false;
                        break;
                    case eTreeRootType.Modules:
                    case eTreeRootType.Frames:
                    case eTreeRootType.Animations:
                    case eTreeRootType.Images:
                        tsmiTreeViewAddNew.Enabled = true;
                        tsmiTreeViewInsertItem.Enabled = false;
                        tsmiTreeViewClone.Enabled = false;
                        tsmiTreeViewDelete.Enabled = false;
                        tsmiTreeViewMoveUp.Enabled = false;
                        tsmiTreeViewMoveDown.Enabled = false;
                        break;
                    default:
                        tsmiTreeViewAddNew.Enabled = true;
                        tsmiTreeViewInsertItem.Enabled = true;
                        tsmiTreeViewClone.Enabled = true;
                        tsmiTreeViewDelete.Enabled = true;
                        tsmiTreeViewMoveUp.Enabled = true;
                        tsmiTreeViewMoveDown.Enabled = true;
                        break;
                }
            }
            else e.Cancel = true;
        }


        private void centerEntityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CenterEntity();
        }
        /// <summary>
        /// Follows a link node to the entity it points at. A module link's m_ModuleUI, or a frame
        /// link's m_FrameUI, becomes the tree selection and is scrolled into view; other node types
        /// do nothing.
        /// </summary>
        private void GoToLinkedEntity(Aga.Controls.Tree.TreeNodeAdv node)
        {
            switch (Sprite.GetEntityType(node))
            {
                case eTreeRootType.ModuleLink:
                    {
                        ModuleLinkUI ml = Sprite.GetEntity(node) as ModuleLinkUI;
                        treeSpriteAdv.SelectedNode = ml.m_ModuleUI.m_TreeNodeAdv;
                        ml.m_ModuleUI.m_TreeNodeAdv.EnsureVisible();
                        break;
                    }
                case eTreeRootType.FrameLink:
                    {
                        FrameLinkUI ml = Sprite.GetEntity(node) as FrameLinkUI;
                        treeSpriteAdv.SelectedNode = ml.m_FrameUI.m_TreeNodeAdv;
                        ml.m_FrameUI.m_TreeNodeAdv.EnsureVisible();
                        break;
                    }
            }
        }

        private void revealInThumbViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The node comes from this item's own Tag, which the opening handler sets only for
            // link nodes, the only nodes for which it shows this item. The linked module or
            // frame's thumbnail is then scrolled into view by its Index.
            Aga.Controls.Tree.TreeNodeAdv node = revealInThumbViewToolStripMenuItem.Tag as Aga.Controls.Tree.TreeNodeAdv;
            EntityUI entity = this.Sprite.GetEntity(node);
            switch (entity.EntityType)
            {
                case eTreeRootType.ModuleLink:
                    {
                        ModuleLinkUI ml = entity as ModuleLinkUI;
                        Sprite.Modules.EnsureThumbVisible(ml.m_ModuleUI.Index);
                        break;
                    }
                case eTreeRootType.FrameLink:
                    {
                        FrameLinkUI ml = entity as FrameLinkUI;
                        Sprite.Frames.EnsureThumbVisible(ml.m_FrameUI.Index);
                        break;
                    }
            }
        }

        private void goToLinkedEntityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The node is the one under the pointer when the menu opened, read back from
            // cmsTreeView.Tag.
            GoToLinkedEntity(cmsTreeView.Tag as Aga.Controls.Tree.TreeNodeAdv);
        }

        /// <summary>
        /// The four "go to" buttons only scroll the matching group node into view; they do not
        /// change the selection.
        /// </summary>
        private void tsbGoToModules_Click(object sender, EventArgs e)
        {
            Sprite.Modules.m_TreeNodeAdv.EnsureVisible();
        }

        private void tsbGoToFrames_Click(object sender, EventArgs e)
        {
            Sprite.Frames.m_TreeNodeAdv.EnsureVisible();
        }

        private void tsbGoToAnimations_Click(object sender, EventArgs e)
        {
            Sprite.Animations.m_TreeNodeAdv.EnsureVisible();
        }

        private void tsbGoToImages_Click(object sender, EventArgs e)
        {
            Sprite.SpriteImages.m_TreeNodeAdv.EnsureVisible();
        }
        /// <summary>
        /// The context-menu commands delegate to the matching toolbar handlers, passing their own
        /// sender and event args, so the menu and the toolbar share one implementation.
        /// </summary>
        private void tsmiTreeViewAddNew_Click(object sender, EventArgs e)
        {
            tsbAdd_Click(sender, e);
        }

        private void tsmiTreeViewInsertItem_Click(object sender, EventArgs e)
        {
            tsbInsert_Click(sender, e);
        }

        private void tsmiTreeViewClone_Click(object sender, EventArgs e)
        {
            tsbClone_Click(sender, e);
        }

        private void tsmiTreeViewDelete_Click(object sender, EventArgs e)
        {
            tsbDelete_Click(sender, e);
        }

        private void tsmiTreeViewMoveUp_Click(object sender, EventArgs e)
        {
            tsbUp_Click(sender, e);
        }

        private void tsmiTreeViewMoveDown_Click(object sender, EventArgs e)
        {
            tsbDown_Click(sender, e);
        }


        /// <summary>
        /// Collects the selected tree nodes that are modules, in the order SelectedNodes yields
        /// them; any other selected node is skipped. An empty list still reaches
        /// GenerateFramesFromModules, which then opens and closes an empty action.
        /// </summary>
        private void createAFrameForEachModuleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<ModuleUI> moduleList = new List<ModuleUI>();
            foreach (Aga.Controls.Tree.TreeNodeAdv node in treeSpriteAdv.SelectedNodes)
            {
                EntityUI entity = Sprite.GetEntity(node);
                if (entity.EntityType == eTreeRootType.Module)
                {
                    moduleList.Add(entity as ModuleUI);
                }
            }
            GenerateFramesFromModules(moduleList);
        }

        private void GenerateFramesFromModules(List<ModuleUI> list)
        {
            // The outer action wraps the whole batch, so every frame and link created in the loop
            // falls within one BeginAction/EndAction pair.
            Sprite.urManager.BeginAction("Generate Frames from Module");
            FrameUI frame;
            foreach (ModuleUI module in list)
            {
                // Frames.Count is read again on each pass, so each new frame receives the count as
                // it stands after the previous module's frame was generated.
                frame = Sprite.GenerateFrame(Sprite.Frames.Count);

                // PushActionByObject and PopAction enclose the link creation with the new frame,
                // nested inside the outer action. The link is placed at the frame's current Count.
                Sprite.urManager.PushActionByObject(frame);
                Sprite.GenerateModuleLink(frame, module, frame.Count);
                Sprite.urManager.PopAction();
            }
            Sprite.urManager.EndAction();
            pictureBoxBackBuffer.Refresh();
            propertyGrid.Refresh();
        }
        private void exportAsPNGsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The export dialog receives Sprite.selectedItems, the current sprite selection,
            // rather than the node under the pointer stored in cmsTreeView.Tag.
            export.EntityList = Sprite.selectedItems;
            export.ShowDialog();
        }
        #endregion



        #region Toolstrip Events
        /// <summary>
        /// Adds an entity that fits the selected tree type inside one undo action. A group node or
        /// container gets a new child, and a selected link gets a sibling in its parent. Each
        /// generator is given the target's current Count as the position.
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            eTreeRootType type = this.Sprite.GetSelectedEntityType();
            Sprite.urManager.BeginAction("New Entity");
            EntityUI entity = null;
            switch (type)
            {

                case eTreeRootType.Modules:
                case eTreeRootType.Module:
                    entity = Sprite.GenerateModule(Sprite.Modules.Count);
                    break;

                case eTreeRootType.ModuleLink:
                    {
                        // With a module link selected, the new link goes into that link's parent
                        // frame, found through the selected tree node's Parent.
                        FrameUI f = Sprite.GetEntity(treeSpriteAdv.SelectedNode.Parent) as FrameUI;
                        entity = Sprite.GenerateModuleLink(f, f.Count);
                        break;
                    }
                case eTreeRootType.Frames:
                    entity = Sprite.GenerateFrame(Sprite.Frames.Count);
                    break;

                case eTreeRootType.Frame:
                    {
                        // The selected frame is looked up twice, once for the target and once for
                        // its Count, which is used as the position of the new module link.
                        entity = Sprite.GenerateModuleLink(Sprite.GetEntity(treeSpriteAdv.SelectedNode) as FrameUI,
                            (Sprite.GetEntity(treeSpriteAdv.SelectedNode) as FrameUI).Count);
                        break;
                    }
                case eTreeRootType.FrameLink:
                    {
                        AnimationUI a = Sprite.GetEntity(treeSpriteAdv.SelectedNode.Parent) as AnimationUI;
                        entity = Sprite.GenerateFrameLink(a, a.Count);
                        break;
                    }
                case eTreeRootType.Animations:
                    entity = Sprite.GenerateAnimation(Sprite.Animations.Count);
                    break;

                case eTreeRootType.Animation:
                    {
                        AnimationUI a = Sprite.GetEntity(treeSpriteAdv.SelectedNode) as AnimationUI;
                        entity = Sprite.GenerateFrameLink(a, a.Count);
                        break;
                    }

                case eTreeRootType.Images:
                case eTreeRootType.Image:
                    {
                        // Images are added through tsbAddImage_Click. entity stays null, so this
                        // handler leaves the tree selection alone.
                        tsbAddImage_Click(this, new EventArgs());
                        break;
                    }
            }
            // Only a created entity becomes the tree selection. An unmatched type leaves entity
            // null and closes an empty undo action.
            if (entity != null)
            {
                this.treeSpriteAdv.SelectedNode = entity.m_TreeNodeAdv;
            }

            Sprite.urManager.EndAction();
            pictureBoxBackBuffer.Refresh();
            propertyGrid.Refresh();
        }
        #endregion

        /// <summary>
        /// Records a property-grid edit as an undo action. It relies on selectedGridItem,
        /// selectedObjects and selectedObjectsValues being filled before the edit. After recording,
        /// it clears them and raises the selection handler again so that they are captured anew.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Sprite.GetSelectedEntityType();
            pictureBoxBackBuffer.Refresh();
            treeSpriteAdv.Refresh();
            // The undo action is named after the grid row's label.
            Sprite.urManager.BeginAction(selectedGridItem.Label);
            // selectedObjects and selectedObjectsValues are parallel arrays: index i pairs an
            // edited object with its value before the edit. Only changed objects are recorded;
            // with three objects, one of which already held the new value, two entries are added.
            for (int i = 0; i < selectedObjects.Length; i++)
            {
                Type t = selectedObjects[i].GetType();
                // The property is looked up by name on each object's runtime type, so
                // multi-selected objects of different classes each use their own PropertyInfo.
                System.Reflection.PropertyInfo prop = t.GetProperty(selectedGridItem.PropertyDescriptor.Name);
                object newprop = prop.GetValue(selectedObjects[i], null);
                if (!newprop.Equals(selectedObjectsValues[i]))
                {
                    // AddEntryPI receives the pre-edit value from the snapshot, while the new
                    // value stays on the object.
                    Sprite.urManager.CurrentAction.AddEntryPI(selectedObjects[i], prop,
                        selectedObjectsValues[i]);
                }
            }
            Sprite.urManager.EndAction();

            // The snapshot is cleared so it cannot be used for a later edit.
            selectedGridItem = null;
            selectedObjects = null;
            selectedObjectsValues = null;
            propertyGrid.Refresh();
            propertyGrid_SelectedGridItemChanged(propertyGrid, new SelectedGridItemChangedEventArgs(null, propertyGrid.SelectedGridItem)); // Mono's Refresh selects a row without raising the event

        }

    }
}
