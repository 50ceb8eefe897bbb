/*
 * Holds a sprite frame as an ordered list of module links and converts it to three other forms: a
 * deep copy, an XML element, and a packed binary record. LoadFromXML builds a frame from a Frame
 * element and its ModuleLink children. SaveToXml writes the same shape back, and
 * SaveChildrenToFile has each link write its own output. ExportToBinary reads an export preset
 * node to decide which fields are written and in what units, so whoever reads the binary must use
 * the same preset.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using GameWizard.Utils;

namespace GameWizard.SpriteModel
{
    public class Frame : Entity
    {
        public int Count
        {
            get { return Items.Count; }
        }

        public List<ModuleLink> Items = new List<ModuleLink>();

        public Frame()
        {
            m_sName = "Frame";
        }

        /// <summary>
        /// Copies the name, comment and id, and clones each module link, so edits to the copy's
        /// links leave this frame untouched.
        /// </summary>
        public Frame Clone()
        {
            Frame f = new Frame();

            f.m_sName = m_sName.Clone() as string;
            f.m_sComment = m_sComment.Clone() as string;
            f.m_nId = m_nId;
            for (int i = 0; i < Items.Count; i++)
            {
                f.Items.Add(Items[i].Clone());
            }

            return f;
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
            XmlElement xChild = null;
            switch (type)
            {
                // Only the GameWizzardSprite format creates the Frame element; the base fields go
                // onto it before the links are appended as its children.
                case eSpriteType.GameWizzardSprite:
                    xChild = xDoc.CreateElement(typeof(Frame).Name);
                    base.SaveToXml(xDoc, xChild, type);
                    break;
            }

            SaveChildrenToFile(xDoc, xChild, type);
            if (xNode != null)
            {
                xNode.AppendChild(xChild);
            }
            else
            {
                xDoc.AppendChild(xChild);
            }
            return xNode;
        }

        /// <summary>
        /// Any other sprite type yields an empty frame that carries only the type. Links are read
        /// from direct ModuleLink children in document order, and that order becomes the Items
        /// order.
        /// </summary>
        public static Frame LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            Frame frame = new Frame();
            frame.m_eSpriteType = type;
            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    ((Entity)frame).LoadFromXML(sprite, xNode, type);
                    XmlNodeList list = xNode.SelectNodes("./" + typeof(ModuleLink).Name);
                    for (int i = 0; i < list.Count; i++)
                    {
                        frame.Items.Add(ModuleLink.LoadFromXML(sprite, list[i], type));
                    }
                    break;
            }

            return frame;
        }

        /// <summary>
        /// Returns None when the preset lacks the named child. Otherwise the child's export
        /// attribute must name an eExportUnitsType member exactly, because it is resolved by
        /// reflection on the enum's fields.
        /// </summary>
        private static eExportUnitsType GetExportType(XmlNode xNodePreset, string name)
        {
            XmlNode xChild = xNodePreset.SelectSingleNode("./" + name);
            if (xChild == null)
                return eExportUnitsType.None;
            return (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
        }

        public override void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {
            eExportUnitsType x = GetExportType(xNodePreset, "X");
            eExportUnitsType y = GetExportType(xNodePreset, "Y");
            eExportUnitsType width = GetExportType(xNodePreset, "Width");
            eExportUnitsType height = GetExportType(xNodePreset, "Height");
            eExportUnitsType moduleindex = GetExportType(xNodePreset, "ModuleIndex");
            eExportUnitsType angle = GetExportType(xNodePreset, "Angle");
            eExportUnitsType color = GetExportType(xNodePreset, "Color");

            // The mere presence of these preset children switches the matching strings on; their
            // content is not read.
            bool name = xNodePreset.SelectSingleNode("./Name") != null;
            bool comment = xNodePreset.SelectSingleNode("./Comment") != null;
            bool mlname = xNodePreset.SelectSingleNode("./ModuleLinkName") != null;
            bool mlcomment = xNodePreset.SelectSingleNode("./ModuleLinkComment") != null;

            if (name)
            {
                // Each string is written as an Int16 character count followed by BinaryWriter's
                // own length-prefixed string.
                file.Write((Int16)m_sName.Length);
                file.Write(m_sName);
            }
            if (comment)
            {
                file.Write((Int16)m_sComment.Length);
                file.Write(m_sComment);
            }

            // After the count, each link's record holds X, Y, Width, Height and module index, then
            // the optional angle, color, name and comment, in that fixed order.
            file.Write((Int16)Items.Count);
            for (int i = 0; i < Items.Count; i++)
            {
                IOUtils.WriteInt(Items[i].m_nX, x, file);
                IOUtils.WriteInt(Items[i].m_nY, y, file);
                IOUtils.WriteInt(Items[i].m_nWidth, width, file);
                IOUtils.WriteInt(Items[i].m_nHeight, height, file);
                // The link stores a module id, but the export writes the module's position in the
                // sprite's module list.
                IOUtils.WriteInt(sprite.m_Modules.GetModuleIndex(Items[i].m_nModuleId), moduleindex, file);
                if (angle != eExportUnitsType.None)
                {
                    IOUtils.WriteFloat(Items[i].m_nAngle, angle, file);
                }
                if (color != eExportUnitsType.None)
                {
                    IOUtils.WriteInt(Items[i].m_nColor, color, file);
                }

                if (mlname)
                {
                    file.Write((Int16)Items[i].m_sName.Length);
                    file.Write(Items[i].m_sName);
                }
                if (mlcomment)
                {
                    file.Write((Int16)Items[i].m_sComment.Length);
                    file.Write(Items[i].m_sComment);
                }
            }
        }
    }
}
