using System.Drawing;
using GameWizard.SpriteUI;

namespace GameWizard.src.Aga.Controls
{
    /// <summary>
    /// Tree model node of an entity: Tag and EntityTag return the EntityUI; Text and Icon are read live
    /// by the tree's node controls (DataPropertyName "Text" and "Icon").
    /// </summary>
    public class EntityNode : global::Aga.Controls.Tree.Node
    {
        public EntityNode(EntityUI entity)
        {
            Tag = entity;
        }

        public EntityUI EntityTag
        {
            get { return Tag as EntityUI; }
        }

        public string Text
        {
            get
            {
                EntityUI entity = EntityTag;
                if (entity == null)
                    return null;
                return string.IsNullOrEmpty(entity.Name) ? entity.ToString() : entity.Name;
            }
        }

        public Image Icon
        {
            get { return EntityTag != null ? EntityTag.Icon : null; }
        }
    }
}
