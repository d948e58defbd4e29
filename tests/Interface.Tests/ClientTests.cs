/*
 * Runs the client's jobs against the stand-in server of stubs/Server, started once for these tests on
 * port 8086, where App.config points ChatUrl and ScriptHubUrl: the chat of LoadWindow, built as
 * Program builds it, receiving and sending frames, and the download of the script catalogue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using Interface.Interfaces;
using Interface.View.SubView;
using Interface.Views;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;

namespace Interface.Tests
{
    /// <summary>
    /// IClassFixture starts this once for all tests of ClientTests; the catalogue file stays an
    /// empty temporary file until a test writes it, and Dispose stops the server before deleting
    /// that file.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly string CatalogPath = Path.GetTempFileName();
        public readonly HttpServer Host;

        public ServerFixture()
        {
            Host = Server.Program.Start(8086, CatalogPath);
        }

        public void Dispose()
        {
            Host.Stop();
            File.Delete(CatalogPath);
        }
    }

    public class ClientTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture Fixture;

        public ClientTests(ServerFixture Fixture)
        {
            this.Fixture = Fixture;
        }

        /// <summary>
        /// Pumps the window's messages, so that cards added through Invoke arrive, until Done holds
        /// or ten seconds pass.
        /// </summary>
        private static void PumpUntil(Func<bool> Done)
        {
            // The deadline does not fail the test: the loop just ends, and the assertions that
            // follow report what did arrive.
            var Until = DateTime.Now.AddSeconds(10);

            while (!Done() && DateTime.Now < Until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static WebSocket ConnectOtherClient(List<string> Received)
        {
            var Socket = new WebSocket("ws://localhost:8086/Chat");

            // OnMessage runs on the socket's own thread, so Received is locked here and wherever a
            // test reads it; the relay echoes to every client, so this socket also gets its own
            // frames.
            Socket.OnMessage += (sender, args) => { lock (Received) Received.Add(args.Data); };
            Socket.Connect();
            return Socket;
        }

        [Fact]
        public void ChatShowsOneCardForEachFullFrameFromAnotherClient()
        {
            var Window = new LoadWindow();
            Window.Show();

            try
            {
                var Panel = Window.Controls.OfType<ChatView>().Single().Controls.OfType<FlowLayoutPanel>().Single();

                using (var Other = ConnectOtherClient(new List<string>()))
                {
                    // From these three frames the test expects two cards: "Ann|hi" yields none,
                    // "Ann|pic|hi|there" takes Ann as the name and everything after the second
                    // bar, "hi|there", as the message, and Bob's frame gives the second card.
                    Other.Send("Ann|hi");
                    Other.Send("Ann|pic|hi|there");
                    Other.Send("Bob|http://localhost:8086/bob.png|yo");
                    // Waits for the second card, Bob's; disposing Other then closes its connection
                    // before the cards are checked.
                    PumpUntil(() => Panel.Controls.Count > 1);
                }

                var Cards = Panel.Controls.Cast<Control>().ToList();
                Assert.Equal(2, Cards.Count);
                Assert.Equal("Ann", Cards[0].Controls.Find("ChatUserNameLabel", true).Single().Text);
                Assert.Equal("hi|there", Cards[0].Controls.Find("MsgLabel", true).Single().Text);

                // The local path "pic" is not loaded as an avatar; the http address is.
                Assert.Equal(new[] { null, "http://localhost:8086/bob.png" },
                    Cards.Select(Card => ((PictureBox)Card.Controls.Find("UserPictureBox", true).Single()).ImageLocation));
            }
            finally
            {
                Window.Close();
            }
        }

        [Fact]
        public void ReturnSendsTheTypedTextClearsTheBoxAndShowsTheCardOnceItComesBack()
        {
            var Received = new List<string>();
            var Window = new LoadWindow();
            Window.Show();

            try
            {
                var Chat = Window.Controls.OfType<ChatView>().Single();
                var Panel = Chat.Controls.OfType<FlowLayoutPanel>().Single();
                var Box = Chat.Controls.OfType<Guna2TextBox>().Single();

                using (ConnectOtherClient(Received))
                {
                    Box.Text = "hello there";
                    // OnKeyDown is protected, so reflection calls it to raise the box's KeyDown
                    // event as a Return press would, with no real keyboard.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Box, new object[] { new KeyEventArgs(Keys.Return) });
                    // The box is already empty here, before any frame has come back from the
                    // server.
                    Assert.Equal("", Box.Text);

                    // The window's own card and the other client's copy both come from the relay's
                    // single broadcast of the sent frame.
                    PumpUntil(() => Panel.Controls.Count > 0 && Received.Count > 0);
                }

                lock (Received)
                    Assert.Equal(new[] { "User|aaa|hello there" }, Received);
                Assert.Equal("hello there", Assert.Single(Panel.Controls.Cast<Control>()).Controls.Find("MsgLabel", true).Single().Text);
            }
            finally
            {
                Window.Close();
            }
        }

        [Fact]
        public void ScriptHubDataHoldsTheServedEntriesInOrder()
        {
            // The server reads this file anew on each request, so writing it just before the
            // download is enough; the second entry's ThumbNail is an empty string.
            File.WriteAllText(Fixture.CatalogPath, "{\"Entries\":[{\"Name\":\"Fly\",\"Description\":\"Lets you fly\",\"ThumbNail\":\"http://localhost/fly.png\",\"ID\":\"7\"},"
                + "{\"Name\":\"Speed\",\"Description\":\"Runs fast\",\"ThumbNail\":\"\",\"ID\":\"8\"}]}");

            var Entries = WebInterface.GetScriptHubData().Entries;

            // Joining the fields with bars checks both their order and their content; the empty
            // ThumbNail leaves two bars side by side.
            Assert.Equal(new[] { "Fly|Lets you fly|http://localhost/fly.png|7", "Speed|Runs fast||8" },
                Entries.Select(Entry => $"{Entry.Name}|{Entry.Description}|{Entry.ThumbNail}|{Entry.ID}"));
        }
    }
}
