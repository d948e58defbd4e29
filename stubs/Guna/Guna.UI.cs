/*
 * Stand-in for the Guna UI WinForms library: the label, the two scroll bars and the helpers that tie
 * a scroll bar to a panel, written on the plain Windows Forms controls they resemble. The colour
 * properties of the bars are stored only, since the native bars paint themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    public class GunaLabel : Label
    {
    }

    public class GunaVScrollBar : VScrollBar
    {
        public Color ScrollIdleColor { get; set; }
        public Color ThumbColor { get; set; }
        public Color ThumbHoverColor { get; set; }
        public Color ThumbPressedColor { get; set; }
    }

    public class GunaHScrollBar : HScrollBar
    {
        public GunaHScrollBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public int Radius { get; set; }
        public int ScrollbarSize { get; set; }
        public int ThumbSize { get; set; }
        public Color ScrollIdleColor { get; set; }
        public Color ThumbColor { get; set; }
        public Color ThumbHoverColor { get; set; }
        public Color ThumbPressedColor { get; set; }
    }
}

namespace Guna.UI.Lib.ScrollBar.PanelScrollHelper
{
    /// <summary>
    /// Keeps a scroll bar and a panel's scroll position in step: the bar's range follows the panel's
    /// content as controls come and go or the panel resizes, and moving the bar scrolls the panel.
    /// </summary>
    public abstract class ScrollBarPanelHelper
    {
        private readonly ScrollableControl Panel;
        private readonly System.Windows.Forms.ScrollBar Bar;
        private readonly bool Vertical;

        protected ScrollBarPanelHelper(ScrollableControl Panel, System.Windows.Forms.ScrollBar Bar, bool AutoScroll, bool Vertical)
        {
            this.Panel = Panel;
            this.Bar = Bar;
            this.Vertical = Vertical;

            Panel.AutoScroll = AutoScroll;
            Panel.ControlAdded += (sender, args) => SyncBar();
            Panel.ControlRemoved += (sender, args) => SyncBar();
            Panel.Resize += (sender, args) => SyncBar();
            Panel.Scroll += (sender, args) => SyncBar();
            Panel.MouseWheel += (sender, args) => SyncBar();
            Bar.Scroll += (sender, args) => SyncPanel();

            SyncBar();
        }

        private void SyncBar()
        {
            var Hidden = Math.Max(0, Vertical ? Panel.DisplayRectangle.Height - Panel.ClientSize.Height : Panel.DisplayRectangle.Width - Panel.ClientSize.Width);
            var Position = Vertical ? -Panel.AutoScrollPosition.Y : -Panel.AutoScrollPosition.X;

            Bar.Minimum = 0;
            Bar.Maximum = Hidden + Bar.LargeChange - 1;
            Bar.Value = Math.Min(Math.Max(0, Position), Hidden);
        }

        private void SyncPanel()
        {
            var Position = Panel.AutoScrollPosition;

            Panel.AutoScrollPosition = Vertical ? new Point(-Position.X, Bar.Value) : new Point(Bar.Value, -Position.Y);
        }
    }

    public class VScrollBarPanelHelper : ScrollBarPanelHelper
    {
        public VScrollBarPanelHelper(ScrollableControl Panel, System.Windows.Forms.ScrollBar Bar, bool AutoScroll) : base(Panel, Bar, AutoScroll, true)
        {
        }
    }

    public class HScrollBarPanelHelper : ScrollBarPanelHelper
    {
        public HScrollBarPanelHelper(ScrollableControl Panel, System.Windows.Forms.ScrollBar Bar, bool AutoScroll) : base(Panel, Bar, AutoScroll, false)
        {
        }
    }
}
