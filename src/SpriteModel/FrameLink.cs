/*
 * Describes one frame placement inside a sprite and converts it to and from a FrameLink XML
 * element. The placement holds an offset, an angle, the id of the frame it points to, a display
 * time and size limits. SaveToXml lets the base Entity write its own attributes first, then adds
 * x, y, frameId, time, width, height and angle. LoadFromXML builds a link with id -1 and lets
 * Entity read its part. It then overwrites only the fields whose attributes are present, so any
 * absent attribute keeps the field's default.
 */
using System.Xml;
using GameWizard.Utils;

namespace GameWizard.SpriteModel {
    public class FrameLink : Entity {
        public int m_nX;
        public int m_nY;

        public float m_nAngle;

        /// <summary>
        /// Stays -1 until the constructor assigns an id or a frameId attribute is read.
        /// </summary>
        public int m_nFrameId = -1;

        public int m_nColor = -1;
        /// <summary>
        /// Defaults to 1 when a loaded element has no time attribute.
        /// </summary>
        public int m_nTime = 1;

        /// <summary>
        /// Stays int.MaxValue when no width or height is given, and is saved as that number's
        /// decimal text.
        /// </summary>
        public int m_nWidth = int.MaxValue;
        public int m_nHeight = int.MaxValue;

        public FrameLink(int Id) {
            m_nFrameId = Id;
            m_sName = "FrameLink";
        }

        /// <summary>
        /// MemberwiseClone copies every value field, then the name and comment strings are cloned
        /// separately; this throws NullReferenceException if either string is null.
        /// </summary>
        public FrameLink Clone() {
            FrameLink fl = (FrameLink)MemberwiseClone();
            fl.m_sName = (string)m_sName.Clone();
            fl.m_sComment = (string)m_sComment.Clone();
            return fl;
        }

        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type) {
            // Only GameWizzardSprite produces an element, and eSpriteType has no other member.
            XmlElement xEntity = null;
            switch (type) {
                case eSpriteType.GameWizzardSprite: {
                        xEntity = xDoc.CreateElement("FrameLink");
                        // Entity attributes are set before the link's own, so they come first on
                        // the element.
                        base.SaveToXml(xDoc, xEntity, type);
                        xEntity.SetAttribute("x", "" + this.m_nX);
                        xEntity.SetAttribute("y", "" + this.m_nY);
                        xEntity.SetAttribute("frameId", "" + this.m_nFrameId);
                        xEntity.SetAttribute("time", "" + this.m_nTime);
                        xEntity.SetAttribute("width", "" + this.m_nWidth);
                        xEntity.SetAttribute("height", "" + this.m_nHeight);
                        // The float is formatted with the current culture, and LoadFromXML reads
                        // it back with float.Parse under the same culture rules.
                        xEntity.SetAttribute("angle", "" + this.m_nAngle);
                    }break;
            }

            // With no parent, the element becomes the document root, which works only while the
            // document has no root element yet.
            if (xNode != null) {
                xNode.AppendChild(xEntity);
            } else {
                xDoc.AppendChild(xEntity);
            }

            // Returns the parent node passed in, not the new FrameLink element, so a null parent
            // yields null.
            return xNode;
        }

        public static FrameLink LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type) {
            // Starts from frame id -1, so a missing frameId attribute leaves the link unassigned.
            FrameLink fl = new FrameLink(-1);
            fl.m_eSpriteType = type;
            switch (type) {
                case eSpriteType.GameWizzardSprite: {
                        ((Entity)fl).LoadFromXML(sprite, xNode, type);
                        // x, y, frameId and time are skipped when their value is empty, so the
                        // default stays; a non-numeric value still throws FormatException from
                        // int.Parse.
                        if (xNode.Attributes["x"] != null) {
                            string x = xNode.Attributes["x"].Value;
                            if (x != null)
                                if (x != "")
                                    fl.m_nX = int.Parse(x);
                        }
                        if (xNode.Attributes["y"] != null) {
                            string x = xNode.Attributes["y"].Value;
                            if (x != null)
                                if (x != "")
                                    fl.m_nY = int.Parse(x);
                        }
                        if (xNode.Attributes["frameId"] != null) {
                            string x = xNode.Attributes["frameId"].Value;
                            if (x != null)
                                if (x != "")
                                    fl.m_nFrameId = int.Parse(x);
                        }
                        if (xNode.Attributes["time"] != null) {
                            string x = xNode.Attributes["time"].Value;
                            if (x != null)
                                if (x != "")
                                    fl.m_nTime = int.Parse(x);
                        }
                        // width, height and angle are parsed without the empty check, so an empty
                        // attribute throws FormatException instead of keeping int.MaxValue or 0.
                        if (xNode.Attributes["width"] != null) {
                            string x = xNode.Attributes["width"].Value;
                            fl.m_nWidth = int.Parse(x);
                        }
                        if (xNode.Attributes["height"] != null) {
                            string x = xNode.Attributes["height"].Value;
                            fl.m_nHeight = int.Parse(x);
                        }
                        if (xNode.Attributes["angle"] != null) {
                            string x = xNode.Attributes["angle"].Value;
                            fl.m_nAngle = float.Parse(x);
                        }
                    }
                    break;
            }
            return fl;
        }
    }
}
