// Small replacement of the Aga.Controls tree library (TreeViewAdv), written for GameWizard from the project's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// Owner-drawn tree view of a TreeModel: structure tracking, selection and update batching.
    /// Layout, painting and input are in TreeViewAdv.Input.cs.
    /// </summary>
    public partial class TreeViewAdv : Control
    {
        private readonly TreeNodeAdv m_Root;
        private ConditionalWeakTable<Node, TreeNodeAdv> m_Map = new ConditionalWeakTable<Node, TreeNodeAdv>();
        private TreeModel m_Model;
        private readonly Collection<NodeControl> m_NodeControls = new Collection<NodeControl>();
        private List<TreeNodeAdv> m_Selection = new List<TreeNodeAdv>();
        private ReadOnlyCollection<TreeNodeAdv> m_ReadOnlySelection;
        private List<TreeNodeAdv> m_SelectionAtBegin;
        private readonly Dictionary<TreeNodeAdv, int> m_RemovedSelected = new Dictionary<TreeNodeAdv, int>();
        private TreeNodeAdv m_PendingEnsureVisible;
        private int m_UpdateCount;
        private int m_RowHeight = 16;
        private int m_Indent = 19;

        public event EventHandler<TreeViewAdvEventArgs> NodeAdded;
        public event EventHandler SelectionChanged;
        public event ItemDragEventHandler ItemDrag;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseClick;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;

        public TreeViewAdv()
        {
            m_Root = new TreeNodeAdv(this, null);
            m_Root.m_Expanded = true;
            m_ReadOnlySelection = m_Selection.AsReadOnly();
            InitView();
        }

        #region Properties

        public TreeModel Model
        {
            get { return m_Model; }
            set
            {
                if (value == m_Model)
                    return;
                if (m_Model != null)
                {
                    m_Model.NodeInserted -= OnModelNodeInserted;
                    m_Model.NodeRemoved -= OnModelNodeRemoved;
                }
                foreach (TreeNodeAdv child in m_Root.m_Children)
                {
                    Detach(child);
                    child.m_Parent = null;
                }
                m_Root.m_Children.Clear();
                m_Map = new ConditionalWeakTable<Node, TreeNodeAdv>();
                m_Model = value;
                if (m_Model != null)
                {
                    m_Model.NodeInserted += OnModelNodeInserted;
                    m_Model.NodeRemoved += OnModelNodeRemoved;
                    for (int i = 0; i < m_Model.Nodes.Count; i++)
                        Attach(m_Root, i, m_Model.Nodes[i]);
                }
                OnStructureChanged();
                PurgeSelection();
            }
        }

        public Collection<NodeControl> NodeControls
        {
            get { return m_NodeControls; }
        }

        public TreeSelectionMode SelectionMode { get; set; }

        public bool FullRowSelect { get; set; }

        public Color LineColor { get; set; } = SystemColors.ControlDark;

        /// <summary>Stored only: the project draws its own drop marker.</summary>
        public Color DragDropMarkColor { get; set; }

        /// <summary>Stored only: no tooltips.</summary>
        public object DefaultToolTipProvider { get; set; }

        public int RowHeight
        {
            get { return m_RowHeight; }
            set
            {
                m_RowHeight = Math.Max(1, value);
                OnStructureChanged();
            }
        }

        public int Indent
        {
            get { return m_Indent; }
            set
            {
                m_Indent = Math.Max(0, value);
                OnStructureChanged();
            }
        }

        #endregion

        #region Structure

        private TreeNodeAdv FindViewNode(Node node)
        {
            if (m_Model != null && node == m_Model.Root)
                return m_Root;
            TreeNodeAdv adv;
            return m_Map.TryGetValue(node, out adv) && adv.m_Tree == this ? adv : null;
        }

        private void OnModelNodeInserted(Node parent, int index, Node node)
        {
            TreeNodeAdv parentAdv = FindViewNode(parent);
            if (parentAdv != null)
                Attach(parentAdv, index, node);
        }

        private void OnModelNodeRemoved(Node parent, int index, Node node)
        {
            TreeNodeAdv parentAdv = FindViewNode(parent);
            if (parentAdv == null)
                return;
            TreeNodeAdv adv = parentAdv.m_Children.Find(delegate(TreeNodeAdv c) { return c.Tag == node; });
            if (adv == null)
                return;
            parentAdv.m_Children.RemoveAt(adv.m_Index);
            Renumber(parentAdv, adv.m_Index);
            Detach(adv);
            adv.m_Parent = null;
            OnStructureChanged();
            PurgeSelection();
        }

        /// <summary>Builds (or re-attaches) the view node of a model node and its subtree, raising NodeAdded parent first.</summary>
        private void Attach(TreeNodeAdv parent, int index, Node node)
        {
            TreeNodeAdv adv;
            if (!m_Map.TryGetValue(node, out adv))
            {
                adv = new TreeNodeAdv(this, node);
                m_Map.Add(node, adv);
            }
            adv.m_Tree = this;
            adv.m_Parent = parent;
            adv.m_Level = parent.m_Level + 1;
            adv.m_Children.Clear();
            parent.m_Children.Insert(index, adv);
            Renumber(parent, index);
            OnStructureChanged();
            int pos;
            if (m_RemovedSelected.TryGetValue(adv, out pos))
            {
                // a selected node moved inside an update keeps its selection
                m_RemovedSelected.Remove(adv);
                List<TreeNodeAdv> list = new List<TreeNodeAdv>(m_Selection);
                list.Insert(Math.Min(pos, list.Count), adv);
                SetSelection(list);
            }
            if (NodeAdded != null)
                NodeAdded(this, new TreeViewAdvEventArgs(adv));
            for (int i = 0; i < node.Nodes.Count; i++)
                Attach(adv, i, node.Nodes[i]);
        }

        private static void Detach(TreeNodeAdv adv)
        {
            adv.m_Tree = null;
            adv.m_Index = -1;
            adv.m_Row = -1;
            foreach (TreeNodeAdv child in adv.m_Children)
                Detach(child);
        }

        private static void Renumber(TreeNodeAdv parent, int from)
        {
            for (int i = from; i < parent.m_Children.Count; i++)
                parent.m_Children[i].m_Index = i;
        }

        #endregion

        #region Selection

        public TreeNodeAdv SelectedNode
        {
            get { return m_Selection.Count > 0 ? m_Selection[0] : null; }
            set
            {
                List<TreeNodeAdv> list = new List<TreeNodeAdv>();
                if (IsSelectable(value))
                    list.Add(value);
                SetSelection(list);
            }
        }

        /// <summary>Selected nodes, primary first. A new collection is made on each change.</summary>
        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes
        {
            get { return m_ReadOnlySelection; }
        }

        public void SelectNodes(IEnumerable<TreeNodeAdv> nodes)
        {
            List<TreeNodeAdv> list = new List<TreeNodeAdv>();
            foreach (TreeNodeAdv node in nodes)
                if (IsSelectable(node) && !list.Contains(node) && (list.Count == 0 || CanShareSelection(list[0], node)))
                    list.Add(node);
            SetSelection(list);
        }

        public void ClearSelection()
        {
            SetSelection(new List<TreeNodeAdv>());
        }

        public void AddNodeToSelection(TreeNodeAdv node)
        {
            if (!IsSelectable(node) || m_Selection.Contains(node))
                return;
            List<TreeNodeAdv> list = m_Selection.Count > 0 && CanShareSelection(m_Selection[0], node) ? new List<TreeNodeAdv>(m_Selection) : new List<TreeNodeAdv>();
            list.Add(node);
            SetSelection(list);
        }

        /// <summary>Removes the node from the selection if selected, else adds it (alone if clearOthers).</summary>
        public void ToggleNodeSelection(TreeNodeAdv node, bool clearOthers)
        {
            if (!IsSelectable(node))
                return;
            if (m_Selection.Contains(node))
            {
                List<TreeNodeAdv> list = new List<TreeNodeAdv>(m_Selection);
                list.Remove(node);
                SetSelection(list);
            }
            else if (clearOthers)
                SelectedNode = node;
            else
                AddNodeToSelection(node);
        }

        private bool IsSelectable(TreeNodeAdv node)
        {
            return node != null && node != m_Root && node.m_Tree == this;
        }

        private bool CanShareSelection(TreeNodeAdv first, TreeNodeAdv node)
        {
            return SelectionMode == TreeSelectionMode.Multi || (SelectionMode == TreeSelectionMode.MultiSameParent && first.m_Parent == node.m_Parent);
        }

        private static bool SameNodes(List<TreeNodeAdv> a, List<TreeNodeAdv> b)
        {
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        /// <summary>Replaces the selection; SelectionChanged is raised now, or at the outermost EndUpdate.</summary>
        private void SetSelection(List<TreeNodeAdv> list)
        {
            if (SameNodes(list, m_Selection))
                return;
            m_Selection = list;
            m_ReadOnlySelection = list.AsReadOnly();
            Invalidate();
            if (m_UpdateCount == 0 && SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Drops removed nodes from the selection (remembered inside an update in case they come back).</summary>
        private void PurgeSelection()
        {
            if (m_Selection.TrueForAll(delegate(TreeNodeAdv n) { return n.m_Tree == this; }))
                return;
            List<TreeNodeAdv> list = new List<TreeNodeAdv>();
            for (int i = 0; i < m_Selection.Count; i++)
            {
                if (m_Selection[i].m_Tree == this)
                    list.Add(m_Selection[i]);
                else if (m_UpdateCount > 0)
                    m_RemovedSelected[m_Selection[i]] = i;
            }
            SetSelection(list);
        }

        #endregion

        #region Update batching

        public void BeginUpdate()
        {
            if (m_UpdateCount++ == 0)
                m_SelectionAtBegin = m_Selection;
        }

        public void EndUpdate()
        {
            if (m_UpdateCount == 0 || --m_UpdateCount > 0)
                return;
            m_RemovedSelected.Clear();
            TreeNodeAdv ensure = m_PendingEnsureVisible;
            m_PendingEnsureVisible = null;
            if (ensure != null && ensure.m_Tree == this)
                ScrollTo(ensure);
            Invalidate();
            if (!SameNodes(m_SelectionAtBegin, m_Selection) && SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
            m_SelectionAtBegin = null;
        }

        public override void Refresh()
        {
            if (m_UpdateCount == 0)
                base.Refresh();
        }

        /// <summary>Expands the ancestors and scrolls the least needed to show the node's row.</summary>
        public void EnsureVisible(TreeNodeAdv node)
        {
            if (!IsSelectable(node))
                return;
            for (TreeNodeAdv p = node.m_Parent; p != m_Root; p = p.m_Parent)
                if (!p.m_Expanded)
                {
                    p.m_Expanded = true;
                    OnStructureChanged();
                }
            if (m_UpdateCount > 0)
                m_PendingEnsureVisible = node;
            else
                ScrollTo(node);
        }

        #endregion
    }
}
