/*
 * Shows the script catalogue as a grid of cards inside a WPF control. The entry data is fetched
 * once in the constructor. The visuals wait for the Loaded event, when a Windows Forms flow panel
 * is hosted in the DockPanel through a borderless child form. Each entry is then recorded by name
 * and turned into a card, with short delays around each one so cards appear one after another.
 * Because the awaits resume on the UI thread, every control is created and added there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms.Integration;
using Guna.UI.WinForms;
using Guna.UI2.WinForms;
using Interface.Interfaces;
using Interface.Static.Data;
using WinForms = System.Windows.Forms;

public partial class ExploreViewControl : System.Windows.Controls.UserControl
{
    /// <summary>
    /// Assigned only in the constructor; its Entries drive the cards built in UserControl_Loaded.
    /// </summary>
    private readonly ScriptHubHolder Data;

    /// <summary>
    /// Keyed by entry Name, so a repeated name overwrites the earlier entry, though a card is still
    /// drawn for each one.
    /// </summary>
    private readonly Dictionary<string, ScriptHubStructure> DictData = new Dictionary<string, ScriptHubStructure>();

    public ExploreViewControl()
    {
        InitializeComponent();

        // GetScriptHubData is called synchronously, so construction waits for it to return.
        Data = WebInterface.GetScriptHubData();
    }

    private async void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs args)
    {
        // Waits 300 ms after Loaded before building the hosted panel.
        await Task.Delay(300);

        var LayoutPanel = new WinForms.FlowLayoutPanel
        {
            BackColor = System.Drawing.Color.FromArgb(14, 15, 18),
            Dock = WinForms.DockStyle.Fill,
            AutoScroll = true
        };

        // A Form can sit inside another control only with TopLevel set to false; here it wraps the
        // panel as the WindowsFormsHost child.
        var HostForm = new WinForms.Form
        {
            FormBorderStyle = WinForms.FormBorderStyle.None,
            BackColor = System.Drawing.Color.FromArgb(14, 15, 18),
            TopLevel = false
        };

        HostForm.Controls.Add(LayoutPanel);

        TestDock.Children.Add(new WindowsFormsHost { Child = HostForm });

        // Each entry adds about 60 ms of delay, so 20 entries finish roughly 1.5 s after Loaded,
        // counting the initial 300 ms.
        foreach (var Script in Data.Entries)
        {
            DictData[Script.Name] = Script;

            await Task.Delay(30);

            // The FlowLayoutPanel ignores each card's Location, wraps cards into rows and scrolls
            // once they overflow, since AutoScroll is on.
            LayoutPanel.Controls.Add(DrawGameItem(Script.Name, Script.Description, Script.ThumbNail, Script.ID));

            await Task.Delay(30);
        }
    }

    /// <summary>
    /// Builds a 234×118 card with the name and description on the left, a 40×40 round thumbnail at
    /// top right, an Execute Script button at bottom left and the id at bottom right.
    /// </summary>
    private WinForms.Control DrawGameItem(string Name, string Desc, string Thumbnail, string Id)
    {
        var ExecuteButton = new Guna2Button
        {
            Animated = true,
            BorderColor = System.Drawing.Color.FromArgb(37, 39, 47),
            BorderRadius = 4,
            BorderThickness = 1,
            FillColor = System.Drawing.Color.FromArgb(24, 26, 34),
            Font = new System.Drawing.Font("Segoe UI", 9F),
            ForeColor = System.Drawing.Color.White,
            Location = new System.Drawing.Point(6, 82),
            Name = "guna2Button1",
            PressedDepth = 0,
            Size = new System.Drawing.Size(92, 26),
            TabIndex = 3,
            Text = "Execute Script"
        };

        // Hover colours are set after construction because HoverState is a nested state object
        // rather than a plain property.
        ExecuteButton.HoverState.BorderColor = System.Drawing.Color.FromArgb(47, 49, 57);
        ExecuteButton.HoverState.FillColor = System.Drawing.Color.FromArgb(44, 46, 54);

        ExecuteButton.Click += (sender, args) => Console.WriteLine("Hello world");

        var ItemPanel = new Guna2Panel
        {
            BorderColor = System.Drawing.Color.FromArgb(27, 29, 37),
            BorderRadius = 4,
            BorderThickness = 1,
            Location = new System.Drawing.Point(3, 3),
            Name = "guna2Panel1",
            Size = new System.Drawing.Size(234, 118),
            TabIndex = 0
        };

        ItemPanel.Controls.Add(new GunaLabel
        {
            Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0),
            ForeColor = System.Drawing.Color.FromArgb(123, 131, 141),
            Location = new System.Drawing.Point(178, 82),
            Name = "gunaLabel3",
            Size = new System.Drawing.Size(46, 26),
            TabIndex = 4,
            Text = "Id : " + Id,
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter
        });

        ItemPanel.Controls.Add(ExecuteButton);

        ItemPanel.Controls.Add(new Guna2CirclePictureBox
        {
            FillColor = System.Drawing.Color.FromArgb(24, 26, 34),
            Font = new System.Drawing.Font("Segoe UI", 9F),
            ForeColor = System.Drawing.Color.White,
            ImageLocation = Thumbnail,
            Location = new System.Drawing.Point(184, 6),
            Name = "guna2CircleButton1",
            Size = new System.Drawing.Size(40, 40),
            TabIndex = 2,
            WaitOnLoad = false,
            SizeMode = WinForms.PictureBoxSizeMode.StretchImage
        });

        ItemPanel.Controls.Add(new GunaLabel
        {
            Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0),
            ForeColor = System.Drawing.Color.FromArgb(123, 131, 141),
            Location = new System.Drawing.Point(6, 40),
            Name = "gunaLabel2",
            Size = new System.Drawing.Size(170, 30),
            TabIndex = 1,
            Text = Desc,
            TextAlign = System.Drawing.ContentAlignment.MiddleLeft
        });

        ItemPanel.Controls.Add(new GunaLabel
        {
            Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold),
            Location = new System.Drawing.Point(6, 6),
            Name = "gunaLabel1",
            Size = new System.Drawing.Size(154, 30),
            ForeColor = System.Drawing.Color.White,
            TabIndex = 0,
            Text = Name,
            TextAlign = System.Drawing.ContentAlignment.MiddleLeft
        });

        return ItemPanel;
    }
}
