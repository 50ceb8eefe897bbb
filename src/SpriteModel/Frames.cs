/*
 * Collection of Frame entities belonging to a sprite. SaveToXml writes a "Frames" element holding
 * the entity's base attributes, followed by one child element per frame. LoadFromXML reads it back
 * only for the GameWizzardSprite format; it builds each frame from the direct "Frame" children.
 * ExportToBinary writes a 16-bit frame count, then each frame in list order. Clone copies each
 * frame through Frame.Clone.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace GameWizard.SpriteModel
{
    public class Frames : Entity
    {
        public int Count
        {
            get { return Items.Count; }
        }

        public List<Frame> Items = new List<Frame>();

        public Frames()
        {
            m_sName = "Frames";
        }

        /// <summary>
        /// Linear search by frame id. Returns the position in Items, or -1 when no frame has that
        /// id. With duplicate ids, the first match wins.
        /// </summary>
        public int GetFrameIndex(int frameId)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].m_nId == frameId)
                {
                    return i;
                }
            }

            return -1;
        }

        public override void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].SaveToXml(xDoc, xNode, type);
            }
        }

        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            // The element is named after the class, "Frames", which matches what LoadFromXML is
            // given back.
            XmlElement xChild = xDoc.CreateElement(typeof(Frames).Name);
            base.SaveToXml(xDoc, xChild, type);
            SaveChildrenToFile(xDoc, xChild, type);

            // A null parent makes the element the document root.
            if (xNode != null)
            {
                xNode.AppendChild(xChild);
            }
            else
            {
                xDoc.AppendChild(xChild);
            }
            // Returns the parent node that was passed in, not the new element.
            return xNode;
        }

        public static Frames LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            Frames frames = new Frames();
            frames.m_eSpriteType = type;
            // A null node, or a format other than GameWizzardSprite, gives an empty Frames that
            // still carries the requested type.
            if (xNode != null)
            {
                switch (type)
                {
                    case eSpriteType.GameWizzardSprite:
                        ((Entity)frames).LoadFromXML(sprite, xNode, type);
                        // The "./" prefix limits the match to direct Frame children.
                        XmlNodeList list = xNode.SelectNodes("./" + typeof(Frame).Name);
                        for (int i = 0; i < list.Count; i++)
                        {
                            frames.Items.Add(Frame.LoadFromXML(sprite, list[i], type));
                        }
                        break;
                }
            }
            return frames;
        }

        public override void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {
            // The count is written as a signed 16-bit value, ahead of the frames it describes.
            file.Write((Int16)Items.Count);
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].ExportToBinary(file, xNodePreset, sprite);
            }
        }

        public Frames Clone()
        {
            Frames f = new Frames();

            // Name and comment are copied as strings. The frames are cloned one by one, so the
            // copy shares no Frame objects with the original.
            f.m_sName = m_sName.Clone() as string;
            f.m_sComment = m_sComment.Clone() as string;
            f.m_nId = m_nId;
            for (int i = 0; i < Items.Count; i++)
            {
                f.Items.Add(Items[i].Clone());
            }

            return f;
        }
    }
}
