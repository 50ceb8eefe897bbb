/*
 * Animation model: an ordered list of FrameLink entries plus the name, comment and id it inherits
 * from Entity. It round-trips through XML, where an Animation element carries the Entity
 * attributes and one FrameLink child per entry in list order. It also exports to a binary stream
 * whose fields and number units are chosen by an XML preset node. Clone rebuilds the link list
 * from each link's own Clone, so adding to or removing from the copy's list leaves this one
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using GameWizard.Debug;
using GameWizard.Utils;

namespace GameWizard.SpriteModel
{
    public class Animation : Entity
    {
        /// <summary>
        /// Number of frame links; the UI and the export index Items from 0 up to this.
        /// </summary>
        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Order matters: SaveChildrenToFile and ExportToBinary write the entries in list order,
        /// and LoadFromXML refills the list in document order.
        /// </summary>
        public List<FrameLink> Items = new List<FrameLink>();

        public Animation()
        {
            // Default name for a new animation; the id and comment are left to Entity.
            m_sName = "Animation";
        }

        /// <summary>
        /// Copies name, comment and id as they are, and gives the copy its own list built from each
        /// link's Clone.
        /// </summary>
        public Animation Clone()
        {
            Animation a = new Animation();

            a.m_sName = m_sName.Clone() as string;
            a.m_sComment = m_sComment.Clone() as string;
            a.m_nId = m_nId;
            for (int i = 0; i < Items.Count; i++)
            {
                a.Items.Add(Items[i].Clone());
            }

            return a;
        }

        /// <summary>
        /// Appends each link's XML under xNode, which SaveToXml passes as this animation's own
        /// element.
        /// </summary>
        public override void SaveChildrenToFile(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].SaveToXml(xDoc, xNode, type);
            }
        }

        /// <summary>
        /// For the GameWizzardSprite format the element is named after the class, so renaming the
        /// class changes the element name in saved files. Children are written before the element
        /// is attached to xNode or, with no parent, made the document root; the value returned is
        /// the xNode argument, not the new element.
        /// </summary>
        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {
            XmlElement xChild = null;
            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    xChild = xDoc.CreateElement(typeof(Animation).Name);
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
        /// Builds a fresh animation from an element written by SaveToXml. The type is recorded on
        /// the result even for formats the switch does not handle, in which case no attributes are
        /// read and Items stays empty.
        /// </summary>
        public static Animation LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            Animation anim = new Animation();
            anim.m_eSpriteType = type;
            switch (type)
            {
                // The cast on the next line makes name lookup reach Entity's LoadFromXML instead
                // of this class's static method of the same name. Then every direct FrameLink
                // child is loaded in document order, so Items keeps the saved order.
                case eSpriteType.GameWizzardSprite:
                    ((Entity)anim).LoadFromXML(sprite, xNode, type);
                    XmlNodeList list = xNode.SelectNodes("./" + typeof(FrameLink).Name);
                    for (int i = 0; i < list.Count; i++)
                    {
                        anim.Items.Add(FrameLink.LoadFromXML(sprite, list[i], type));
                    }
                    break;
            }
            
            return anim;
        }

        /// <summary>
        /// Writes this animation in a layout set by the preset: optional name, optional comment, an
        /// Int16 link count, then for each link X, Y, Width, Height and frame index, optional angle
        /// and color, and optional link name and comment. For example, a preset holding only X and
        /// Name yields the name, the count, and for each link five integer fields, X with its own
        /// unit and the rest with None.
        /// </summary>
        public override void ExportToBinary(BinaryWriter file, XmlNode xNodePreset, Sprite sprite)
        {
            // Each unit stays None when the preset has no child element of that name.
            eExportUnitsType x = eExportUnitsType.None;
            eExportUnitsType y = eExportUnitsType.None;
            eExportUnitsType width = eExportUnitsType.None;
            eExportUnitsType height = eExportUnitsType.None;
            eExportUnitsType frameindex = eExportUnitsType.None;
            eExportUnitsType angle = eExportUnitsType.None;
            eExportUnitsType color = eExportUnitsType.None;

            bool name = false;
            bool comment = false;
            bool flname = false;
            bool flcomment = false;

            XmlNode xChild = null;

            xChild = xNodePreset.SelectSingleNode("./X");
            if (xChild != null)
            {
                // Here and for each unit below, the export attribute is matched by reflection to
                // the eExportUnitsType member of the same name; a child missing the attribute or
                // naming no member makes the line throw.
                x = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            xChild = xNodePreset.SelectSingleNode("./Y");
            if (xChild != null)
            {
                y = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            xChild = xNodePreset.SelectSingleNode("./Width");
            if (xChild != null)
            {
                width = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            xChild = xNodePreset.SelectSingleNode("./Height");
            if (xChild != null)
            {
                height = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            xChild = xNodePreset.SelectSingleNode("./FrameIndex");
            if (xChild != null)
            {
                frameindex = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            xChild = xNodePreset.SelectSingleNode("./Angle");
            if (xChild != null)
            {
                angle = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            xChild = xNodePreset.SelectSingleNode("./Color");
            if (xChild != null)
            {
                color = (eExportUnitsType)typeof(eExportUnitsType).GetField(xChild.Attributes["export"].Value).GetValue(null);
            }
            // For the text fields only the presence of the element counts; its attributes are not
            // read.
            xChild = xNodePreset.SelectSingleNode("./Name");
            if (xChild != null)
            {
                name = true;
            }
            xChild = xNodePreset.SelectSingleNode("./Comment");
            if (xChild != null)
            {
                comment = true;
            }
            xChild = xNodePreset.SelectSingleNode("./FrameLinkName");
            if (xChild != null)
            {
                flname = true;
            }
            xChild = xNodePreset.SelectSingleNode("./FrameLinkComment");
            if (xChild != null)
            {
                flcomment = true;
            }

            if (name)
            {
                // The Int16 character count goes ahead of BinaryWriter's own length-prefixed
                // string, so a reader has to consume both.
                file.Write((Int16)m_sName.Length);
                file.Write(m_sName);
            }
            if (comment)
            {
                file.Write((Int16)m_sComment.Length);
                file.Write(m_sComment);
            }

            // The count is cast to Int16, so readers take it as a 16-bit value.
            file.Write((Int16)Items.Count);
            for (int i = 0; i < Items.Count; i++)
            {
                IOUtils.WriteInt(Items[i].m_nX, x, file);
                IOUtils.WriteInt(Items[i].m_nY, y, file);
                IOUtils.WriteInt(Items[i].m_nWidth, width, file);
                IOUtils.WriteInt(Items[i].m_nHeight, height, file);
                // The link stores a frame id; the file gets the position that
                // sprite.m_Frames.GetFrameIndex returns for that id.
                IOUtils.WriteInt(sprite.m_Frames.GetFrameIndex(Items[i].m_nFrameId), frameindex, file);
                // Angle and color are left out of the record entirely when their unit is None. The
                // five fields above always go through IOUtils.WriteInt with whatever unit was
                // found, and the angle goes through WriteFloat.
                if (angle != eExportUnitsType.None)
                {
                    IOUtils.WriteFloat(Items[i].m_nAngle, angle, file);
                }
                if (color != eExportUnitsType.None)
                {
                    IOUtils.WriteInt(Items[i].m_nColor, color, file);
                }

                if (flname)
                {
                    file.Write((Int16)Items[i].m_sName.Length);
                    file.Write(Items[i].m_sName);
                }
                if (flcomment)
                {
                    file.Write((Int16)Items[i].m_sComment.Length);
                    file.Write(Items[i].m_sComment);
                }
            }
        }
    }
}
