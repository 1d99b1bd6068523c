// Stand-in for the DevExpress navigation controls (DevExpress.XtraBars.Navigation): the accordion is
// a tree view of its elements, the frame a panel that shows one page at a time.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle { Group, Item }

    public enum ExpandElementMode { Single, Multiple }

    public delegate void ElementClickEventHandler(object sender, ElementClickEventArgs e);

    public class ElementClickEventArgs : EventArgs
    {
        public ElementClickEventArgs(AccordionControlElement element) => Element = element;

        public AccordionControlElement Element { get; }
    }

    public class AccordionControl : TreeView, ISupportInitialize
    {
        public AccordionControl()
        {
            HideSelection = false;
            Elements = new AccordionControlElementCollection(Nodes, null);
        }

        public AccordionControlElementCollection Elements { get; }

        public event ElementClickEventHandler ElementClick;

        public bool AllowItemSelection { get; set; }
        /// <summary>
        /// This property is only stored and the stub never reads it. With Single, DevExpress
        /// collapses the other groups when one expands, but here they stay open.
        /// </summary>
        public ExpandElementMode ExpandElementMode { get; set; }
        /// <summary>
        /// ExpandGroupOnHeaderClick and ShowGroupExpandButtons change nothing in this stub. In
        /// DevExpress they decide whether clicking a group header toggles the group and whether the
        /// group's expand buttons are shown.
        /// </summary>
        public bool ExpandGroupOnHeaderClick { get; set; }
        public bool ShowGroupExpandButtons { get; set; }
        public object StyleController { get; set; }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            ElementClick?.Invoke(this, new ElementClickEventArgs((AccordionControlElement)e.Node.Tag));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class AccordionControlElement
    {
        private bool _expanded;

        public AccordionControlElement()
        {
            Node.Tag = this;
            Elements = new AccordionControlElementCollection(Node.Nodes, this);
        }

        internal TreeNode Node { get; } = new TreeNode();

        public AccordionControlElementCollection Elements { get; }
        public ElementStyle Style { get; set; }
        public string Name { get => Node.Name; set => Node.Name = value; }
        public string Text { get => Node.Text; set => Node.Text = value; }

        public bool Expanded
        {
            get => _expanded;
            set
            {
                _expanded = value;
                if (value)
                    Node.Expand();
                else
                    Node.Collapse();
            }
        }
    }

    /// <summary>Keeps the tree's nodes in step with the elements added or cleared.</summary>
    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        private readonly TreeNodeCollection _nodes;
        private readonly AccordionControlElement _owner;

        internal AccordionControlElementCollection(TreeNodeCollection nodes, AccordionControlElement owner)
        {
            _nodes = nodes;
            _owner = owner;
        }

        public void AddRange(AccordionControlElement[] elements)
        {
            foreach (var element in elements)
                Add(element);
        }

        protected override void InsertItem(int index, AccordionControlElement item)
        {
            base.InsertItem(index, item);
            _nodes.Insert(index, item.Node);
            if (_owner != null && _owner.Expanded)
                _owner.Node.Expand();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _nodes.Clear();
        }
    }

    public class NavigationPage : Panel
    {
        public NavigationPage()
        {
            Dock = DockStyle.Fill;
        }
    }

    public class NavigationFrame : Panel, ISupportInitialize
    {
        private NavigationPage _selectedPage;

        public List<NavigationPage> Pages { get; } = new List<NavigationPage>();

        public NavigationPage SelectedPage
        {
            get => _selectedPage;
            set
            {
                _selectedPage = value;
                foreach (var page in Pages)
                    page.Visible = page == value;
            }
        }

        public int SelectedPageIndex
        {
            get => Pages.IndexOf(_selectedPage);
            set => SelectedPage = Pages[value];
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
