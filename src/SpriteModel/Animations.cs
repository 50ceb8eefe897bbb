using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using GameWizard.Debug;
using GameWizard.Utils;

namespace GameWizard.SpriteModel
{
    /// <summary>
    /// Container for all animations. It exports as an Int16 count followed by each animation in
    /// list order.
    /// </summary>
    public class Animations : Entity
    {
        public int Count
        {
            get { return Items.Count; }
        }

        public List<Animation> Items = new List<Animation>();

        public Animations()
        {
            m_sName = "Animations";
        }

        public override void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // The XML comment notes the index and key frame count for people reading the file.
                // Loading skips it, because only Animation elements are selected.
                xNode.AppendChild(xDoc.CreateComment("index = " + i + ", keyframes = " + Items[i].Count));
                Items[i].SaveToXml(xDoc, xNode, type);
            }
        }

        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            XmlElement xChild = xDoc.CreateElement(typeof(Animations).Name);
            base.SaveToXml(xDoc, xChild, type);
            SaveChildrenToFile(xDoc, xChild, type);
            
            if (xNode != null)
            {
                xNode.AppendChild(xChild);
            }
            else
            {
                xDoc.AppendChild(xChild);
            }
            // Returns the parent passed in, not the Animations element.
            return xNode;
        }

        public static Animations LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            Animations anims = new Animations();
            anims.m_eSpriteType = type;
            // A null node gives an empty collection, so a sprite file without this section still
            // loads.
            if (xNode != null)
            {
                switch (type)
                {
                    case eSpriteType.GameWizzardSprite:
                        ((Entity)anims).LoadFromXML(sprite, xNode, type);
                        XmlNodeList list = xNode.SelectNodes("./" + typeof(Animation).Name);
                        for (int i = 0; i < list.Count; i++)
                        {
                            anims.Items.Add(Animation.LoadFromXML(sprite, list[i], type));
                        }
                        break;
                }
            }
            return anims;
        }

        public override void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {
            // The count is truncated to Int16, so more than 32767 animations wrap around.
            file.Write((Int16)Items.Count);
            for (int i = 0; i < Items.Count; i++)
            {
                // Every animation reads the same preset node.
                Items[i].ExportToBinary(file, xNodePreset, sprite);
            }
        }

        public Animations Clone()
        {
            Animations a = new Animations();

            a.m_sName = m_sName.Clone() as string;
            a.m_sComment = m_sComment.Clone() as string;
            a.m_nId = m_nId;
            for (int i = 0; i < Items.Count; i++)
            {
                a.Items.Add(Items[i].Clone());
            }

            return a;
        }
    }
}
