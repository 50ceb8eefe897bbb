/*
 * Keeps a sprite's image path as an absolute path in memory. The constructor and loading resolve
 * the path against the current directory, and saving writes it relative to that same directory
 * under an "Image" element. A path therefore survives a save and reload only when both run with
 * the same current directory.
 */
using System;
using System.IO;
using System.Xml;
using GameWizard.Utils;

namespace GameWizard.SpriteModel
{
    public class SpriteImage : Entity
    {
        // absolute path in memory, relative to the sprite file in the XML
        public string m_sImagePath = "";

        public SpriteImage(string path)
        {
            m_sName = "Image";
            m_sImagePath = GetFullPath(path);
        }

        /// <summary>
        /// A null or empty path stays "" because Path.GetFullPath rejects an empty string.
        /// </summary>
        private static string GetFullPath(string path)
        {
            if (path == null || path == "")
                return "";
            // Backslashes become the platform separator first, so a path saved with '\' still
            // resolves where the separator is '/'.
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
        }

        public SpriteImage Clone()
        {
            // MemberwiseClone copies every field, including the inherited ones, before the strings
            // are reassigned.
            SpriteImage img = (SpriteImage)MemberwiseClone();
            img.m_sName = (string)m_sName.Clone();
            img.m_sComment = (string)m_sComment.Clone();
            img.m_sImagePath = (string)m_sImagePath.Clone();
            return img;
        }

        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            XmlElement node = null;
            // Only the GameWizzardSprite format has an element layout here.
            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    node = xDoc.CreateElement("Image");
                    base.SaveToXml(xDoc, node, type);
                    // the current directory is the sprite file's folder while saving
                    node.SetAttribute("imagePath", m_sImagePath == "" ? "" : IOUtils.GetRelativePath(Directory.GetCurrentDirectory(), m_sImagePath));
                    break;
            }

            if (xNode != null)
                xNode.AppendChild(node);
            else
                xDoc.AppendChild(node);

            // Returns the parent node it was given, which may be null, and not the new Image
            // element.
            return xNode;
        }

        public static SpriteImage LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            // An empty path skips resolution, and the path stays "" unless the imagePath attribute
            // exists.
            SpriteImage img = new SpriteImage("");
            img.m_eSpriteType = type;

            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    ((Entity)img).LoadFromXML(sprite, xNode, type);
                    // the current directory is the sprite file's folder while loading
                    if (xNode.Attributes["imagePath"] != null)
                        img.m_sImagePath = GetFullPath(xNode.Attributes["imagePath"].Value);
                    break;
            }

            return img;
        }
    }
}
