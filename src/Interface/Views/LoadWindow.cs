/*
 * The client's one window: the live chat below a bar with the Explore button, which opens the script
 * catalogue in a window of its own. Closing this window closes the chat socket. The catalogue's WPF
 * host is created only inside the click handler, so the window itself needs no WPF to open.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Guna.UI2.WinForms;
using Interface.View.SubView;

namespace Interface.Views
{
    public class LoadWindow : Form
    {
        private Guna2Button ExploreButton;
        private ChatView ChatView;

        public LoadWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each click builds and shows a new modeless window, so repeated clicks open several
        /// catalogue windows side by side; the ElementHost fills each one with the WPF
        /// ExploreViewControl.
        /// </summary>
        private void ExploreButton_Click(object sender, EventArgs args) => new Form
        {
            BackColor = System.Drawing.Color.FromArgb(14, 15, 18),
            Size = new System.Drawing.Size(760, 420),
            Text = "Explore",
            Controls = { new ElementHost { Dock = DockStyle.Fill, Child = new ExploreViewControl() } }
        }.Show();

        private void LoadWindow_FormClosed(object sender, FormClosedEventArgs args) => ChatView.ChatHandler.Stop();

        /// <summary>
        /// Puts the 26-pixel-high button at (8, 8) and starts the chat at y = 42, just below it;
        /// SuspendLayout holds layout until every control has been added and set.
        /// </summary>
        private void InitializeComponent()
        {
            this.ExploreButton = new Guna2Button();
            this.ChatView = new ChatView();
            this.SuspendLayout();
            // 
            // ExploreButton
            // 
            this.ExploreButton.BorderColor = System.Drawing.Color.FromArgb(37, 39, 47);
            this.ExploreButton.BorderRadius = 4;
            this.ExploreButton.BorderThickness = 1;
            this.ExploreButton.FillColor = System.Drawing.Color.FromArgb(24, 26, 34);
            this.ExploreButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ExploreButton.ForeColor = System.Drawing.Color.White;
            this.ExploreButton.HoverState.BorderColor = System.Drawing.Color.FromArgb(47, 49, 57);
            this.ExploreButton.HoverState.FillColor = System.Drawing.Color.FromArgb(44, 46, 54);
            this.ExploreButton.Location = new System.Drawing.Point(8, 8);
            this.ExploreButton.Name = "ExploreButton";
            this.ExploreButton.Size = new System.Drawing.Size(92, 26);
            this.ExploreButton.TabIndex = 0;
            this.ExploreButton.Text = "Explore";
            this.ExploreButton.Click += new EventHandler(this.ExploreButton_Click);
            // 
            // ChatView
            // 
            this.ChatView.Location = new System.Drawing.Point(0, 42);
            this.ChatView.Name = "ChatView";
            this.ChatView.TabIndex = 1;
            // 
            // LoadWindow
            // 
            this.BackColor = System.Drawing.Color.FromArgb(14, 15, 18);
            this.ClientSize = new System.Drawing.Size(554, 328);
            this.Controls.Add(this.ChatView);
            this.Controls.Add(this.ExploreButton);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LoadWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Security";
            this.FormClosed += new FormClosedEventHandler(this.LoadWindow_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
