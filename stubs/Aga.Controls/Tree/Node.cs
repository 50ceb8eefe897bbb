// Small replacement of the Aga.Controls tree library (TreeViewAdv), written for GameWizard from the project's callers.
using System;
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
    /// <summary>Model node: a tag and an ordered list of children. Changes are reported to the owning TreeModel.</summary>
    public class Node
    {
        private readonly NodeCollection m_Nodes;
        internal Node m_Parent;
        internal TreeModel m_Model;     // set only on the hidden root of a TreeModel

        public Node()
        {
            m_Nodes = new NodeCollection(this);
        }

        public object Tag { get; set; }

        public Collection<Node> Nodes
        {
            get { return m_Nodes; }
        }

        /// <summary>Setting null removes the node from its parent.</summary>
        public Node Parent
        {
            get { return m_Parent; }
            set
            {
                if (value == m_Parent)
                    return;
                if (m_Parent != null)
                    m_Parent.Nodes.Remove(this);
                if (value != null)
                    value.Nodes.Add(this);
            }
        }

        internal TreeModel FindModel()
        {
            Node n = this;
            while (n.m_Parent != null)
                n = n.m_Parent;
            return n.m_Model;
        }
    }

    internal class NodeCollection : Collection<Node>
    {
        private readonly Node m_Owner;

        public NodeCollection(Node owner)
        {
            m_Owner = owner;
        }

        protected override void InsertItem(int index, Node item)
        {
            if (item.m_Parent != null)
            {
                if (item.m_Parent == m_Owner && IndexOf(item) < index)
                    index--;
                item.m_Parent.Nodes.Remove(item);
            }
            base.InsertItem(index, item);
            item.m_Parent = m_Owner;
            TreeModel model = m_Owner.FindModel();
            if (model != null)
                model.OnNodeInserted(m_Owner, index, item);
        }

        protected override void RemoveItem(int index)
        {
            Node item = this[index];
            base.RemoveItem(index);
            item.m_Parent = null;
            TreeModel model = m_Owner.FindModel();
            if (model != null)
                model.OnNodeRemoved(m_Owner, index, item);
        }

        protected override void SetItem(int index, Node item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            for (int i = Count - 1; i >= 0; i--)
                RemoveItem(i);
        }
    }

    /// <summary>Tree model: top-level nodes, children of a hidden root node. Views listen to its changes.</summary>
    public class TreeModel
    {
        private readonly Node m_Root = new Node();

        internal event Action<Node, int, Node> NodeInserted;
        internal event Action<Node, int, Node> NodeRemoved;

        public TreeModel()
        {
            m_Root.m_Model = this;
        }

        public Collection<Node> Nodes
        {
            get { return m_Root.Nodes; }
        }

        internal Node Root
        {
            get { return m_Root; }
        }

        internal void OnNodeInserted(Node parent, int index, Node node)
        {
            if (NodeInserted != null)
                NodeInserted(parent, index, node);
        }

        internal void OnNodeRemoved(Node parent, int index, Node node)
        {
            if (NodeRemoved != null)
                NodeRemoved(parent, index, node);
        }
    }
}
