/*
 * Stand-in for the Guna UI2 WinForms library: panels, buttons, a text box, a round picture box and
 * a corner rounder, each on the plain Windows Forms control it resembles. The panel and the button
 * paint their FillColor with a BorderColor border of BorderThickness and BorderRadius corners; the
 * button takes its HoverState colours while the mouse is over it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI2.WinForms
{
    /// <summary>
    /// Colours that a control takes in one state, such as hovered, focused or disabled.
    /// </summary>
    public class Guna2State
    {
        public Color BorderColor { get; set; }
        public Color FillColor { get; set; }
        public Color ForeColor { get; set; }
        public Color PlaceholderForeColor { get; set; }
        public Control Parent { get; set; }
    }

    public class Guna2ShadowDecoration
    {
        public Control Parent { get; set; }
    }

    internal static class Guna2Shape
    {
        public static GraphicsPath RoundedRectangle(Rectangle Bounds, int Radius)
        {
            var Path = new GraphicsPath();
            var Diameter = Math.Min(Radius * 2, Math.Min(Bounds.Width, Bounds.Height));

            if (Diameter <= 0)
            {
                Path.AddRectangle(Bounds);
                return Path;
            }

            Path.AddArc(Bounds.X, Bounds.Y, Diameter, Diameter, 180, 90);
            Path.AddArc(Bounds.Right - Diameter, Bounds.Y, Diameter, Diameter, 270, 90);
            Path.AddArc(Bounds.Right - Diameter, Bounds.Bottom - Diameter, Diameter, Diameter, 0, 90);
            Path.AddArc(Bounds.X, Bounds.Bottom - Diameter, Diameter, Diameter, 90, 90);
            Path.CloseFigure();
            return Path;
        }

        public static void Paint(Graphics Graphics, Rectangle Bounds, Color Fill, Color Border, int Thickness, int Radius)
        {
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (var Path = RoundedRectangle(new Rectangle(Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1), Radius))
            {
                using (var Brush = new SolidBrush(Fill))
                    Graphics.FillPath(Brush, Path);

                if (Thickness > 0)
                    using (var Pen = new Pen(Border, Thickness))
                        Graphics.DrawPath(Pen, Path);
            }
        }
    }

    public class Guna2Panel : Panel
    {
        public Guna2Panel()
        {
            ResizeRedraw = true;
        }

        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public int BorderThickness { get; set; }
        public Color FillColor { get; set; }

        protected override void OnPaint(PaintEventArgs args)
        {
            base.OnPaint(args);
            Guna2Shape.Paint(args.Graphics, ClientRectangle, FillColor, BorderColor, BorderThickness, BorderRadius);
        }
    }

    public class Guna2Button : Button
    {
        private bool Hovered;

        /// <summary>
        /// Animated is stored only: the hover colours switch at once here, whereas the Guna button
        /// fades between states when Animated is set.
        /// </summary>
        public bool Animated { get; set; }
        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public int BorderThickness { get; set; }
        public Color FillColor { get; set; }
        public int PressedDepth { get; set; }
        public Guna2State HoverState { get; } = new Guna2State();

        protected override void OnMouseEnter(EventArgs args)
        {
            Hovered = true;
            Invalidate();
            base.OnMouseEnter(args);
        }

        protected override void OnMouseLeave(EventArgs args)
        {
            Hovered = false;
            Invalidate();
            base.OnMouseLeave(args);
        }

        protected override void OnPaint(PaintEventArgs args)
        {
            args.Graphics.Clear(Parent?.BackColor ?? BackColor);
            Guna2Shape.Paint(args.Graphics, ClientRectangle,
                Hovered && !HoverState.FillColor.IsEmpty ? HoverState.FillColor : FillColor,
                Hovered && !HoverState.BorderColor.IsEmpty ? HoverState.BorderColor : BorderColor,
                BorderThickness, BorderRadius);
            TextRenderer.DrawText(args.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>
    /// An editable text box; FillColor is its background and DefaultText its starting text.
    /// </summary>
    public class Guna2TextBox : TextBox
    {
        /// <summary>
        /// Animated, BorderColor, BorderRadius, PlaceholderText, PlaceholderForeColor, the three
        /// states and ShadowDecoration are stored only: this box draws no border, rounding,
        /// placeholder or state colours, whereas Guna2TextBox shows PlaceholderText while it is
        /// empty.
        /// </summary>
        public bool Animated { get; set; }
        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public string DefaultText { get => Text; set => Text = value; }
        public Color FillColor { get => BackColor; set => BackColor = value; }
        public Color PlaceholderForeColor { get; set; }
        public string PlaceholderText { get; set; }
        public Guna2State DisabledState { get; } = new Guna2State();
        public Guna2State FocusedState { get; } = new Guna2State();
        public Guna2State HoverState { get; } = new Guna2State();
        public Guna2ShadowDecoration ShadowDecoration { get; } = new Guna2ShadowDecoration();
    }

    public class Guna2CirclePictureBox : PictureBox
    {
        public Color FillColor { get => BackColor; set => BackColor = value; }

        protected override void OnResize(EventArgs args)
        {
            base.OnResize(args);

            using (var Path = new GraphicsPath())
            {
                Path.AddEllipse(ClientRectangle);
                Region = new Region(Path);
            }
        }
    }

    /// <summary>
    /// Rounds the corners of TargetControl by BorderRadius, again whenever it resizes.
    /// </summary>
    public class Guna2Elipse : Component
    {
        private Control Target;
        private int Radius;

        public Control TargetControl
        {
            get => Target;
            set
            {
                Target = value;
                Target.Resize += (sender, args) => Apply();
                Apply();
            }
        }

        public int BorderRadius
        {
            get => Radius;
            set
            {
                Radius = value;
                Apply();
            }
        }

        private void Apply()
        {
            if (Target != null)
                using (var Path = Guna2Shape.RoundedRectangle(new Rectangle(Point.Empty, Target.Size), Radius))
                    Target.Region = new Region(Path);
        }
    }
}
