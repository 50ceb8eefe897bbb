// Small replacement of the Aga.Controls tree library (TreeViewAdv), written for GameWizard from the project's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    /// <summary>View node: one lasting object per model node and view. Tag is the model node.</summary>
    public class TreeNodeAdv
    {
        internal readonly List<TreeNodeAdv> m_Children = new List<TreeNodeAdv>();
        private readonly ReadOnlyCollection<TreeNodeAdv> m_ReadOnlyChildren;
        private readonly object m_Tag;
        internal TreeViewAdv m_Tree;
        internal TreeNodeAdv m_Parent;
        internal int m_Index = -1;
        internal int m_Level = -1;
        internal int m_Row = -1;
        internal bool m_Expanded;

        internal TreeNodeAdv(TreeViewAdv tree, object tag)
        {
            m_Tree = tree;
            m_Tag = tag;
            m_ReadOnlyChildren = m_Children.AsReadOnly();
        }

        public object Tag
        {
            get { return m_Tag; }
        }

        /// <summary>The owning view, null once the node was removed.</summary>
        public TreeViewAdv Tree
        {
            get { return m_Tree; }
        }

        public TreeNodeAdv Parent
        {
            get { return m_Parent; }
        }

        public ReadOnlyCollection<TreeNodeAdv> Children
        {
            get { return m_ReadOnlyChildren; }
        }

        public int Count
        {
            get { return m_Children.Count; }
        }

        /// <summary>Position among the parent's children, -1 once removed.</summary>
        public int Index
        {
            get { return m_Index; }
        }

        public TreeNodeAdv NextNode
        {
            get { return m_Parent != null && m_Index >= 0 && m_Index + 1 < m_Parent.Count ? m_Parent.m_Children[m_Index + 1] : null; }
        }

        public TreeNodeAdv PreviousNode
        {
            get { return m_Parent != null && m_Index > 0 ? m_Parent.m_Children[m_Index - 1] : null; }
        }

        public bool IsSelected
        {
            get { return m_Tree != null && m_Tree.SelectedNodes.Contains(this); }
            set
            {
                if (m_Tree == null)
                    return;
                if (value)
                    m_Tree.AddNodeToSelection(this);
                else if (IsSelected)
                    m_Tree.ToggleNodeSelection(this, false);
            }
        }

        public void EnsureVisible()
        {
            if (m_Tree != null)
                m_Tree.EnsureVisible(this);
        }

        public void Collapse()
        {
            SetExpanded(false, false);
        }

        public void ExpandAll()
        {
            SetExpanded(true, true);
        }

        internal void SetExpanded(bool value, bool all)
        {
            m_Expanded = value;
            if (all)
                foreach (TreeNodeAdv child in m_Children)
                    child.SetExpanded(value, true);
            if (m_Tree != null)
                m_Tree.OnStructureChanged();
        }
    }

    public class TreeViewAdvEventArgs : EventArgs
    {
        internal TreeViewAdvEventArgs(TreeNodeAdv node)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; private set; }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        internal TreeNodeAdvMouseEventArgs(MouseEventArgs e, TreeNodeAdv node)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; private set; }
    }

    public enum TreeSelectionMode
    {
        Single,
        Multi,
        MultiSameParent
    }

    public enum ImageScaleMode
    {
        Clip,
        ScaleUp
    }
}
