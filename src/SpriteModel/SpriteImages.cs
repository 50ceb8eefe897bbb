/*
 * Holds a sprite's list of SpriteImage entries and moves it between three forms: an Images XML
 * element whose Image children are the items, a flat binary block, and a deep copy. Saving and
 * loading hand each item to SpriteImage and keep list order. ExportToBinary picks which fields to
 * write from the child elements of the preset node it is given.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using GameWizard.Utils;

namespace GameWizard.SpriteModel
{ 
    public class SpriteImages : Entity
    {
        public int Count { get { return Items.Count; } }
        public List<SpriteImage> Items = new List<SpriteImage>();

        public SpriteImages()
        {
            m_sName = "Images";
        }

        public void AddImage(SpriteImage sprImg)
        {
            Items.Add(sprImg);
        }

        /// <summary>
        /// Removes only the first equal entry; AddImage does not reject duplicates.
        /// </summary>
        public void RemoveImage(SpriteImage sprImg)
        {
            if (Items.Contains(sprImg))
            {
                Items.Remove(sprImg);
            }
        }

        public override void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            for (int i = 0; i < Items.Count; ++i)
            {
                Items[i].SaveToXml(xDoc, xNode, type);
            }
        }

        public override  XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            XmlElement node = xDoc.CreateElement("Images");
            base.SaveToXml(xDoc, node, type);
            SaveChildrenToFile(xDoc, node, type);

            if (xNode != null)
                xNode.AppendChild(node);
            else
                xDoc.AppendChild(node);

            return xNode;
        }

        /// <summary>
        /// Only direct Image children of xNode are read, in document order; for other sprite types
        /// the result is an empty collection.
        /// </summary>
        public static SpriteImages LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            SpriteImages images = new SpriteImages();
            images.m_eSpriteType = type;                                    

            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    XmlNodeList xnl = xNode.SelectNodes("./Image");

                    ((Entity)images).LoadFromXML(sprite, xNode, type);

                    for (int i = 0; i < xnl.Count; ++i)
                        images.Items.Add(SpriteImage.LoadFromXML(sprite, xnl[i], type));

                    break;
            }

            return images;
        }

        /// <summary>
        /// The layout is a short image count, then per image in this order: an Int32 byte length
        /// and the raw file bytes when the preset has Data, then the name and the comment when it
        /// has Name or Comment. A count above 32767 does not fit the short cast.
        /// </summary>
        public override void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {            
            bool bIncludeImages = false;
            bool bIncludeTransparency = false;
            bool bIncludeName = false;
            bool bIncludeComment = false;

            XmlNode node = xNodePreset.SelectSingleNode("./Data");
            if (node != null)
                bIncludeImages = true;

            node = xNodePreset.SelectSingleNode("./Palettes");
            if (node != null)
                bIncludeTransparency = true;

            node = xNodePreset.SelectSingleNode("./Name");
            if (node != null)
                bIncludeName = true;
            
            node = xNodePreset.SelectSingleNode("./Comment");
            if (node != null)
                bIncludeComment = true;

            // number of images
            file.Write((short)Items.Count);
            for (int i=0; i<Items.Count; i++)
            {
                // save image size and data
                if (bIncludeImages)
                {
                    // FileMode.OpenOrCreate creates a missing file empty, so that image is
                    // exported with length 0.
                    using (FileStream fStream = new FileStream(Items[i].m_sImagePath, FileMode.OpenOrCreate))
                    {
                        byte[] tmp = new byte[fStream.Length];
                        int read = 0;
                        // Stream.Read may return fewer bytes than asked, so reading repeats until
                        // the buffer is full or the stream ends.
                        while (read < tmp.Length)
                        {
                            int n = fStream.Read(tmp, read, tmp.Length - read);
                            if (n <= 0)
                                break;
                            read += n;
                        }
                        file.Write((Int32)fStream.Length);
                        file.Write(tmp, 0, (int)fStream.Length);
                    }
                }

                if (bIncludeName) 
                {
                    // This short character count is followed by BinaryWriter's own prefix, a 7-bit
                    // encoded UTF-8 byte count, and then the bytes.
                    file.Write((short)Items[i].m_sName.Length);
                    file.Write(Items[i].m_sName);
                }
                
                if (bIncludeComment)
                {
                    file.Write((short)Items[i].m_sComment.Length);
                    file.Write(Items[i].m_sComment);
                }
            }
        }

        /// <summary>
        /// Items are copied through SpriteImage.Clone; of the inherited fields only name, comment
        /// and id are copied.
        /// </summary>
        public SpriteImages Clone()
        {
            SpriteImages obj = new SpriteImages();

            obj.m_sName = (string)m_sName.Clone();
            obj.m_sComment = (string)m_sComment.Clone();
            obj.m_nId = m_nId;

            for (int i=0; i < Items.Count; i++)
            {
                obj.Items.Add(Items [i].Clone());
            }

            return obj;
        }
    }
}
