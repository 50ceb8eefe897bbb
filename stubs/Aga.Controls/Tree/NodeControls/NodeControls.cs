// Small replacement of the Aga.Controls tree library (TreeViewAdv), written for GameWizard from the project's callers.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    /// <summary>Cell renderer of a row; the view lays them out left to right.</summary>
    public abstract class NodeControl
    {
        public int LeftMargin { get; set; }

        /// <summary>Stored only: no columns are supported.</summary>
        public object ParentColumn { get; set; }

        internal abstract int GetWidth(TreeNodeAdv node, TreeViewAdv tree);

        internal abstract void Draw(Graphics g, TreeNodeAdv node, TreeViewAdv tree, Rectangle cell, Color foreColor);
    }

    /// <summary>Reads its value from the property DataPropertyName of the model node (TreeNodeAdv.Tag).</summary>
    public abstract class BindableControl : NodeControl
    {
        private Type m_CachedType;
        private string m_CachedName;
        private PropertyInfo m_CachedProperty;

        public string DataPropertyName { get; set; }

        internal object GetValue(TreeNodeAdv node)
        {
            object tag = node.Tag;
            if (tag == null || string.IsNullOrEmpty(DataPropertyName))
                return null;
            if (tag.GetType() != m_CachedType || DataPropertyName != m_CachedName)
            {
                m_CachedType = tag.GetType();
                m_CachedName = DataPropertyName;
                m_CachedProperty = m_CachedType.GetProperty(m_CachedName, BindingFlags.Public | BindingFlags.Instance);
            }
            return m_CachedProperty != null ? m_CachedProperty.GetValue(tag, null) : null;
        }
    }

    /// <summary>Draws an Image in a RowHeight x RowHeight cell; null draws nothing.</summary>
    public class NodeIcon : BindableControl
    {
        public ImageScaleMode ScaleMode { get; set; }

        internal override int GetWidth(TreeNodeAdv node, TreeViewAdv tree)
        {
            return tree.RowHeight;
        }

        internal override void Draw(Graphics g, TreeNodeAdv node, TreeViewAdv tree, Rectangle cell, Color foreColor)
        {
            Image image = GetValue(node) as Image;
            if (image == null || image.Width <= 0 || image.Height <= 0)
                return;
            Size size = image.Size;
            if (ScaleMode == ImageScaleMode.ScaleUp)
            {
                float scale = Math.Min((float)cell.Width / size.Width, (float)cell.Height / size.Height);
                size = new Size(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
            }
            Rectangle dst = new Rectangle(cell.X + (cell.Width - size.Width) / 2, cell.Y + (cell.Height - size.Height) / 2, size.Width, size.Height);
            Region clip = g.Clip;
            g.SetClip(cell);
            g.DrawImage(image, dst);
            g.Clip = clip;
        }
    }

    /// <summary>Draws the text of the bound property; display only (no label editing).</summary>
    public class NodeTextBox : BindableControl
    {
        private const TextFormatFlags Flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;

        /// <summary>Stored only.</summary>
        public bool IncrementalSearchEnabled { get; set; }

        private string GetText(TreeNodeAdv node)
        {
            object value = GetValue(node);
            return value != null ? value.ToString() : null;
        }

        internal override int GetWidth(TreeNodeAdv node, TreeViewAdv tree)
        {
            string text = GetText(node);
            return string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(text, tree.Font, Size.Empty, Flags).Width;
        }

        internal override void Draw(Graphics g, TreeNodeAdv node, TreeViewAdv tree, Rectangle cell, Color foreColor)
        {
            string text = GetText(node);
            if (!string.IsNullOrEmpty(text))
                TextRenderer.DrawText(g, text, tree.Font, cell, foreColor, Flags);
        }
    }
}
