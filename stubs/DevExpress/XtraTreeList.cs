// Stand-in for DevExpress DevExpress.XtraTreeList (the tree list: a TreeView whose nodes hold a value per column).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum TreeListBestFitMode { Default, Fast, Full }

    public enum TreeListEditingMode { Default, Inplace, EditForm }

    public enum TreeListViewStyle { Default, TreeList, TreeView }

    public class TreeListOptionsView
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowFirstLines { get; set; } = true;
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public TreeListBestFitMode BestFitMode { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public TreeListEditingMode EditingMode { get; set; }
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool ExpandNodesOnIncrementalSearch { get; set; }
    }

    public class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; } = true;
    }

    public class TreeListOptionsCustomization
    {
        public bool CustomizationFormSearchBoxVisible { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        private readonly TreeList m_Tree;

        internal TreeListColumnCollection(TreeList _tree)
        {
            m_Tree = _tree;
        }

        public TreeListColumn this[int _index] => (TreeListColumn)List[_index];

        public TreeListColumn this[string _fieldName]
        {
            get
            {
                foreach (TreeListColumn column in List)
                    if (column.FieldName == _fieldName || column.Name == _fieldName)
                        return column;
                return null;
            }
        }

        public void Add(TreeListColumn _column)
        {
            List.Add(_column);
        }

        public TreeListColumn Add()
        {
            var column = new TreeListColumn();
            List.Add(column);
            return column;
        }

        public void AddRange(TreeListColumn[] _columns)
        {
            foreach (TreeListColumn column in _columns)
                List.Add(column);
        }

        protected override void OnInsertComplete(int _index, object _value)
        {
            var column = (TreeListColumn)_value;
            column.AbsoluteIndex = _index;
            column.TreeList = m_Tree;
        }

        IEnumerator<TreeListColumn> IEnumerable<TreeListColumn>.GetEnumerator()
        {
            foreach (TreeListColumn column in List)
                yield return column;
        }
    }

    /// <summary>
    /// Holds at most the focused node, so Count is 0 or 1 and OptionsSelection.MultiSelect has no
    /// effect, unlike DevExpress, which lists every selected node when multiple selection is on.
    /// </summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList m_Tree;

        internal TreeListMultiSelection(TreeList _tree)
        {
            m_Tree = _tree;
        }

        public int Count => m_Tree.FocusedNode != null ? 1 : 0;

        public TreeListNode this[int _index] => _index == 0 ? m_Tree.FocusedNode : null;

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            if (m_Tree.FocusedNode != null)
                yield return m_Tree.FocusedNode;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode _node)
        {
            Node = _node;
        }

        public TreeListNode Node { get; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode _oldNode, TreeListNode _node)
            : base(_node)
        {
            OldNode = _oldNode;
        }

        public TreeListNode OldNode { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn _column, TreeListNode _node, object _value)
            : base(_node)
        {
            Column = _column;
            Value = _value;
        }

        public TreeListColumn Column { get; }
        public object Value { get; }
        public object OldValue { get; set; }
        public bool ChangedByUser { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListColumn _column, TreeListNode _node)
            : base(_node)
        {
            Column = _column;
        }

        public TreeListColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode _node, TreeListColumn _column, Graphics _graphics, Rectangle _bounds)
            : base(_node)
        {
            Column = _column;
            Graphics = _graphics;
            Bounds = _bounds;
            Cache = new DevExpress.Utils.Drawing.GraphicsCache(_graphics);
        }

        public TreeListColumn Column { get; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public string CellText { get; set; }
        public object CellValue { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawRowEventArgs : NodeEventArgs
    {
        public CustomDrawRowEventArgs(TreeListNode _node, Graphics _graphics, Rectangle _bounds)
            : base(_node)
        {
            Graphics = _graphics;
            Bounds = _bounds;
            Cache = new DevExpress.Utils.Drawing.GraphicsCache(_graphics);
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawRowEventHandler(object sender, CustomDrawRowEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs _e, TreeListNode _node)
            : base(_e.Button, _e.Clicks, _e.X, _e.Y, _e.Delta)
        {
            Node = _node;
        }

        public TreeListNode Node { get; }
        public bool Handled { get; set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
    }

    /// <summary>The tree list: a TreeView of TreeListNodes; the focused node is the selected node.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private TreeListColumn m_FocusedColumn;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(base.Nodes);
            Selection = new TreeListMultiSelection(this);
            HideSelection = false;
            FullRowSelect = true;
        }

        public TreeListColumnCollection Columns { get; }
        public new TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public object SelectImageList { get; set; }
        public TreeListViewStyle ViewStyle { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object MenuManager { get; set; }
        /// <summary>
        /// Setting DataSource builds no nodes in this stub, unlike DevExpress, which loads the tree
        /// from it.
        /// </summary>
        public object DataSource { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }

        public TreeListColumn FocusedColumn
        {
            get { return m_FocusedColumn ?? (Columns.Count > 0 ? Columns[0] : null); }
            set { m_FocusedColumn = value; }
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// CustomNodeCellEdit, CustomDrawNodeCell, CustomDrawRow and HiddenEditor are never raised
        /// in this stub, unlike DevExpress, which raises them while drawing cells and rows and when
        /// editors are chosen or closed.
        /// </summary>
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawRowEventHandler CustomDrawRow;
        public event RowClickEventHandler RowClick;
        public event EventHandler SelectionChanged;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event EventHandler StartSorting;
        public event EventHandler EndSorting;

        private TreeListNode m_Previous;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var node = e.Node as TreeListNode;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(m_Previous, node));
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            m_Previous = node;
        }

        /// <summary>A click anywhere on a node's row (FullRowSelect) focuses the node and the column whose text (in the label, values joined by two spaces) lies under the mouse, or the last one right of the label; a left click on the focused node, right of its indent, opens its editor on that column (a mouse-down has already closed one open there).</summary>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            for (int i = 0, x = e.Node.Bounds.X; i < Columns.Count && e.X >= x; i++)
            {
                FocusedColumn = Columns[i];
                x += TextRenderer.MeasureText(((TreeListNode)e.Node).GetDisplayText(i) + "  ", Font).Width;
            }
            if (e.Button == MouseButtons.Left && e.X >= e.Node.Bounds.X && e.Node == FocusedNode && (m_EditNode != e.Node || m_EditColumn != FocusedColumn))
                ShowEditor();
            base.OnNodeMouseClick(e);
            RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, 0), e.Node as TreeListNode));
        }

        public TreeListNode AppendNode(object _nodeData, TreeListNode _parentNode)
        {
            return AppendNode(_nodeData, _parentNode, null);
        }

        public TreeListNode AppendNode(object _nodeData, TreeListNode _parentNode, object _tag)
        {
            var node = new TreeListNode { Tag = _tag };
            if (_nodeData is object[] values)
                node.SetValues(values);
            else if (_nodeData != null)
                node.SetValue(0, _nodeData);
            (_parentNode != null ? _parentNode.Nodes : Nodes).Add(node);
            return node;
        }

        /// <summary>
        /// The parent id is ignored and the node always goes to the root level, unlike DevExpress,
        /// which appends it under the node with that id.
        /// </summary>
        public TreeListNode AppendNode(object _nodeData, int _parentNodeId)
        {
            return AppendNode(_nodeData, (TreeListNode)null);
        }

        public void DeleteNode(TreeListNode _node)
        {
            _node?.Remove();
        }

        public void ClearNodes()
        {
            PostEditor();
            base.Nodes.Clear();
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SelectNode(TreeListNode _node)
        {
            SelectedNode = _node;
        }

        private DevExpress.XtraEditors.TextEdit m_Editor;
        private TreeListNode m_EditNode;
        private TreeListColumn m_EditColumn;

        /// <summary>Lays a text editor over the focused node's focused column cell, holding its value, unless ShowingEditor cancels; the cell is measured along the label as a click measures it, the last column's reaching the tree's right edge.</summary>
        public void ShowEditor()
        {
            PostEditor();
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            if (e.Cancel || FocusedNode == null || FocusedColumn == null)
                return;
            // This stub always edits with a plain TextEdit and ignores the column's ColumnEdit,
            // unlike DevExpress, which opens the column's repository item as the cell editor.
            if (m_Editor == null)
            {
                m_Editor = new DevExpress.XtraEditors.TextEdit { Visible = false };
                m_Editor.Leave += (s, a) => PostEditor();
                m_Editor.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) PostEditor(); };
                Controls.Add(m_Editor);
            }
            m_EditNode = FocusedNode;
            m_EditColumn = FocusedColumn;
            m_Editor.Text = m_EditNode.GetDisplayText(m_EditColumn.AbsoluteIndex);
            int x = m_EditNode.Bounds.X, i = 0;
            for (; i < m_EditColumn.AbsoluteIndex; i++)
                x += TextRenderer.MeasureText(m_EditNode.GetDisplayText(i) + "  ", Font).Width;
            int width = i < Columns.Count - 1 ? TextRenderer.MeasureText(m_EditNode.GetDisplayText(i) + "  ", Font).Width : Math.Max(ClientSize.Width - x, 100);
            m_Editor.SetBounds(x, m_EditNode.Bounds.Y, width, m_Editor.Height);
            m_Editor.Visible = true;
            m_Editor.Focus();
        }

        /// <summary>Closes the editor; typed text goes into the edited cell and raises CellValueChanged as the user's change.</summary>
        public void PostEditor()
        {
            TreeListNode node = m_EditNode;
            m_EditNode = null;
            if (node == null)
                return;
            m_Editor.Visible = false;
            if (m_Editor.Text != node.GetDisplayText(m_EditColumn.AbsoluteIndex))
            {
                node.SetValue(m_EditColumn, m_Editor.Text);
                RaiseCellValueChanged(node, m_EditColumn, m_Editor.Text);
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            PostEditor();
            base.OnBeforeSelect(e);
        }

        public int GetNodeIndex(TreeListNode _node)
        {
            return _node.Index;
        }

        public void SetNodeIndex(TreeListNode _node, int _index)
        {
            var siblings = _node.Parent != null ? _node.Parent.Nodes : base.Nodes;
            bool selected = SelectedNode == _node;
            siblings.Remove(_node);
            siblings.Insert(Math.Max(0, Math.Min(_index, siblings.Count)), _node);
            if (selected)
                SelectedNode = _node;
        }

        public void Sort(TreeListNode _parent, IComparer<TreeListNode> _comparer, bool _recursive)
        {
            StartSorting?.Invoke(this, EventArgs.Empty);
            var siblings = _parent != null ? _parent.Nodes : Nodes;
            var list = new List<TreeListNode>(siblings);
            list.Sort(_comparer);
            siblings.Clear();
            foreach (TreeListNode node in list)
            {
                siblings.Add(node);
                if (_recursive)
                    Sort(node, _comparer, true);
            }
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ClearSorting does nothing in this stub, unlike DevExpress, which removes sorting from
        /// the columns.
        /// </summary>
        public void ClearSorting()
        {
        }

        /// <summary>
        /// BestFitColumns does nothing in this stub, unlike DevExpress, which resizes the columns
        /// to fit their content.
        /// </summary>
        public void BestFitColumns()
        {
        }

        /// <summary>
        /// Column is always the focused column rather than the one under the point, unlike
        /// DevExpress, which reports the column at that location.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point _point)
        {
            return new TreeListHitInfo { Node = GetNodeAt(_point) as TreeListNode, Column = FocusedColumn };
        }

        internal void RaiseCellValueChanged(TreeListNode _node, TreeListColumn _column, object _value)
        {
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(_column, _node, _value) { ChangedByUser = true });
        }
    }
}
