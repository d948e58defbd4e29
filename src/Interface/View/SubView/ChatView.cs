/*
 * Shows a live chat in which one static handler owns a single WebSocket, and each incoming text
 * frame of the form name|avatar|message becomes a card added to a flowing panel. Building the view
 * lays out the controls, ties the custom scroll bars to that panel and starts the handler with
 * this view as the shared target, so only the most recently built view receives messages. Socket
 * events can arrive off the UI thread, so cards are added through Invoke. Pressing Return sends
 * the typed text in the same three-field form and clears the box, but the panel gains nothing
 * until a frame comes back over the socket.
 */
using Guna.UI.WinForms;
using Guna.UI2.WinForms;
using System;
using System.Windows.Forms;
using WebSocketSharp;

namespace Interface.View.SubView
{
    public class ChatView : UserControl
    {
        private GunaHScrollBar gunaHScrollBar1;
        private GunaVScrollBar gunaVScrollBar1;
        private FlowLayoutPanel ChatBasePanel;
        private Guna2TextBox MessageTextBox;
        private System.ComponentModel.IContainer components = null;

        public ChatView()
        {
            InitializeComponent();

            // Ties the Guna scroll bars to ChatBasePanel; the horizontal bar has zero size and
            // transparent colours in InitializeComponent, so only the vertical bar shows.
            var PanelHelper = new Guna.UI.Lib.ScrollBar.PanelScrollHelper.VScrollBarPanelHelper(ChatBasePanel, gunaVScrollBar1, true);
            var HorPanelHelper = new Guna.UI.Lib.ScrollBar.PanelScrollHelper.HScrollBarPanelHelper(ChatBasePanel, gunaHScrollBar1, true);

            // Start replaces the handler's shared view and socket, then connects synchronously, so
            // construction waits for the connection attempt.
            ChatHandler.Start(this);
            
        }

        /// <summary>
        /// Holds state shared by the whole process, one view and one socket; Start must run before
        /// Send or Stop, since ChatSocket is only assigned there.
        /// </summary>
        public static class ChatHandler
        {
            private static ChatView ChatView;
            private static WebSocket ChatSocket;

            private static void ChatSocket_OnOpen(object sender, EventArgs args) => Console.WriteLine("Chat WebSocket Opened");

            private static void ChatSocket_OnMessage(object sender, MessageEventArgs args)
            {
                // Splits into at most three parts so the message text may itself contain '|':
                // "Ann|pic|hi|there" gives "Ann", "pic" and "hi|there".
                var Data = args.Data.Split(new[] { '|' }, 3);

                // Frames with fewer than two separators, such as "Ann|hi", are dropped without any
                // output.
                if (Data.Length < 3)
                    return;

                // The fields become user name, avatar URL and message text, in that order.
                ChatView.SetChatBoxText(Data[0], Data[1], Data[2]);
            }

            /// <summary>
            /// Sends the value's ToString() result as a text frame, so any type works as long as
            /// its ToString() yields the three-field form.
            /// </summary>
            public static void Send<T>(T Data) => ChatSocket.Send(Data.ToString());

            public static void Start(ChatView _ChatView)
            {
                ChatView = _ChatView;

                ChatSocket = new WebSocket(System.Configuration.ConfigurationManager.AppSettings["ChatUrl"]);

                ChatSocket.OnOpen += new EventHandler(ChatSocket_OnOpen);

                ChatSocket.OnMessage += new EventHandler<MessageEventArgs>(ChatSocket_OnMessage);

                ChatSocket.Connect();
            }

            public static void Stop() => ChatSocket.Close();
        }


        /// <summary>
        /// Adds a chat message to the chat panel.
        /// </summary>
        public void SetChatBoxText(string UserName,string AvatarUrl,string Message) => 
            this.Invoke((MethodInvoker)(() => { ChatBasePanel.Controls.Add(DrawChatClient(UserName,AvatarUrl,Message)); }));


        /// <summary>
        /// Builds one 540×100 card with the name beside a 30×30 avatar, the local time at top
        /// right, and the message in a bordered 484×56 box below. Locations matter only inside the
        /// card, because the FlowLayoutPanel positions the card itself.
        /// </summary>
        public Control DrawChatClient(string UserName,string AvatarUrl,string Message)
        {
            var MsgPanel = new Guna2Panel 
            {
                BorderColor = System.Drawing.Color.FromArgb(27, 29, 37),
                BorderRadius = 4,
                BorderThickness = 1,
                FillColor = System.Drawing.Color.FromArgb(14, 15, 18),
                Location = new System.Drawing.Point(40, 36),
                Name = "MsgPanelBase",
                Size = new System.Drawing.Size(484, 56),
                TabIndex = 3
            };

            // Setting ImageLocation makes the PictureBox fetch the avatar itself, so only an http or
            // https AvatarUrl is used; any other, such as a local or network path, leaves it empty.
            var UserPic = new PictureBox {
                BackColor = System.Drawing.Color.FromArgb(20, 21, 27),
                Location = new System.Drawing.Point(3, 3),
                Name = "UserPictureBox",
                Size = new System.Drawing.Size(30, 30),
                SizeMode = PictureBoxSizeMode.StretchImage,
                TabIndex = 0,
                TabStop = false,
                ImageLocation = Uri.TryCreate(AvatarUrl, UriKind.Absolute, out var AvatarUri) && (AvatarUri.Scheme == Uri.UriSchemeHttp || AvatarUri.Scheme == Uri.UriSchemeHttps) ? AvatarUrl : null
            };

            var CircleUserPic = new Guna2Elipse();
            CircleUserPic.TargetControl = UserPic;
            CircleUserPic.BorderRadius = 10;

            MsgPanel.Controls.Add(new GunaLabel 
            { 
                Font = new System.Drawing.Font("Segoe UI", 9F),
                Location = new System.Drawing.Point(2, 2),
                Name = "MsgLabel",
                Size = new System.Drawing.Size(480, 52),
                TabIndex = 0,
                Text = Message 
            });

            return new Guna2Panel
            {
                BackColor = System.Drawing.Color.FromArgb(14, 15, 18),
                FillColor = System.Drawing.Color.FromArgb(14, 15, 18),
                Location = new System.Drawing.Point(3, 3),
                Name = "ChatMsgBasePanel",
                Size = new System.Drawing.Size(540, 100),
                TabIndex = 0,
                Controls =
                {
                    new GunaLabel
                    {
                        // The time is read from the local clock when the card is built, not taken
                        // from the frame, and formats like "3:07 PM".
                        Font = new System.Drawing.Font("Segoe UI", 7.5F),
                        ForeColor = System.Drawing.Color.FromArgb(105, 131, 169),
                        Location = new System.Drawing.Point(470, 5),
                        Name = "TimeLabel",
                        Size = new System.Drawing.Size(60, 30),
                        TabIndex = 4,
                        Text = DateTime.Now.ToString("h:mm tt"),
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter
                    },

                    MsgPanel,

                    new GunaLabel
                    {
                        Font = new System.Drawing.Font("Segoe UI Semibold", 10.5F,System.Drawing.FontStyle.Bold ),
                        ForeColor = System.Drawing.Color.FromArgb(105, 131, 169),
                        Location = new System.Drawing.Point(37, 3),
                        Name = "ChatUserNameLabel",
                        Size = new System.Drawing.Size(76, 30),
                        TabIndex = 1,
                        Text = UserName,
                        TextAlign = System.Drawing.ContentAlignment.MiddleLeft
                    },

                    UserPic
                }
            };
        }

        private void MessageTextBox_KeyDown(object sender, KeyEventArgs args)
        {
            // Only Return sends, and only when text was typed; other keys fall through to normal text editing.
            if (args.KeyCode == Keys.Return)
                if (!string.IsNullOrEmpty(MessageTextBox.Text))
                {
                    var UserName = "User";

                    // Builds the same name|avatar|message frame that ChatSocket_OnMessage parses,
                    // with fixed values in the first two fields.
                    ChatHandler.Send(UserName + "|aaa|" + MessageTextBox.Text);

                    // The box is cleared after Send returns; the local panel is not updated here.
                    MessageTextBox.Text = "";
                }
        }

        /// <summary>
        /// Disposes designer components only on explicit disposal, then lets the base control
        /// release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the view and subscribes MessageTextBox_KeyDown, the only path by which chat
        /// messages are sent.
        /// </summary>
        private void InitializeComponent()
        {
            this.gunaHScrollBar1 = new GunaHScrollBar();
            this.gunaVScrollBar1 = new GunaVScrollBar();
            this.ChatBasePanel = new FlowLayoutPanel();
            this.MessageTextBox = new Guna2TextBox();
            this.SuspendLayout();
            // 
            // gunaHScrollBar1
            // 
            this.gunaHScrollBar1.BackColor = System.Drawing.Color.Transparent;
            this.gunaHScrollBar1.LargeChange = 10;
            this.gunaHScrollBar1.Location = new System.Drawing.Point(3, 193);
            this.gunaHScrollBar1.Maximum = 100;
            this.gunaHScrollBar1.Name = "gunaHScrollBar1";
            this.gunaHScrollBar1.Radius = 0;
            this.gunaHScrollBar1.ScrollbarSize = 0;
            this.gunaHScrollBar1.ScrollIdleColor = System.Drawing.Color.Transparent;
            this.gunaHScrollBar1.Size = new System.Drawing.Size(72, 10);
            this.gunaHScrollBar1.TabIndex = 0;
            this.gunaHScrollBar1.ThumbColor = System.Drawing.Color.Transparent;
            this.gunaHScrollBar1.ThumbHoverColor = System.Drawing.Color.Transparent;
            this.gunaHScrollBar1.ThumbPressedColor = System.Drawing.Color.Transparent;
            this.gunaHScrollBar1.ThumbSize = 0;
            // 
            // gunaVScrollBar1
            // 
            this.gunaVScrollBar1.LargeChange = 10;
            this.gunaVScrollBar1.Location = new System.Drawing.Point(455, 3);
            this.gunaVScrollBar1.Margin = new Padding(0);
            this.gunaVScrollBar1.Maximum = 100;
            this.gunaVScrollBar1.Name = "gunaVScrollBar1";
            this.gunaVScrollBar1.ScrollIdleColor = System.Drawing.Color.FromArgb(25, 26, 33);
            this.gunaVScrollBar1.Size = new System.Drawing.Size(10, 200);
            this.gunaVScrollBar1.TabIndex = 1;
            this.gunaVScrollBar1.ThumbColor = System.Drawing.Color.FromArgb(37, 39, 47);
            this.gunaVScrollBar1.ThumbHoverColor = System.Drawing.Color.FromArgb(37, 39, 47);
            this.gunaVScrollBar1.ThumbPressedColor = System.Drawing.Color.FromArgb(37, 39, 47);
            // 
            // ChatBasePanel
            // 
            this.ChatBasePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ChatBasePanel.Location = new System.Drawing.Point(4, 0);
            this.ChatBasePanel.Name = "ChatBasePanel";
            this.ChatBasePanel.Size = new System.Drawing.Size(546, 236);
            this.ChatBasePanel.TabIndex = 2;
            // 
            // MessageTextBox
            // 
            this.MessageTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.MessageTextBox.Animated = true;
            this.MessageTextBox.BorderColor = System.Drawing.Color.FromArgb(27, 29, 37);
            this.MessageTextBox.BorderRadius = 2;
            this.MessageTextBox.Cursor = Cursors.IBeam;
            this.MessageTextBox.DefaultText = "";
            this.MessageTextBox.DisabledState.BorderColor = System.Drawing.Color.FromArgb(27, 29, 37);
            this.MessageTextBox.DisabledState.FillColor = System.Drawing.Color.FromArgb(14, 15, 18);
            this.MessageTextBox.DisabledState.ForeColor = System.Drawing.Color.FromArgb(105, 131, 169);
            this.MessageTextBox.DisabledState.Parent = this.MessageTextBox;
            this.MessageTextBox.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(105, 131, 169);
            this.MessageTextBox.FillColor = System.Drawing.Color.FromArgb(14, 15, 18);
            this.MessageTextBox.FocusedState.BorderColor = System.Drawing.Color.FromArgb(58, 113, 193);
            this.MessageTextBox.FocusedState.FillColor = System.Drawing.Color.FromArgb(14, 15, 18);
            this.MessageTextBox.FocusedState.Parent = this.MessageTextBox;
            this.MessageTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MessageTextBox.ForeColor = System.Drawing.Color.FromArgb(105, 131, 169);
            this.MessageTextBox.HoverState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            this.MessageTextBox.HoverState.Parent = this.MessageTextBox;
            this.MessageTextBox.Location = new System.Drawing.Point(34, 250);
            this.MessageTextBox.Name = "MessageTextBox";
            this.MessageTextBox.PasswordChar = '\0';
            this.MessageTextBox.PlaceholderForeColor = System.Drawing.Color.FromArgb(105, 131, 169);
            this.MessageTextBox.PlaceholderText = "";
            this.MessageTextBox.SelectedText = "";
            this.MessageTextBox.ShadowDecoration.Parent = this.MessageTextBox;
            this.MessageTextBox.Size = new System.Drawing.Size(486, 26);
            this.MessageTextBox.TabIndex = 0;
            this.MessageTextBox.KeyDown += new KeyEventHandler(this.MessageTextBox_KeyDown);
            // 
            // ChatView
            // 
            this.BackColor = System.Drawing.Color.FromArgb(14, 15, 18);
            this.Controls.Add(this.MessageTextBox);
            this.Controls.Add(this.ChatBasePanel);
            this.Controls.Add(this.gunaVScrollBar1);
            this.Controls.Add(this.gunaHScrollBar1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "ChatView";
            this.Size = new System.Drawing.Size(554, 286);
            this.ResumeLayout(false);
        }
    }
}
