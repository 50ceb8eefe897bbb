/*
 * A named, ordered list of Module items with XML round-trip and a binary export. Saving creates a
 * "Modules" element, lets Entity add the shared attributes, then has each item write itself into
 * that element. Loading reads the shared attributes and builds one Module per direct "Module"
 * child. ExportToBinary reads per-field unit settings from a preset node, then writes a count
 * followed by each module's region, image id and, optionally, its name and comment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GameWizard.Utils;
using System.IO;

namespace GameWizard.SpriteModel
{
    public class Modules : Entity
    {
        
        public Modules()
        {
            m_sName = "Modules";
        }

        /// <summary>
        /// Linear search that returns the first index whose id matches, so with duplicate ids later
        /// ones are never found. It returns -1 when none match.
        /// </summary>
        public int GetModuleIndex(int ModuleId)
        {
            for (int i = 0; i < Items.Count; ++i)
            {
                if (Items[i].m_nId == ModuleId)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Copies name, comment, id and each item via Module.Clone. The format type, sprite, export
        /// flag and m_nInitId stay at their defaults.
        /// </summary>
        public Modules Clone()
        {
            Modules Clone = new Modules();
            Clone.m_sName = (string) m_sName.Clone();
            Clone.m_sComment = (string)m_sComment.Clone();
            Clone.m_nId = m_nId;
            for (int i = 0; i < Items.Count; ++i)
            {
                Clone.Items.Add(Items[i].Clone());
            }

            return Clone;
        }

        public override void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            for (int i = 0; i < Items.Count; ++i)
            {
                Items[i].SaveToXml(xDoc, xNode, type);
            }
        }

        /// <summary>
        /// Returns the passed-in xNode, not the new element, so with a null parent the result is
        /// null even though the element was added.
        /// </summary>
        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            XmlElement xHelper = xDoc.CreateElement("Modules");
            base.SaveToXml(xDoc, xHelper, type);
            SaveChildrenToFile(xDoc, xHelper, type);

            if (xNode != null)
            {
                xNode.AppendChild(xHelper);
            }
            else
            {
                // An XmlDocument accepts only one root element, so this path throws if the
                // document already has one.
                xDoc.AppendChild(xHelper);
            }

            return xNode;
        }

        /// <summary>
        /// A null node, or any type other than GameWizzardSprite, yields an empty list with the
        /// default name "Modules".
        /// </summary>
        public static Modules LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            Modules m = new Modules();
            m.m_eSpriteType = type;

            if (xNode != null)
            {
                XmlNodeList nList;
                int i;
                switch (type)
                {
                    case eSpriteType.GameWizzardSprite:

                        ((Entity)m).LoadFromXML(sprite, xNode, type);
                        // Only direct Module children are read, in document order, so Items keeps
                        // the file's order.
                        nList = xNode.SelectNodes("./Module");
                        for (i = 0; i < nList.Count; ++i)
                        {
                            m.Items.Add(Module.LoadFromXML(sprite, nList[i], type));
                        }

                        break;
                }
            }

            return m;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public override void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {
            // A field whose preset element is absent stays None and is still passed to WriteInt.
            eExportUnitsType exportX = eExportUnitsType.None;
            eExportUnitsType exportY = eExportUnitsType.None;
            eExportUnitsType exportWidth = eExportUnitsType.None;
            eExportUnitsType exportHeight = eExportUnitsType.None;
            eExportUnitsType exportImageId = eExportUnitsType.None;
            bool exportName = false;
            bool exportComment = false;

            XmlNode xNode = xNodePreset.SelectSingleNode("./X");
            if (xNode != null)
            {
                // The export attribute must exactly match an eExportUnitsType member name. A
                // missing attribute or an unknown name ends in a NullReferenceException.
                exportX = (eExportUnitsType)(typeof(eExportUnitsType).GetField(xNode.Attributes["export"].Value).GetValue(null));
            }

            xNode = xNodePreset.SelectSingleNode("./Y");
            if (xNode != null)
            {
                exportY = (eExportUnitsType)(typeof(eExportUnitsType).GetField(xNode.Attributes["export"].Value).GetValue(null));
            }

            xNode = xNodePreset.SelectSingleNode("./Width");
            if (xNode != null)
            {
                exportWidth = (eExportUnitsType)(typeof(eExportUnitsType).GetField(xNode.Attributes["export"].Value).GetValue(null));
            }

            xNode = xNodePreset.SelectSingleNode("./Height");
            if (xNode != null)
            {
                exportHeight = (eExportUnitsType)(typeof(eExportUnitsType).GetField(xNode.Attributes["export"].Value).GetValue(null));
            }

            xNode = xNodePreset.SelectSingleNode("./ImageId");
            if (xNode != null)
            {
                exportImageId = (eExportUnitsType)(typeof(eExportUnitsType).GetField(xNode.Attributes["export"].Value).GetValue(null));
            }

            // Name and Comment are switched on by the element merely being present; their
            // attributes are not read.
            xNode = xNodePreset.SelectSingleNode("./Name");
            if (xNode != null)
            {
                exportName = true;
            }

            xNode = xNodePreset.SelectSingleNode("./Comment");
            if (xNode != null)
            {
                exportComment = true;
            }

            // The count is cast to 16 bits, so above 32767 items it wraps; for example, 40000 is
            // written as -25536.
            file.Write((short)Items.Count);

            for (int i = 0; i < Items.Count; ++i)
            {
                IOUtils.WriteInt(Items[i].m_Region.X, exportX, file);
                IOUtils.WriteInt(Items[i].m_Region.Y, exportY, file);
                IOUtils.WriteInt(Items[i].m_Region.Width, exportWidth, file);
                IOUtils.WriteInt(Items[i].m_Region.Height, exportHeight, file);
                IOUtils.WriteInt(Items[i].m_nImageId, exportImageId, file);

                if (exportName)
                {
                    // A character count goes out as a short, then BinaryWriter.Write(string) adds
                    // its own length prefix and the encoded bytes. Each string therefore carries
                    // two prefixes, which differ for characters needing more than one byte.
                    file.Write((short)(Items[i].m_sName.Length));
                    file.Write(Items[i].m_sName);
                }

                if (exportComment)
                {
                    file.Write((short)(Items[i].m_sComment.Length));
                    file.Write(Items[i].m_sComment);
                }
            }
        }

        /// <summary>
        /// Item order drives save order, export order and the indices from GetModuleIndex.
        /// </summary>
        public List<Module> Items = new List<Module>();
    }
}
