/*
 * Tests MoreGame against a local HTTP server. Serve answers on a free loopback port, and the
 * MAKE7_HOSTS variable points games.example at that port. RunUntil pumps engine frames while real
 * time passes, so the real downloads of the list and its images can finish. Draw samples
 * GetRandomGame many times to see which game ids it can return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MoreGameTests
{
    private const string List =
        "<games>" +
        "<game id=\"1\" name=\"A\" linkImage=\"http://games.example/a.png\" linkAndroid=\"com.a\"/>" +
        "<game id=\"2\" name=\"B\" linkImage=\"http://games.example/b.png\" linkAndroid=\"com.b\"/>" +
        "<game id=\"3\" name=\"C\" linkImage=\"http://games.example/missing.png\" linkAndroid=\"com.c\"/>" +
        "</games>";

    /// <summary>
    /// A plain HTTP server on 127.0.0.1 (any Host header, as the game asks for games.example):
    /// the list for a path ending in .xml, a 3 x 5 PNG for a.png and b.png, 404 otherwise.
    /// </summary>
    private static TcpListener Serve()
    {
        // Port 0 lets the system choose a free port; it is read back from LocalEndpoint when
        // MAKE7_HOSTS is set.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        byte[] png = new Texture2D(3, 5).EncodeToPNG();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                // Once server.Stop runs in the test's finally block, the accept call throws and
                // the loop ends.
                try { client = await server.AcceptTcpClientAsync(); } catch (Exception) { return; }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    // Only the request line is read, and the path is its second word: "GET /x.xml
                    // HTTP/1.1" gives "/x.xml".
                    string[] request = (new StreamReader(stream).ReadLine() ?? "").Split(' ');
                    string path = request.Length > 1 ? request[1] : "";
                    // missing.png matches neither suffix, so it gets an empty body, which is
                    // answered as 404 below.
                    byte[] body = path.EndsWith(".xml") ? Encoding.UTF8.GetBytes(List) : path.EndsWith("a.png") || path.EndsWith("b.png") ? png : new byte[0];
                    // Content-Length and Connection: close tell the client where the body ends.
                    string head = "HTTP/1.1 " + (body.Length > 0 ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(body);
                }
            }
        });
        return server;
    }

    /// <summary>
    /// Runs frames until the downloads (real requests) are done, for at most 10 s.
    /// </summary>
    private static void RunUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // The 10 s cap makes a failed download end in the test's asserts instead of hanging the
        // run.
        while (!done() && watch.Elapsed.TotalSeconds < 10)
        {
            Engine.RunSeconds(0.05f);
            // The sleep lets real time pass for the server task and the pending requests.
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// The games GetRandomGame gives over many draws, by id.
    /// </summary>
    private static SortedDictionary<string, MoreGameItemData> Draw(MoreGame games)
    {
        SortedDictionary<string, MoreGameItemData> found = new SortedDictionary<string, MoreGameItemData>();
        for (int i = 0; i < 200; i++)
        {
            MoreGameItemData game = games.GetRandomGame();
            // Keying by id collapses repeated draws. The sorted keys can then be compared directly
            // with an ordered array.
            found[game.Id] = game;
        }
        return found;
    }

    [Fact]
    public void TheListIsParsedFromTheServedXmlAndLeavesOutTheExceptedGame()
    {
        new TestGame(toHome: false);
        TcpListener server = Serve();
        Environment.SetEnvironmentVariable("MAKE7_HOSTS", "games.example=127.0.0.1:" + ((IPEndPoint) server.LocalEndpoint).Port);
        try
        {
            MoreGame games = new MoreGame();
            MoreGame early = new MoreGame();
            // The exclusion is set before the list has loaded, and the Draw(early) check shows
            // that it still applies.
            early.ExceptId("3");
            // Nothing can be drawn until the served list has been downloaded and parsed.
            Assert.Null(games.GetRandomGame());
            RunUntil(() => games.GetRandomGame() != null && early.GetRandomGame() != null);

            SortedDictionary<string, MoreGameItemData> all = Draw(games);
            Assert.Equal(new[] { "1", "2", "3" }, all.Keys);
            Assert.Equal(new[] { "1", "2" }, Draw(early).Keys);
            games.ExceptId("2");
            Assert.Equal(new[] { "1", "3" }, Draw(games).Keys);

            MoreGameItemData a = all["1"], missing = all["3"];
            RunUntil(() => a.Texture != null);
            Assert.Equal("A", a.Name);
            Assert.Equal("com.a", a.LinkAndroid);
            Assert.Equal(3, a.Texture.width);
            Assert.Equal(5, a.Texture.height);
            Assert.Equal(TextureWrapMode.Clamp, a.Texture.wrapMode);
            // The 404 for missing.png leaves this game without a texture, while its entry is still
            // drawn.
            Assert.Null(missing.Texture);
        }
        finally
        {
            // The mapping is cleared so that later tests do not resolve games.example to this
            // stopped server.
            Environment.SetEnvironmentVariable("MAKE7_HOSTS", null);
            server.Stop();
        }
    }
}
