/*
 * Rectangular region of one sprite image, chosen by image id, stored as an Entity. Clone makes a
 * memberwise copy; the Rectangle and the id are value fields, so they are copied with it.
 * SaveToXml writes the region and image id as attributes of a "Module" element. LoadFromXML reads
 * them back through ReadInt, and any missing or empty attribute keeps the default.
 */
using System;
using System.Drawing;
using System.Xml;

namespace GameWizard.SpriteModel
{
    public class Module : Entity
    {
        /// <summary>
        /// Defaults are an all-zero region and image id -1. Loading keeps them for any attribute
        /// that is absent.
        /// </summary>
        public Rectangle m_Region = Rectangle.Empty;
        public int m_nImageId = -1;

        public Module()
        {
            m_sName = "Module";
        }

        public Module Clone()
        {
            Module module = (Module)MemberwiseClone();
            module.m_sName = (string)m_sName.Clone();
            module.m_sComment = (string)m_sComment.Clone();
            return module;
        }

        /// <summary>
        /// Only the GameWizzardSprite format builds an element. The element is appended to the
        /// given parent, or to the document when the parent is null.
        /// </summary>
        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            XmlElement node = null;
            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    node = xDoc.CreateElement("Module");
                    base.SaveToXml(xDoc, node, type);
                    node.SetAttribute("x", "" + m_Region.X);
                    node.SetAttribute("y", "" + m_Region.Y);
                    node.SetAttribute("width", "" + m_Region.Width);
                    node.SetAttribute("height", "" + m_Region.Height);
                    node.SetAttribute("imageId", "" + m_nImageId);
                    break;
            }

            if (xNode != null)
                xNode.AppendChild(node);
            else
                xDoc.AppendChild(node);

            return xNode;
        }

        public static Module LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            Module module = new Module();
            module.m_eSpriteType = type;

            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    ((Entity)module).LoadFromXML(sprite, xNode, type);
                    // For example, x="4" y="0" width="8" with no height or imageId gives the
                    // region (4,0,8,0) and image id -1.
                    module.m_Region.X = ReadInt(xNode, "x", module.m_Region.X);
                    module.m_Region.Y = ReadInt(xNode, "y", module.m_Region.Y);
                    module.m_Region.Width = ReadInt(xNode, "width", module.m_Region.Width);
                    module.m_Region.Height = ReadInt(xNode, "height", module.m_Region.Height);
                    module.m_nImageId = ReadInt(xNode, "imageId", module.m_nImageId);
                    break;
            }

            return module;
        }

        /// <summary>
        /// Returns the fallback when the attribute is missing or empty. Int32.Parse throws a
        /// FormatException on text that is not a number.
        /// </summary>
        private static int ReadInt(XmlNode xNode, string name, int value)
        {
            XmlAttribute attr = xNode.Attributes[name];
            if (attr != null && attr.Value != "")
                return Int32.Parse(attr.Value);
            return value;
        }
    }
}
