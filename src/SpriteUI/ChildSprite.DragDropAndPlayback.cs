/*
 * Handles drag-and-drop inside the sprite tree, the animation playback and frame-rate controls,
 * and a few module menu commands. While the mouse moves, treeSprite_DragOver works out an effect
 * from the pair (type of the selected entities, type of the node under the pointer), draws a
 * two-pixel insertion bar, scrolls the tree, and stores the bar's position and node in the
 * prevDropLocation and prevNode fields. On release, treeSprite_DragDrop reads the same pair plus
 * prevDropLocation, so where items land depends on the last DragOver for that node. The frame-rate
 * items, text box and drop-down all keep timerAnimation.Interval at 1000 / fps, and timer_Tick
 * advances the selected animations while Play is checked.
 */
namespace GameWizard.SpriteUI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Aga.Controls.Tree;
    public partial class ChildSprite
    {
        /// <summary>
        /// Carries out a drop on the sprite tree by matching the selected entity type against the
        /// type of the node under the pointer. With Ctrl held, it clones items of the same kind
        /// next to the target. Without Ctrl, it hands same-kind drops to OnDragMoveItems. Modules
        /// dropped on a frame or module link become module links, and frames dropped on an
        /// animation or frame link become frame links. Inserted positions come from
        /// prevDropLocation, which DragOver set. Any pair the switch does not list sets the effect
        /// to None and changes nothing.
        /// </summary>
        private void treeSprite_DragDrop( object sender, DragEventArgs e )
        {
            // e.X and e.Y are screen coordinates, so they are converted to the tree's client space
            // before hit-testing.
            Point pt = treeSpriteAdv.PointToClient( new Point( e.X, e.Y ) );
            // Null when the pointer is over empty space below or beside the nodes; that case only
            // clears the drag state in the else branch.
            TreeNodeAdv nodeAdv = treeSpriteAdv.GetNodeAt( pt.X, pt.Y );
            if ( nodeAdv != null )
            {
                // Copy
                List<TreeNodeAdv> copySelectedNodes = new List<TreeNodeAdv>();
                // A snapshot of the selection, taken before any node is generated, because
                // treeSpriteAdv.SelectNodes further down replaces the tree's selection.
                foreach ( TreeNodeAdv nd in treeSpriteAdv.SelectedNodes )
                {
                    copySelectedNodes.Add( nd );
                }
                // Collects every node created by this drop so they can be selected together and
                // collapsed at the end.
                List<TreeNodeAdv> copiedNodes = new List<TreeNodeAdv>();

                // get the type of data to be processed
                eTreeRootType syncType = Sprite.GetSelectedEntityType();
                // The target type is taken from the hovered node itself, while the source type
                // comes from Sprite's current selection, so mixed selections are classified
                // however GetSelectedEntityType decides.
                eTreeRootType droppedFiledType = Sprite.GetEntityType( nodeAdv );

                // Selected EntityType(syncType)
                switch ( syncType )
                {
                    // Source is one or more modules.
                    case eTreeRootType.Module:
                        {
                            switch ( droppedFiledType )
                            {
                                case eTreeRootType.Module:
                                    // The Ctrl state is read again at drop time rather than taken
                                    // from DragOver's effect, so releasing Ctrl just before
                                    // dropping turns a clone into a move.
                                    if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                    {
                                        // Every BeginAction in this method is paired with an
                                        // EndAction on the same path, so all items generated by
                                        // one drop sit under a single named action on
                                        // Sprite.urManager.
                                        Sprite.urManager.BeginAction( "Clone Modules" );
                                        // Clones are generated in the order TreeComp gives, not in
                                        // the order the nodes were clicked.
                                        copySelectedNodes.Sort( TreeComp );
                                        // Only Above, Below and Inner do anything here; with
                                        // Unknown, nothing is generated but the empty list is
                                        // still selected and the action still closed.
                                        switch ( prevDropLocation )
                                        {
                                            case DropLocation.Above:
                                                // Every clone is passed nodeAdv.Index, which is read
                                                // again on each pass; if an insertion before the
                                                // target pushes it down by one, the next clone lands
                                                // just after the previous one.
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    ModuleUI module = Sprite.GetEntity( copySelectedNodes[ i ] ) as ModuleUI;
                                                    TreeNodeAdv addedNode = Sprite.GenerateModule( module, nodeAdv.Index ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                            case DropLocation.Below:
                                            case DropLocation.Inner:
                                                // Inner is treated like Below for modules, since a
                                                // module has no children to drop into.
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    ModuleUI module = Sprite.GetEntity( copySelectedNodes[ i ] ) as ModuleUI;
                                                    // Consecutive slots after the target: a target at
                                                    // index 5 with three clones gives indices 6, 7 and
                                                    // 8.
                                                    TreeNodeAdv addedNode = Sprite.GenerateModule( module, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                        }
                                        // The new nodes become the selection, so the property grid
                                        // and preview show the clones rather than the originals.
                                        treeSpriteAdv.SelectNodes( copiedNodes );
                                        Sprite.urManager.EndAction();
                                    }
                                    else // move
                                    {
                                        // A plain drop of modules on a module reorders them; the
                                        // move and its undo handling live in OnDragMoveItems.
                                        OnDragMoveItems( nodeAdv );
                                    }
                                    break;

                                // Target is an existing module link, so the new links are inserted
                                // into that link's parent frame, next to the target.
                                case eTreeRootType.ModuleLink:
                                    // when modules dragged to a frameLink, regenerate modulelink based on the destination target
                                    Sprite.urManager.BeginAction( "Add modules to frame" );
                                    // The frame is the target link's parent node; the modules are
                                    // turned into links there and not moved.
                                    FrameUI frame = Sprite.GetEntity( nodeAdv.Parent ) as FrameUI;
                                    switch ( prevDropLocation )
                                    {
                                        case DropLocation.Above:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Above keeps passing the target's current index, as
                                                // in the module-clone case.
                                                TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, Sprite.GetEntity( node ) as ModuleUI, nodeAdv.Index ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                        case DropLocation.Below:
                                        case DropLocation.Inner:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Below and Inner put link i at target index + 1 +
                                                // i, so a target at index 2 with two modules gives 3
                                                // and 4.
                                                TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, Sprite.GetEntity( node ) as ModuleUI, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                    }
                                    treeSpriteAdv.SelectNodes( copiedNodes );
                                    Sprite.urManager.EndAction();
                                    break;

                                // Target is a frame node, so the links become children of that
                                // frame.
                                case eTreeRootType.Frame:
                                    // when modules dragged to a frame, generate a modulelink
                                    Sprite.urManager.BeginAction( "Add modules to frame" );
                                    // Reuses the frame variable declared in the ModuleLink case
                                    // above; C# scopes it to the whole switch block.
                                    frame = Sprite.GetEntity( nodeAdv ) as FrameUI;
                                    switch ( prevDropLocation )
                                    {
                                        case DropLocation.Above:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Above on a frame means the start of its children:
                                                // modules go to 0, 1, 2 in selection order.
                                                TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, Sprite.GetEntity( node ) as ModuleUI, i ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                        case DropLocation.Below:
                                        case DropLocation.Inner:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Below or Inner on a frame appends; frame.Count is
                                                // read again after each insertion, so the links stay
                                                // in selection order at the end.
                                                TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, Sprite.GetEntity( node ) as ModuleUI, frame.Count ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                    }
                                    treeSpriteAdv.SelectNodes( copiedNodes );
                                    Sprite.urManager.EndAction();
                                    break;

                                // A module dropped on a frame link, animation or image is refused.
                                default:
                                    // Source is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Source is one or more module links.
                    case eTreeRootType.ModuleLink:
                        {
                            FrameUI frame;
                            switch ( droppedFiledType )
                            {
                                case eTreeRootType.ModuleLink:
                                    // Besides Ctrl, a Copy effect also clones; DragOver sets Copy
                                    // whenever the target link has a different parent from the
                                    // selected link, so a drop into another frame always copies.
                                    if ( ( ModifierKeys & Keys.Control ) != 0 || e.Effect == DragDropEffects.Copy )
                                    {
                                        Sprite.urManager.BeginAction( "Clone ModuleLinks" );
                                        // Only the first selected node's parent is compared; when
                                        // the parents match, both branches give the same frame,
                                        // the one that owns the target.
                                        if ( nodeAdv.Parent == treeSpriteAdv.SelectedNode.Parent )
                                        {
                                            // reorder modulelinks in same frame
                                            frame = Sprite.GetEntity( treeSpriteAdv.SelectedNode.Parent ) as FrameUI;
                                        }
                                        else
                                        {
                                            // reAdd modulelinks to other frame
                                            frame = Sprite.GetEntity( nodeAdv.Parent ) as FrameUI;
                                        }
                                        // Sorted with TreeComp before cloning so the copies follow
                                        // that comparer's order.
                                        copySelectedNodes.Sort( TreeComp );
                                        switch ( prevDropLocation )
                                        {
                                            case DropLocation.Above:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    ModuleLinkUI module = Sprite.GetEntity( copySelectedNodes[ i ] ) as ModuleLinkUI;
                                                    // Each copy is built from an existing module link,
                                                    // and the target frame is the one picked above.
                                                    TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, module, nodeAdv.Index ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                            case DropLocation.Below:
                                            case DropLocation.Inner:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    ModuleLinkUI module = Sprite.GetEntity( copySelectedNodes[ i ] ) as ModuleLinkUI;
                                                    // Below or Inner: copy i goes to target index + 1 +
                                                    // i, e.g. 4, 5, 6 for a target at 3.
                                                    TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, module, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                        }
                                        treeSpriteAdv.SelectNodes( copiedNodes );
                                        Sprite.urManager.EndAction();
                                    }
                                    else // move
                                    {
                                        OnDragMoveItems( nodeAdv );
                                    }
                                    break;
                                // Module links dropped on a frame header are copied into that
                                // frame, whichever frame they came from.
                                case eTreeRootType.Frame:
                                    frame = Sprite.GetEntity( nodeAdv ) as FrameUI;
                                    Sprite.urManager.BeginAction( "Add ModuleLinks to frame" );
                                    copySelectedNodes.Sort( TreeComp );
                                    switch ( prevDropLocation )
                                    {
                                        case DropLocation.Above:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                ModuleLinkUI modulelink = Sprite.GetEntity( copySelectedNodes[ i ] ) as ModuleLinkUI;
                                                // Above puts the copies first in the frame, at 0, 1,
                                                // 2 in sorted order.
                                                TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, modulelink, i ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                        case DropLocation.Below:
                                        case DropLocation.Inner:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                ModuleLinkUI modulelink = Sprite.GetEntity( copySelectedNodes[ i ] ) as ModuleLinkUI;
                                                // Below or Inner appends each copy at the frame's
                                                // current end.
                                                TreeNodeAdv addedNode = Sprite.GenerateModuleLink( frame, modulelink, frame.Count ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                    }
                                    treeSpriteAdv.SelectNodes( copiedNodes );
                                    Sprite.urManager.EndAction();
                                    break;
                                default:
                                    // Source is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Source is one or more frames; these cases mirror the module ones one level
                    // up, with animations in place of frames.
                    case eTreeRootType.Frame:
                        {
                            switch ( droppedFiledType )
                            {
                                case eTreeRootType.Frame:
                                    // Same rule as modules: Ctrl clones frames, otherwise
                                    // OnDragMoveItems reorders them.
                                    if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                    {
                                        Sprite.urManager.BeginAction( "Clone frames" );
                                        copySelectedNodes.Sort( TreeComp );
                                        switch ( prevDropLocation )
                                        {
                                            case DropLocation.Above:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    FrameUI srcFrame = Sprite.GetEntity( copySelectedNodes[ i ] ) as FrameUI;
                                                    // Each clone of a frame is generated from the source
                                                    // frame and placed at the target's current index.
                                                    TreeNodeAdv addedNode = Sprite.GenerateFrame( srcFrame, nodeAdv.Index ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                            case DropLocation.Below:
                                            case DropLocation.Inner:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    FrameUI srcFrame = Sprite.GetEntity( copySelectedNodes[ i ] ) as FrameUI;
                                                    // Clones after the target: target index 1 and two
                                                    // frames gives 2 and 3.
                                                    TreeNodeAdv addedNode = Sprite.GenerateFrame( srcFrame, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                        }
                                        treeSpriteAdv.SelectNodes( copiedNodes );
                                        Sprite.urManager.EndAction();
                                    }
                                    else // regular move (drag-drop)
                                    {
                                        OnDragMoveItems( nodeAdv );
                                    }
                                    break;
                                // Frames dropped on a frame link become new links in the animation
                                // that owns that link.
                                case eTreeRootType.FrameLink:
                                    // when frames dragged to a framelink, regenerate framelink based on the destination target
                                    Sprite.urManager.BeginAction( "Add frames to animation" );
                                    // The animation is the parent of the target link node.
                                    AnimationUI animation = Sprite.GetEntity( nodeAdv.Parent ) as AnimationUI;
                                    switch ( prevDropLocation )
                                    {
                                        case DropLocation.Above:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Above keeps passing the target link's current
                                                // index for each new link.
                                                TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, Sprite.GetEntity( node ) as FrameUI, nodeAdv.Index ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                        case DropLocation.Below:
                                        case DropLocation.Inner:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Below or Inner: link i goes to target index + 1 +
                                                // i.
                                                TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, Sprite.GetEntity( node ) as FrameUI, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                    }
                                    treeSpriteAdv.SelectNodes( copiedNodes );
                                    Sprite.urManager.EndAction();
                                    break;
                                // Frames dropped on an animation become frame links inside it.
                                case eTreeRootType.Animation:
                                    // when frames dragged to an animation, generate a framelink
                                    Sprite.urManager.BeginAction( "Add frames to animation" );
                                    animation = Sprite.GetEntity( nodeAdv ) as AnimationUI;
                                    switch ( prevDropLocation )
                                    {
                                        case DropLocation.Above:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Above puts the links first in the animation, at 0,
                                                // 1, 2.
                                                TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, Sprite.GetEntity( node ) as FrameUI, i ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                        case DropLocation.Below:
                                        case DropLocation.Inner:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                TreeNodeAdv node = copySelectedNodes[ i ];
                                                // Below or Inner appends; animation.Count grows by
                                                // one per pass, so selection order is kept.
                                                TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, Sprite.GetEntity( node ) as FrameUI, animation.Count ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                    }
                                    treeSpriteAdv.SelectNodes( copiedNodes );
                                    Sprite.urManager.EndAction();
                                    break;

                                default:
                                    // Source is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Source is one or more frame links; both locals are shared by the cases
                    // below.
                    case eTreeRootType.FrameLink:
                        {
                            FrameUI frame; AnimationUI animation;
                            switch ( droppedFiledType )
                            {
                                case eTreeRootType.FrameLink:
                                    // As with module links, a Copy effect from DragOver means a
                                    // different parent animation and forces a copy even without
                                    // Ctrl.
                                    if ( ( ModifierKeys & Keys.Control ) != 0 || e.Effect == DragDropEffects.Copy )
                                    {
                                        // The owning animation is looked up before the action
                                        // begins; when the parents match, both branches give the
                                        // same animation.
                                        if ( nodeAdv.Parent == treeSpriteAdv.SelectedNode.Parent )
                                        {
                                            // reorder framelinks in same animation
                                            animation = Sprite.GetEntity( treeSpriteAdv.SelectedNode.Parent ) as AnimationUI;
                                        }
                                        else
                                        {
                                            // reAdd framelinks to other animation
                                            animation = Sprite.GetEntity( nodeAdv.Parent ) as AnimationUI;
                                        }
                                        // The label covers both same-animation copies and copies
                                        // into another animation.
                                        Sprite.urManager.BeginAction( "Clone FrameLinks" );
                                        copySelectedNodes.Sort( TreeComp );
                                        switch ( prevDropLocation )
                                        {
                                            case DropLocation.Above:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    FrameLinkUI framelink = Sprite.GetEntity( copySelectedNodes[ i ] ) as FrameLinkUI;
                                                    // Each copy is built from a frame link, so it refers
                                                    // to the same frame as the source link.
                                                    TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, framelink, nodeAdv.Index ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                            case DropLocation.Below:
                                            case DropLocation.Inner:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    FrameLinkUI framelink = Sprite.GetEntity( copySelectedNodes[ i ] ) as FrameLinkUI;
                                                    // Below or Inner: copy i goes to target index + 1 +
                                                    // i.
                                                    TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, framelink, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                        }
                                        treeSpriteAdv.SelectNodes( copiedNodes );
                                        Sprite.urManager.EndAction();
                                    }
                                    else // move
                                    {
                                        OnDragMoveItems( nodeAdv );
                                    }
                                    break;

                                // Frame links dropped on an animation header are copied into that
                                // animation.
                                case eTreeRootType.Animation:
                                    frame = Sprite.GetEntity( nodeAdv ) as FrameUI;
                                    Sprite.urManager.BeginAction( "Add FrameLinks to animation" );
                                    copySelectedNodes.Sort( TreeComp );
                                    // The animation to fill is the target node itself.
                                    animation = Sprite.GetEntity( nodeAdv ) as AnimationUI;
                                    switch ( prevDropLocation )
                                    {
                                        case DropLocation.Above:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                FrameLinkUI framelink = Sprite.GetEntity( copySelectedNodes[ i ] ) as FrameLinkUI;
                                                // Above puts the copies first in the animation, at
                                                // 0, 1, 2.
                                                TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, framelink, i ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                        case DropLocation.Below:
                                        case DropLocation.Inner:
                                            for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                            {
                                                FrameLinkUI framelink = Sprite.GetEntity( copySelectedNodes[ i ] ) as FrameLinkUI;
                                                // Below or Inner appends each copy at the
                                                // animation's current end.
                                                TreeNodeAdv addedNode = Sprite.GenerateFrameLink( animation, framelink, animation.Count ).m_TreeNodeAdv;
                                                copiedNodes.Add( addedNode );
                                            }
                                            break;
                                    }
                                    treeSpriteAdv.SelectNodes( copiedNodes );
                                    Sprite.urManager.EndAction();
                                    break;

                                default:
                                    // Source is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Source is one or more animations; they can only be cloned or reordered among
                    // animations.
                    case eTreeRootType.Animation:
                        {
                            switch ( droppedFiledType )
                            {
                                case eTreeRootType.Animation:
                                    // Ctrl clones animations; otherwise OnDragMoveItems reorders
                                    // them.
                                    if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                    {
                                        Sprite.urManager.BeginAction( "Clone animations" );
                                        copySelectedNodes.Sort( TreeComp );
                                        switch ( prevDropLocation )
                                        {
                                            case DropLocation.Above:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    AnimationUI srcAnimation = Sprite.GetEntity( copySelectedNodes[ i ] ) as AnimationUI;
                                                    // Each clone is generated from the source animation
                                                    // at the target's current index.
                                                    TreeNodeAdv addedNode = Sprite.GenerateAnimation( srcAnimation, nodeAdv.Index ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                            case DropLocation.Below:
                                            case DropLocation.Inner:
                                                for ( int i = 0; i < copySelectedNodes.Count; i++ )
                                                {
                                                    AnimationUI srcAnimation = Sprite.GetEntity( copySelectedNodes[ i ] ) as AnimationUI;
                                                    // Below or Inner: clone i goes to target index + 1 +
                                                    // i.
                                                    TreeNodeAdv addedNode = Sprite.GenerateAnimation( srcAnimation, nodeAdv.Index + 1 + i ).m_TreeNodeAdv;
                                                    copiedNodes.Add( addedNode );
                                                }
                                                break;
                                        }
                                        treeSpriteAdv.SelectNodes( copiedNodes );
                                        Sprite.urManager.EndAction();
                                    }
                                    else // regular move (drag-drop)
                                    {
                                        OnDragMoveItems( nodeAdv );
                                    }
                                    break;

                                default:
                                    // Source is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Images have no clone path: only an image dropped on an image is accepted,
                    // and it is always a move.
                    case eTreeRootType.Image:
                        {
                            switch ( droppedFiledType )
                            {
                                case eTreeRootType.Image:
                                    // The Ctrl key is not checked here, matching DragOver, which
                                    // always shows Move for image onto image.
                                    OnDragMoveItems( nodeAdv );
                                    break;

                                default:
                                    // Source is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Any source type not listed above is refused.
                    default:
                        // Source is not acceptable
                        e.Effect = DragDropEffects.None;
                        break;
                }
                // New nodes are collapsed so a cloned frame or animation does not open its whole
                // subtree in the tree.
                foreach ( TreeNodeAdv node in copiedNodes )
                {
                    node.Collapse();
                }
                // The tree, the back-buffer preview and the property grid are repainted in turn so
                // all three show the result.
                this.Refresh();
                pictureBoxBackBuffer.Refresh();
                propertyGrid.Refresh();
            }
            else
            {
                // No node under the pointer: the stored location is cleared so a later drop cannot
                // reuse a stale Above or Below.
                prevDropLocation = DropLocation.Unknown;
                e.Effect = DragDropEffects.None;
                // Repaints only if an insertion bar may still be showing, which is when a node was
                // hovered before.
                if ( prevNode != null )
                {
                    treeSpriteAdv.Refresh();
                }
                // nodeAdv is null here, so this clears prevNode.
                prevNode = nodeAdv;
            }
        }

        /// <summary>
        /// Runs as the pointer moves during a drag. It applies the same source and target table as
        /// DragDrop to pick Copy, Move or None, draws the insertion bar, scrolls the tree near the
        /// pointer, and stores prevDropLocation and prevNode for the next call and for the drop.
        /// </summary>
        private void treeSprite_DragOver( object sender, DragEventArgs e )
        {
            // Screen to client conversion, as in DragDrop; pt is also used for the Above or Below
            // test further down.
            Point pt = treeSpriteAdv.PointToClient( new Point( e.X, e.Y ) );
            TreeNodeAdv nodeAdv = treeSpriteAdv.GetNodeAt( pt.X, pt.Y );
            if ( nodeAdv != null )
            {
                // get the type of data to be processed
                eTreeRootType syncType = Sprite.GetSelectedEntityType();
                // Target type comes from the hovered node, source type from Sprite's current
                // selection.
                eTreeRootType droppedFiledType = Sprite.GetEntityType( nodeAdv );

                // Selected EntityType(syncType)
                switch ( syncType )
                {
                    // Modules: Ctrl on a module means clone, otherwise move. A module link or
                    // frame target always means copy, because new links are generated there.
                    case eTreeRootType.Module:
                        {
                            switch ( droppedFiledType )
                            {
                                // Destination EntityType(droppedFiledType)
                                case eTreeRootType.Module:
                                    // This is the effect shown during the drag; DragDrop checks
                                    // Ctrl again itself when the drop happens.
                                    if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                    {
                                        e.Effect = DragDropEffects.Copy;
                                    }
                                    else // regular move (drag-drop)
                                    {
                                        e.Effect = DragDropEffects.Move;
                                    }
                                    break;
                                // Dropping a module on a module link or a frame creates new module
                                // links, so the cursor shows Copy.
                                case eTreeRootType.ModuleLink:
                                    e.Effect = DragDropEffects.Copy;
                                    break;
                                case eTreeRootType.Frame:
                                    e.Effect = DragDropEffects.Copy;
                                    break;
                                default:
                                    // error
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Module links: within the same frame, Ctrl decides between copy and move;
                    // across frames, always copy.
                    case eTreeRootType.ModuleLink:
                        {
                            switch ( droppedFiledType )
                            {
                                // Destination EntityType(droppedFiledType
                                case eTreeRootType.ModuleLink:
                                    // Compares against the first selected node's parent only.
                                    if ( nodeAdv.Parent == treeSpriteAdv.SelectedNode.Parent )
                                    {
                                        if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                        {
                                            e.Effect = DragDropEffects.Copy;
                                        }
                                        else // regular move (drag-drop)
                                        {
                                            e.Effect = DragDropEffects.Move;
                                        }
                                    }
                                    else // different parent
                                    {
                                        // A link in another frame can only be copied there;
                                        // DragDrop treats this Copy effect like Ctrl.
                                        e.Effect = DragDropEffects.Copy;
                                    }
                                    break;

                                case eTreeRootType.Frame:
                                    e.Effect = DragDropEffects.Copy;
                                    break;

                                default:
                                    // Drop EntityType is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Frames follow the module rules, with frame links and animations as the
                    // targets that always copy.
                    case eTreeRootType.Frame:
                        {
                            switch ( droppedFiledType )
                            {
                                // Destination EntityType(droppedFiledType
                                case eTreeRootType.Frame:
                                    if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                    {
                                        e.Effect = DragDropEffects.Copy;
                                    }
                                    else // regular move (drag-drop)
                                    {
                                        e.Effect = DragDropEffects.Move;
                                    }
                                    break;

                                // Frames dropped on a frame link or animation become new frame
                                // links.
                                case eTreeRootType.FrameLink:
                                    e.Effect = DragDropEffects.Copy;
                                    break;

                                case eTreeRootType.Animation:
                                    e.Effect = DragDropEffects.Copy;
                                    break;

                                default:
                                    // Drop EntityType is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Frame links follow the module link rules, using the owning animation as the
                    // parent.
                    case eTreeRootType.FrameLink:
                        {
                            switch ( droppedFiledType )
                            {
                                // Destination EntityType(droppedFiledType
                                case eTreeRootType.FrameLink:
                                    // Same parent means a reorder or clone within one animation.
                                    if ( nodeAdv.Parent == treeSpriteAdv.SelectedNode.Parent )
                                    {
                                        if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                        {
                                            e.Effect = DragDropEffects.Copy;
                                        }
                                        else // regular move (drag-drop)
                                        {
                                            e.Effect = DragDropEffects.Move;
                                        }
                                    }
                                    else // different parent
                                    {
                                        e.Effect = DragDropEffects.Copy;
                                    }
                                    break;
                                case eTreeRootType.Animation:
                                    e.Effect = DragDropEffects.Copy;
                                    break;

                                default:
                                    // Drop EntityType is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Animations are only accepted on animations: Ctrl clones, otherwise move.
                    case eTreeRootType.Animation:
                        {
                            switch ( droppedFiledType )
                            {
                                // Destination EntityType(droppedFiledType
                                case eTreeRootType.Animation:
                                    if ( ( ModifierKeys & Keys.Control ) != 0 ) // Ctrl button pressed - clone
                                    {
                                        e.Effect = DragDropEffects.Copy;
                                    }
                                    else // regular move (drag-drop)
                                    {
                                        e.Effect = DragDropEffects.Move;
                                    }
                                    break;
                                default:
                                    // Drop EntityType is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Images can only be moved among images.
                    case eTreeRootType.Image:
                        {
                            switch ( droppedFiledType )
                            {
                                // Destination EntityType(droppedFiledType
                                case eTreeRootType.Image:
                                    // Move regardless of Ctrl, since DragDrop has no image clone
                                    // path.
                                    e.Effect = DragDropEffects.Move;
                                    break;

                                default:
                                    // Drop EntityType is not acceptable
                                    e.Effect = DragDropEffects.None;
                                    break;
                            }
                        }
                        break;

                    // Unknown source types get no drop effect.
                    default:
                        // Drop EntityType is not acceptable
                        e.Effect = DragDropEffects.None;
                        break;
                }

                // capture where the icon should go
                DropLocation loc = DropLocation.Unknown;
                Rectangle dragRect;

                // The hovered node's bounds give both the Above or Below test and where the bar is
                // drawn.
                dragRect = treeSpriteAdv.GetNodeBounds( nodeAdv );
                // Location is set only when the effect allows a drop; for None it stays Unknown
                // and no bar is drawn. This code produces only Above, Below or Unknown.
                switch ( e.Effect )
                {
                    case DragDropEffects.Move:
                        // The top 4 pixels of a row count as Above, the rest as Below: for a row
                        // with Top 40, pointer y 42 gives Above and y 50 gives Below.
                        if ( pt.Y < dragRect.Top + 4 )
                            loc = DropLocation.Above;
                        else
                            loc = DropLocation.Below;
                        break;
                    case DragDropEffects.Copy:
                        if ( pt.Y < dragRect.Top + 4 )
                            loc = DropLocation.Above;
                        else
                            loc = DropLocation.Below;
                        break;
                    default:
                        loc = DropLocation.Unknown;
                        break;
                }

                // The tree is repainted and the bar redrawn only when the location or the node
                // changes, not on every mouse move.
                if ( loc != prevDropLocation || nodeAdv != prevNode )
                {
                    // erase previous graphic hint
                    treeSpriteAdv.Refresh();
                    // create graphics
                    Graphics g;
                    // Drawing goes straight onto the control's surface, so the bar lasts only
                    // until the next repaint; the Refresh above is what removes the old one.
                    g = treeSpriteAdv.CreateGraphics();
                    // draw line
                    if ( loc == DropLocation.Above )
                    {
                        // A 2-pixel bar along the top edge of the node's bounds.
                        g.FillRectangle( Brushes.Black, dragRect.Left, dragRect.Top, dragRect.Width, 2 );
                    }
                    else if ( loc == DropLocation.Below )
                    {
                        // The bar along the bottom edge starts IconSize further left and is
                        // widened by the same amount, so it also runs under the node's icon.
                        g.FillRectangle( Brushes.Black, dragRect.Left - Sprite.IconSize, dragRect.Bottom, dragRect.Width + Sprite.IconSize, 2 );
                    }
                    else if ( loc == DropLocation.Inner )
                    {
                        g.FillRectangle( Brushes.Black, dragRect.Left - Sprite.IconSize, dragRect.Bottom, dragRect.Width + Sprite.IconSize, 2 );
                    }
                    // The Graphics from CreateGraphics is released as soon as the bar is drawn.
                    g.Dispose();
                }

                // Recomputes the same client point as pt, used here for auto-scrolling.
                Point targetPoint = treeSpriteAdv.PointToClient( new Point( e.X, e.Y ) );
                // Pointer in the lower half of the client area scrolls toward the next node,
                // otherwise toward the previous one: with a 300-pixel-high client area, y 200 is
                // past 150 and brings the next node into view.
                if ( targetPoint.Y - treeSpriteAdv.ClientRectangle.Y > treeSpriteAdv.ClientRectangle.Height / 2 )
                {
                    // GetNextNode walks in tree order, so after a node's children the next node
                    // may be a sibling of an ancestor.
                    TreeNodeAdv nextNode = GetNextNode( nodeAdv );
                    if ( nextNode != null )
                        nextNode.EnsureVisible();
                }
                else
                {
                    // This local shadows the prevNode field only inside this block; the field
                    // assignment below still writes the field.
                    TreeNodeAdv prevNode = GetPrevNode( nodeAdv );
                    if ( prevNode != null )
                        prevNode.EnsureVisible();
                }

                // Saved for the next DragOver, which skips redrawing when nothing changed, and for
                // DragDrop, which reads the location to place items.
                prevDropLocation = loc;
                prevNode = nodeAdv;
            }
            else
            {
                // Drop EntityType is not acceptable
                prevDropLocation = DropLocation.Unknown;
                // Over empty space nothing can be dropped.
                e.Effect = DragDropEffects.None;
                if ( prevNode != null )
                {
                    treeSpriteAdv.Refresh();
                }
                // nodeAdv is null here, so the next hover over a node is always seen as a change
                // and redraws.
                prevNode = nodeAdv;
            }
        }

        /// <summary>
        /// Returns the next sibling of the closest node, starting with the node itself and climbing
        /// through its ancestors, that has one. It returns null once it climbs past the root. It is
        /// used by GetNextNode after a node's last child.
        /// </summary>
        protected TreeNodeAdv GetParentNextNode( TreeNodeAdv node )
        {
            if ( node == null )
                return null;
            // No next sibling at this level, so the search continues with the parent's next
            // sibling.
            if ( node.NextNode == null )
                return GetParentNextNode( node.Parent );
            return node.NextNode;
        }

        /// <summary>
        /// Returns the node after this one in a top-down walk of the whole tree: first child, else
        /// next sibling, else the next sibling of the nearest ancestor that has one. It returns
        /// null for the last node in the tree.
        /// </summary>
        protected TreeNodeAdv GetNextNode( TreeNodeAdv node )
        {
            if ( node == null )
                return null;

            // A node with children steps down into its first child before moving across.
            if ( node.Count != 0 )
                return node.Children[ 0 ];
            if ( node.NextNode != null )
                return node.NextNode;
            // Last child of its parent: e.g. a leaf under P, where P has next sibling Q, gives Q.
            return GetParentNextNode( node.Parent );
        }

        /// <summary>
        /// Returns the deepest last node under this one by following the last child until it
        /// reaches a leaf; a leaf returns itself.
        /// </summary>
        protected TreeNodeAdv GetLastNode( TreeNodeAdv node )
        {
            if ( node == null )
                return null;
            if ( node.Count == 0 )
                return node;
            // Recurses into the last child, so the depth of recursion equals the depth of that
            // branch.
            return GetLastNode( node.Children[ node.Count - 1 ] );
        }

        /// <summary>
        /// Returns the node before this one in tree order: the deepest last descendant of the
        /// previous sibling, or else a node taken from the parent. It returns null for a node
        /// without a previous sibling or a parent.
        /// </summary>
        protected TreeNodeAdv GetPrevNode( TreeNodeAdv node )
        {
            if ( node == null )
                return null;

            // The previous sibling may have expanded children; the node just above in the walk is
            // its deepest last descendant.
            if ( node.PreviousNode != null )
                return GetLastNode( node.PreviousNode );
            else if ( node.Parent != null )
            {
                // The first child's predecessor is its parent.
                if ( node.Index == 0 )
                    return node.Parent;
                else
                    return GetLastNode( node.Parent );
            }

            // No previous sibling and no parent.
            return null;
        }

        /// <summary>
        /// Clears the check mark on the preset and custom frame-rate items, so the caller can then
        /// check exactly one.
        /// </summary>
        private void UncheckFPSButtons()
        {
            tsmiFPS1.Checked = false;
            tsmiFPS10.Checked = false;
            tsmiFPS12.Checked = false;
            tsmiFPS15.Checked = false;
            tsmiFPS2.Checked = false;
            tsmiFPS20.Checked = false;
            tsmiFPS25.Checked = false;
            tsmiFPS30.Checked = false;
            tsmiFPS4.Checked = false;
            tsmiFPS5.Checked = false;
            tsmiFPS8.Checked = false;
            tsmiFPSCustom.Checked = false;
        }

        /// <summary>
        /// Handles a click on a preset frame-rate item: clears all checks, checks the clicked item
        /// and copies its text onto the drop-down button. The interval itself is set in
        /// tsmiFPS_CheckedChanged from the item's Tag.
        /// </summary>
        private void tsmiFPS_Click( object sender, EventArgs e )
        {
            UncheckFPSButtons();
            ( sender as ToolStripMenuItem ).Checked = true;
            // The button shows the chosen item's caption as the current rate.
            tsmiFPSCurrent.Text = ( sender as ToolStripMenuItem ).Text;
        }

        /// <summary>
        /// Applies a preset's frame rate once its item becomes checked; unchecking leaves the timer
        /// alone.
        /// </summary>
        private void tsmiFPS_CheckedChanged( object sender, EventArgs e )
        {
            if ( ( sender as ToolStripMenuItem ).Checked == true )
            {
                // The Tag must hold a positive whole number as text: int.Parse throws on anything
                // else, and zero would divide by zero below.
                int fps = int.Parse( ( sender as ToolStripMenuItem ).Tag.ToString() );
                // Integer milliseconds per frame: 12 fps gives 83 ms and 30 fps gives 33 ms, so
                // the real rate is slightly above the nominal one.
                timerAnimation.Interval = 1000 / fps;
            }
        }

        // validations
        private void tstbFPS_KeyDown( object sender, KeyEventArgs e )
        {
            // Only Enter commits; other keys just edit the text.
            if ( e.KeyCode == Keys.Return )
            {
                int num = 0;
                // Non-numeric text falls through to the same error message as out-of-range
                // numbers.
                if ( int.TryParse( tstbFPS.Text, out num ) )
                {
                    // Accepted range is 1 to 100 fps; the lower bound also keeps the division
                    // below away from zero.
                    if ( num < 1 || num > 100 )
                    {
                        MessageBox.Show( "Invalid number format.", "Error", MessageBoxButtons.OK );
                        return;
                    }

                    // Custom rate: e.g. 40 shows "40 FPS", checks only the custom item, closes the
                    // drop-down and sets a 25 ms interval.
                    tsmiFPSCurrent.Text = num + " FPS";
                    UncheckFPSButtons();
                    tsmiFPSCustom.Checked = true;
                    tsmiFPSCurrent.HideDropDown();
                    // Set directly here because the custom item carries no Tag for
                    // tsmiFPS_CheckedChanged to read.
                    timerAnimation.Interval = 1000 / num;
                }
                else
                {
                    MessageBox.Show( "Invalid number format.", "Error", MessageBoxButtons.OK );
                }
            }
        }

        /// <summary>
        /// Toggles playback. Checked is read before it is flipped, so a checked button, which is
        /// playing, changes to the Play image and caption and becomes unchecked. An unchecked
        /// button shows Stop and becomes checked. timer_Tick reads the new state.
        /// </summary>
        private void tsbPlay_Click( object sender, EventArgs e )
        {
            // switch icon
            if ( tsbPlay.Checked )
            {
                // Image 0 in imgListPlayStop is the Play icon and image 1 is Stop.
                tsbPlay.Image = imgListPlayStop.Images[ 0 ];
                tsbPlay.Text = "Play";
            }
            else
            {
                tsbPlay.Image = imgListPlayStop.Images[ 1 ];
                tsbPlay.Text = "Stop";
            }

            // Flipped last, after the icon has been chosen from the old state.
            tsbPlay.Checked = !tsbPlay.Checked;
        }

        /// <summary>
        /// On every timer tick, advances each selected animation by one Update and repaints the
        /// preview. It does nothing unless Play is checked and the selection is of animation type.
        /// </summary>
        private void timer_Tick( object sender, EventArgs e )
        {
            // launch keyframe animation playback
            if ( tsbPlay.Checked && Sprite.GetSelectedEntityType() == eTreeRootType.Animation )
            {
                // Relies on the type check above: every selected item is cast to AnimationUI and
                // updated.
                foreach ( EntityUI animation in Sprite.selectedItems )
                {
                    AnimationUI anim = animation as AnimationUI;
                    anim.Update();
                }
                // One repaint of the back buffer per tick, after all selected animations have been
                // updated.
                pictureBoxBackBuffer.Refresh();
            }
        }

        /// <summary>
        /// Fills the custom box with the current rate each time the drop-down opens.
        /// </summary>
        private void tsmiFPSCurrent_DropDownOpening( object sender, EventArgs e )
        {
            // Recovers the rate from the interval with integer division, e.g. 83 ms gives 12 and
            // 40 ms gives 25.
            tstbFPS.Text = "" + ( 1000 / timerAnimation.Interval );
        }

        /// <summary>
        /// Wraps the module of the selected thumbnail in a one-item list and passes it to
        /// GenerateFramesFromModules to build a frame.
        /// </summary>
        private void generateAFrameFromThisModuleToolStripMenuItem_Click( object sender, EventArgs e )
        {
            List<ModuleUI> modules = new List<ModuleUI>();
            ModuleUI module = Sprite.Modules.GetModuleBySelectedThumb();
            modules.Add( module );
            GenerateFramesFromModules( modules );
        }

        /// <summary>
        /// Adds a new module at the end of the module list, using Modules.Count as its index, then
        /// selects its tree node and scrolls to it.
        /// </summary>
        private void tsmiAddModule_Click( object sender, EventArgs e )
        {
            ModuleUI module = Sprite.GenerateModule( Sprite.Modules.Count );
            treeSpriteAdv.SelectedNode = module.m_TreeNodeAdv;
            module.m_TreeNodeAdv.EnsureVisible();
        }

        private void tsmiDeleteModule_Click( object sender, EventArgs e )
        {
            // The prompt warns that frames using the module lose those links; the removal itself
            // is done by Sprite.RemoveItem.
            DialogResult retVal = MessageBox.Show( "Are you sure you want to delete selected module?\n This action will automatically delete modules from frames!", "Confirm Delete", MessageBoxButtons.YesNo );
            if ( retVal == DialogResult.Yes )
            {
                // The module is picked from the selected thumbnail, not from the tree selection.
                ModuleUI module = Sprite.Modules.GetModuleBySelectedThumb();
                // The removal is bracketed by its own named action on Sprite.urManager.
                Sprite.urManager.BeginAction( "Delete Module" );
                Sprite.RemoveItem( module );
                Sprite.urManager.EndAction();
            }
        }

        /// <summary>
        /// Shifts the selected thumbnail's module one place left by passing Index - 1 to MoveItem,
        /// e.g. index 3 gives 2, and repaints the thumbnails.
        /// </summary>
        private void tsmiMoveLeftModule_Click( object sender, EventArgs e )
        {
            ModuleUI module = Sprite.Modules.GetModuleBySelectedThumb();
            module.MoveItem( module.Index - 1 );
            Sprite.Modules.ThumbsControl.Refresh();
        }

        private void tsmiMoveRightModule_Click( object sender, EventArgs e )
        {
            ModuleUI module = Sprite.Modules.GetModuleBySelectedThumb();
            // The target passed is Index + 2, e.g. index 3 gives 5, while moving left passes Index
            // - 1; MoveItem's own index convention decides where the module lands.
            module.MoveItem( module.Index + 2 );
            Sprite.Modules.ThumbsControl.Refresh();
        }
    }
}
