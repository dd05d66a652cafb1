// Stand-in for the component suite's bars (DevExpress.XtraBars): only the members that the two
// viewer controls use. Each dock control draws the bars docked on its side, one row a bar, with
// its items' captions (or the bar's Text when it has none), and grows to fit them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarCanDockStyle { Bottom }

    public enum BarDockStyle { Top, Bottom }

    public enum BarItemVisibility { Always }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public List<BarItem> Items { get; } = new List<BarItem>();

        public Control Form { get; set; }

        public ImageList Images { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Takes its items and dock controls; a dock control without a side gets the next of top,
        /// bottom, left and right in the order added.
        /// </summary>
        public void EndInit()
        {
            Items.ForEach(item => item.Manager = this);
            DockStyle[] sides = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            for (int i = 0; i < DockControls.Count; i++)
            {
                DockControls[i].Manager = this;
                if (DockControls[i].Dock == DockStyle.None)
                    DockControls[i].Dock = sides[i % sides.Length];
            }
            LayoutBars();
        }

        internal void LayoutBars()
        {
            DockControls.ForEach(dock => dock.LayoutBars());
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DisableClose { get; set; }

        public bool DisableCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }

        public string Text { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class BarItem
    {
        private string m_caption;

        internal BarManager Manager { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; Manager?.LayoutBars(); }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Never read in this stub, so every item's caption is drawn; in DevExpress, Visibility
        /// decides whether the item shows.
        /// </summary>
        public BarItemVisibility Visibility { get; set; }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }

        private int RowHeight
        {
            get { return Font.Height + 8; }
        }

        private List<Bar> DockedBars()
        {
            DockStyle side = Dock;
            return Manager.Bars.Where(bar => (bar.DockStyle == BarDockStyle.Top ? DockStyle.Top : DockStyle.Bottom) == side).ToList();
        }

        internal void LayoutBars()
        {
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
                Height = DockedBars().Count * RowHeight;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int top = 0;
            foreach (Bar bar in DockedBars())
            {
                string text = bar.LinksPersistInfo.Count == 0 ? bar.Text : string.Join("   ", bar.LinksPersistInfo.Select(link => link.Item.Caption));
                TextRenderer.DrawText(e.Graphics, text, Font, new Point(4, top + 4), ForeColor);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, top, Width, top);
                top += RowHeight;
            }
        }
    }
}
