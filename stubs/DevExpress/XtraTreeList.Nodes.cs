// Stand-in for DevExpress DevExpress.XtraTreeList.Nodes (tree list nodes: TreeNodes holding one value per column).
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        private readonly List<object> m_Values = new List<object>();

        public TreeListNode()
        {
            Nodes = new TreeListNodes(base.Nodes);
        }

        public new TreeListNodes Nodes { get; }
        public TreeListNode ParentNode => base.Parent as TreeListNode;
        public new TreeListNode PrevNode => base.PrevNode as TreeListNode;
        public new TreeListNode NextNode => base.NextNode as TreeListNode;
        public new TreeListNode FirstNode => base.FirstNode as TreeListNode;
        public new TreeListNode LastNode => base.LastNode as TreeListNode;
        public bool HasChildren => base.Nodes.Count > 0;
        /// <summary>
        /// Id is never assigned in this stub, so every node reads 0, whereas DevExpress gives each
        /// node of a tree its own id.
        /// </summary>
        public int Id { get; internal set; }
        public TreeList TreeList => base.TreeView as TreeList;
        public int SelectImageIndex { get { return SelectedImageIndex; } set { SelectedImageIndex = value; } }
        public bool Expanded { get { return IsExpanded; } set { if (value) Expand(); else Collapse(); } }

        public object GetValue(int _column)
        {
            return _column >= 0 && _column < m_Values.Count ? m_Values[_column] : null;
        }

        public object GetValue(Columns.TreeListColumn _column)
        {
            return GetValue(_column?.AbsoluteIndex ?? -1);
        }

        public string GetDisplayText(int _column)
        {
            return GetValue(_column)?.ToString() ?? "";
        }

        public void SetValue(int _column, object _value)
        {
            while (m_Values.Count <= _column)
                m_Values.Add(null);
            m_Values[_column] = _value;
            // Unlike DevExpress, whose nodes are not WinForms tree nodes, this stub shows all of a
            // node's values as one label, their texts joined by two spaces and images left blank.
            Text = string.Join("  ", m_Values.ConvertAll(v => v is System.Drawing.Image ? "" : v?.ToString() ?? "")).Trim();
        }

        public void SetValue(Columns.TreeListColumn _column, object _value)
        {
            SetValue(_column.AbsoluteIndex, _value);
        }

        public void SetValues(object[] _values)
        {
            for (int i = 0; i < _values.Length; i++)
                SetValue(i, _values[i]);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly TreeNodeCollection m_Nodes;

        internal TreeListNodes(TreeNodeCollection _nodes)
        {
            m_Nodes = _nodes;
        }

        public int Count => m_Nodes.Count;
        public TreeListNode this[int _index] => (TreeListNode)m_Nodes[_index];
        public TreeListNode FirstNode => m_Nodes.Count > 0 ? this[0] : null;
        public TreeListNode LastNode => m_Nodes.Count > 0 ? this[m_Nodes.Count - 1] : null;

        public TreeListNode Add(object[] _values)
        {
            var node = new TreeListNode();
            node.SetValues(_values);
            m_Nodes.Add(node);
            return node;
        }

        public void Add(TreeListNode _node)
        {
            m_Nodes.Add(_node);
        }

        public void Insert(int _index, TreeListNode _node)
        {
            m_Nodes.Insert(_index, _node);
        }

        public void Remove(TreeListNode _node)
        {
            m_Nodes.Remove(_node);
        }

        public int IndexOf(TreeListNode _node)
        {
            return m_Nodes.IndexOf(_node);
        }

        public void Clear()
        {
            m_Nodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            foreach (TreeNode node in m_Nodes)
                yield return (TreeListNode)node;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
