/*
 * Tree node grouping a sprite's AnimationUI children over the Animations model. Adding an
 * animation inserts it into the tree and marks its thumbnail for redraw. It also builds one
 * FrameLinkUI per frame in that animation. Removing an animation takes its model out of
 * Animations.Items before the base removes the node.
 */
using System;
using System.Drawing;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Container of the animations of a sprite.
    /// </summary>
    public class AnimationsUI : EntityUI
    {
        public override Image Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public new Animations Entity
        {
            get { return entity as Animations; }
            set { entity = value; }
        }

        public AnimationsUI()
        {
            EntityType = eTreeRootType.Animations;
        }

        public void AddAnimation(AnimationUI anim)
        {
            // Appends after the current last child.
            AddAnimation(anim, Count);
        }

        public void AddAnimation(AnimationUI anim, int pos)
        {
            SpriteUI.InsertItem(this, anim, pos);
            anim.IsThumbDirty = true;
            // The flag is raised only when the sprite is not loading, the animation has frames and
            // an undo action is current. It wraps just the frame-link additions and is cleared
            // afterwards.
            bool implicitUndo = !SpriteUI.loading && anim.Entity.Count > 0 && SpriteUI.urManager.CurrentAction != null;
            if (implicitUndo)
            {
                SpriteUI.urManager.ImplicitUndo = true;
            }
            for (int i = 0; i < anim.Entity.Count; i++)
            {
                FrameLinkUI fl = new FrameLinkUI(anim.Entity.Items[i]);
                anim.AddFrameLink(fl);
            }
            if (implicitUndo)
            {
                SpriteUI.urManager.ImplicitUndo = false;
            }
        }

        public override void RemoveItem(EntityUI ent)
        {
            Entity.Items.Remove((ent as AnimationUI).Entity);
            base.RemoveItem(ent);
        }

        public override bool MakeIcon(bool cleanUp)
        {
            // Builds the base icon with cleanUp false and reports success whatever happens.
            base.MakeIcon(false);
            return true;
        }
    }
}
