/*
 * Base type for sprite model items. It holds a name, comment and numeric id, plus the sprite and
 * format they came from. For the GameWizzardSprite format it writes and reads these as attributes
 * of a caller-supplied XML element. Modules overrides the save, load and export hooks and calls
 * the base versions first, so the shared attributes land on its own element before its children
 * are written.
 */
using System.Linq;
using System.Xml;
using System.IO;

namespace GameWizard.SpriteModel
{
    public class Entity
    {
        public Entity()
        {
        }

        public virtual void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {

        }

        /// <summary>
        /// Adds attributes to the given node rather than creating one, and returns that same node.
        /// Other formats add nothing but still record the type.
        /// </summary>
        public virtual XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            m_eSpriteType = type;
            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    XmlAttribute attr = xDoc.CreateAttribute("name");
                    attr.Value = m_sName;
                    xNode.Attributes.Append(attr);
                    attr = xDoc.CreateAttribute("comment");
                    attr.Value = m_sComment;
                    xNode.Attributes.Append(attr);
                    attr = xDoc.CreateAttribute("id");
                    // Written as decimal text, so an id never assigned or loaded appears as "-1".
                    attr.Value = "" + m_nId;
                    xNode.Attributes.Append(attr);
                    break;
            }

            return xNode;
        }

        /// <summary>
        /// Empty name or comment attributes leave the current values, and a missing id keeps -1. It
        /// always returns null, so callers keep the instance they created; Modules ignores the
        /// result.
        /// </summary>
        public virtual Entity LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            m_Sprite = sprite;
            m_eSpriteType = type;

            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    if (xNode.Attributes["name"] != null && xNode.Attributes["name"].Value.Length > 0)
                    {
                        m_sName = xNode.Attributes["name"].Value;
                    }

                    if (xNode.Attributes["comment"] != null && xNode.Attributes["comment"].Value.Length > 0)
                    {
                        m_sComment = xNode.Attributes["comment"].Value;
                    }

                    if (xNode.Attributes["id"] != null)
                    {
                        // int.Parse throws if the attribute is not an integer.
                        m_nId = int.Parse(xNode.Attributes["id"].Value);
                    }
                    break;
            }

            return null;
        }

        public virtual void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {

        }

        /// <summary>
        /// Overwritten by every save and load, so it reflects the last format used.
        /// </summary>
        public eSpriteType m_eSpriteType;
        public string m_sName = "";
        public string m_sComment = "";
        public int m_nId = -1;
        public int m_nInitId = -1;

        public bool m_bExportName;
        public Sprite m_Sprite;
    }
}
