/*
 * Places one module of a sprite, chosen by id, with a position, rotation and target size, and
 * turns that placement into a Matrix2D or an axis-aligned box. ApplyTransforms looks the module up
 * through the inherited sprite reference to turn the target size into scale factors.
 * GetBBoxWithTransforms uses the size directly and takes only its sign as a flip. SaveToXml and
 * LoadFromXML carry the placement as attributes of a ModuleLink element, and only for the
 * GameWizzardSprite format.
 */
using System;
using System.Xml;
using System.Drawing;
using GameWizard.Utils;

namespace GameWizard.SpriteModel
{
    // class that defines connection between two objects
    // and how they can be drown and which parameters are inherited between them
    public class ModuleLink : Entity
    {
        public int m_nX;
        public int m_nY;
        public float m_nAngle;
        /// <summary>
        /// Id of the linked module in the owning sprite, passed to GetModuleById; the constructor
        /// always overwrites this -1 default.
        /// </summary>
        public int m_nModuleId = -1;
        /// <summary>
        /// Target size; a negative value flips the module on that axis. int.MaxValue remains when
        /// the XML has no width or height attribute.
        /// </summary>
        public int m_nWidth = int.MaxValue;
        public int m_nHeight = int.MaxValue;
        /// <summary>
        /// All bits set, which is -1 as an int; SaveToXml does not write it, so a loaded link keeps
        /// this value.
        /// </summary>
        public int m_nColor = unchecked((int)0xffffffff);

        public ModuleLink(int Id)
        {
            m_nModuleId = Id;
            m_sName = "ModuleLink";
        }

        public ModuleLink Clone()
        {
            // MemberwiseClone copies position, angle, size, color and id; the inherited name and
            // comment must be non-null for the two calls below.
            ModuleLink link = (ModuleLink)MemberwiseClone();

            link.m_sName = (string)m_sName.Clone();
            link.m_sComment = (string)m_sComment.Clone();

            return link;
        }

        public void ApplyTransforms(ref Matrix2D m, eTransforms transform)
        {
            // Steps are appended to m in the fixed order translate, rotate, scale, however the
            // flags are combined.
            if ((transform & eTransforms.Translate) != 0)
                m.Translate(m_nX, m_nY);
            
            if ((transform & eTransforms.Rotate) != 0)
                m.Rotate(m_nAngle);

            if ((transform & eTransforms.Scale) != 0)
            {
                // Scale is target size over module region size: a width of 64 on a 32-pixel-wide
                // region gives sX = 2.
                Module module = m_Sprite.GetModuleById(m_nModuleId);
                float sX = m_nWidth / (float)module.m_Region.Width;
                float sY = m_nHeight / (float)module.m_Region.Height;

                // A zero target size would give a zero scale factor, so it is replaced by 1e-8.
                if (sX == 0)
                    sX = (float)1e-8;

                if (sY == 0)
                    sY = (float)1e-8;

                m.Scale(sX, sY);
            }            
        }

        /// <summary>
        /// Builds only translate and rotate, then scales by the signs of width and height, so the
        /// box uses the raw target size rather than the module region. The four corners of the
        /// 0..|width| by 0..|height| rectangle are transformed and the box spans their min and max:
        /// corners at x = -15, -15, 5, 5 give X = -15 and Width = 20.
        /// </summary>
        public RectangleF GetBBoxWithTransforms()
        {
            Matrix2D m = new Matrix2D();
            m.Reset();

            ApplyTransforms(ref m, eTransforms.Translate | eTransforms.Rotate);

            // here, flip vertices
            m.Scale(MathUtils.Sign(m_nWidth), MathUtils.Sign(m_nHeight));

            int x1 = 0;
            int y1 = 0;
            int x2 = Math.Abs(m_nWidth);
            int y2 = Math.Abs(m_nHeight);

            PointF[] points = new PointF[] { new PointF(x1, y1), new PointF(x1, y2), new PointF(x2, y1), new PointF(x2, y2) };
            m.TransformPoints(points);

            RectangleF bbox = Rectangle.Empty;

            bbox.X = Math.Min(Math.Min(points[0].X, points[1].X), Math.Min(points[2].X, points[3].X));
            bbox.Y = Math.Min(Math.Min(points[0].Y, points[1].Y), Math.Min(points[2].Y, points[3].Y));
            bbox.Width = Math.Max(Math.Max(points[0].X, points[1].X), Math.Max(points[2].X, points[3].X)) - bbox.X;
            bbox.Height = Math.Max(Math.Max(points[0].Y, points[1].Y), Math.Max(points[2].Y, points[3].Y)) - bbox.Y;

            return bbox;
        }

        /// <summary>
        /// Only the GameWizzardSprite case builds an element; it goes under xNode, or under the
        /// document root when xNode is null, and xNode is returned rather than the new element.
        /// </summary>
        public override XmlNode SaveToXml(XmlDocument xDoc, XmlNode xNode, eSpriteType type)
        {                        
            XmlElement node = null;
            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    node = xDoc.CreateElement("ModuleLink");
                    base.SaveToXml(xDoc, node, type);
                    node.SetAttribute("x", "" + m_nX);
                    node.SetAttribute("y", "" + m_nY);
                    node.SetAttribute("moduleId", "" + m_nModuleId);

                    node.SetAttribute("width", "" + m_nWidth);
                    node.SetAttribute("height", "" + m_nHeight);
                    node.SetAttribute("angle", "" + m_nAngle);
                    break;
            }

            if (xNode != null)
                xNode.AppendChild(node);
            else
                xDoc.AppendChild(node);

            return xNode;
        }

        /// <summary>
        /// Starts from a link with id -1 and lets Entity read its part. It then requires x, y and
        /// moduleId, while width, height and angle are optional and keep int.MaxValue, int.MaxValue
        /// and 0 when absent. Any other sprite type returns these defaults.
        /// </summary>
        public static ModuleLink LoadFromXML(Sprite sprite, XmlNode xNode, eSpriteType type)
        {
            ModuleLink lnk = new ModuleLink(-1);
            lnk.m_eSpriteType = type;

            switch (type)
            {
                case eSpriteType.GameWizzardSprite:
                    ((Entity)lnk).LoadFromXML(sprite, xNode, type);

                	string sX = xNode.Attributes["x"].Value;
                	lnk.m_nX = Int32.Parse(sX);

                	string sY = xNode.Attributes["y"].Value;
                	lnk.m_nY = Int32.Parse(sY);					

                	string sModuleId = xNode.Attributes["moduleId"].Value;
                	lnk.m_nModuleId = Int32.Parse(sModuleId);

                    if(xNode.Attributes["width"] != null)
                    {
                        string sWidth = xNode.Attributes["width"].Value;
                        lnk.m_nWidth = Int32.Parse(sWidth);
                    }

					if (xNode.Attributes["height"] != null)
                    {
                        string sHeight = xNode.Attributes["height"].Value;
                        lnk.m_nHeight = Int32.Parse(sHeight);
                    }

					if (xNode.Attributes["angle"] != null)
                    {
                        string sAngle = xNode.Attributes["angle"].Value;
                        lnk.m_nAngle = Single.Parse(sAngle);
                    }
                    break;
            }
            
            return lnk;
        }
    }
}
