/*
 * Stand-in for the chat and script hub server, on localhost only. The WebSocket path /Chat relays
 * each text frame it receives, unchanged, to every connected client, the sender included.
 * GET /ScriptHub answers with the catalogue file given as the first argument (by default
 * stubs/Server/ScriptHub.json), read anew for each request. Runs until stopped.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] Args)
        {
            Start(8085, Args.Length > 0 ? Args[0] : "stubs/Server/ScriptHub.json");
            Console.WriteLine("Listening on ws://localhost:8085/Chat and http://localhost:8085/ScriptHub");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpServer Start(int Port, string CatalogPath)
        {
            var Host = new HttpServer(IPAddress.Loopback, Port);

            Host.AddWebSocketService<ChatRelay>("/Chat");
            Host.OnGet += (sender, args) =>
            {
                if (args.Request.Url.AbsolutePath != "/ScriptHub")
                {
                    args.Response.StatusCode = 404;
                    args.Response.Close();
                    return;
                }

                args.Response.ContentType = "application/json; charset=utf-8";
                args.Response.WriteContent(File.ReadAllBytes(CatalogPath));
            };
            Host.Start();
            return Host;
        }
    }

    public class ChatRelay : WebSocketBehavior
    {
        protected override void OnMessage(MessageEventArgs args) => Sessions.Broadcast(args.Data);
    }
}
