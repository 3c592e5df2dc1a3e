/*
 * Exercises the SDK and GDK helpers directly, outside any screen: a TCP client talking to a local
 * echo server, the file, zip and text helpers, a threaded download list, JSON and resource
 * loading, and assorted utilities. Each test instance gets its own temporary folder, made in the
 * constructor and deleted with all its contents by Dispose. Network tests wrap the client in a
 * Session that subscribes to the client's static events and unsubscribes on dispose, so one test's
 * handlers never record another test's traffic. Asynchronous results are awaited with Wait, which
 * polls for up to five seconds. Tests that change shared static state (the log threshold, the www
 * root path, Console output) put it back in finally blocks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Assets.Scripts.GDK;
using FrameWork.Scripts.Module;
using SDK.Scripts.App;
using SDK.Scripts.Module;
using SDK.Scripts.Network;
using SDK.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// The SDK's and GDK's library calls that no screen uses: the TCP client against the echo stand-in, the file, zip,
/// download and www helpers, and the utilities.
/// </summary>
public class LibraryTests : IDisposable
{
    /// <summary>
    /// A GUID in the name gives every instance its own folder; xUnit makes a new instance per test,
    /// so tests never share files.
    /// </summary>
    readonly string temp = Path.Combine(Path.GetTempPath(), "library-tests-" + Guid.NewGuid().ToString("N"));

    public LibraryTests() { Directory.CreateDirectory(temp); }

    /// <summary>
    /// Recursive delete, so whatever a test leaves behind, nested folders included, goes with the
    /// folder.
    /// </summary>
    public void Dispose() { Directory.Delete(temp, true); }

    /// <summary>
    /// Returns false after 5000 ms instead of blocking forever, so a missing event fails the
    /// Assert.True around it rather than hanging the run.
    /// </summary>
    static bool Wait(Func<bool> done) { return SpinWait.SpinUntil(done, 5000); }

    /// <summary>A client of a running echo server, with the client's three events recorded while it runs.</summary>
    sealed class Session : IDisposable
    {
        /// <summary>
        /// The server is only started in the constructor when serverUp is true; otherwise it stays
        /// idle and Dispose leaves it alone.
        /// </summary>
        public readonly EchoServer server = new EchoServer();
        public readonly TCPClict client;
        public readonly List<bool> connects = new List<bool>();
        public readonly List<NetMsg> received = new List<NetMsg>();
        /// <summary>
        /// Changed with Interlocked and read by Wait lambdas on the test thread.
        /// </summary>
        public int disconnects;
        readonly bool serverUp;

        public Session(bool serverUp = true)
        {
            this.serverUp = serverUp;
            // With no server, FreePort supplies a loopback port that was free a moment ago, so the
            // connect attempt finds nobody listening.
            int port = serverUp ? server.Start() : FreePort();
            client = new TCPClict("127.0.0.1", port);
            // The events are static, so every handler added here must be removed in Dispose, or
            // later sessions would keep feeding these lists.
            TCPClict.NetConnEvent += OnConnect;
            TCPClict.NetDataRecv += OnData;
            TCPClict.NetDisEvent += OnDis;
        }

        /// <summary>
        /// The lists are locked because handlers add to them while the test thread polls Count
        /// through Wait.
        /// </summary>
        void OnConnect(bool ok) { lock (connects) connects.Add(ok); }
        void OnData(NetMsg msg) { lock (received) received.Add(msg); }
        void OnDis() { Interlocked.Increment(ref disconnects); }

        static int FreePort()
        {
            // Port 0 lets the OS pick an unused port; the listener is stopped at once so the port
            // is left closed.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            TCPClict.NetConnEvent -= OnConnect;
            TCPClict.NetDataRecv -= OnData;
            TCPClict.NetDisEvent -= OnDis;
            // Close() without arguments raises no NetDisEvent (see the close test), so disposing
            // does not bump the counter of a finished test.
            client.Close();
            if (serverUp) server.Stop();
        }
    }

    /// <summary>
    /// The GZipStream must be disposed before ToArray so its trailer is written;
    /// MemoryStream.ToArray still works after the gzip stream closes it.
    /// </summary>
    static byte[] Gzip(string text)
    {
        MemoryStream ms = new MemoryStream();
        using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal)) gz.Write(Encoding.UTF8.GetBytes(text));
        return ms.ToArray();
    }

    // ---- TCP client ----

    [Fact]
    public void TheClientSendsAMessageWithNetworkOrderHeadersAndGetsTheEchoBackParsed()
    {
        using Session s = new Session();
        byte[] wire = null;
        // Static UDSocket event: AsSpan(0, len).ToArray copies only the bytes received, and ??=
        // keeps just the first chunk, which holds the outgoing frame echoed back.
        UDSocket.NetRecvMsgEventHandler raw = (sender, bytes, len) => wire ??= bytes.AsSpan(0, len).ToArray();
        UDSocket.NetDataRecv += raw;
        try
        {
            s.client.Connect();
            Assert.True(Wait(() => s.connects.Count == 1));
            Assert.True(s.connects[0]);
            Assert.True(s.client.IsConnected);

            // 37 = 16-byte conn-server header + 16-byte message header + 5 body bytes; the message
            // header's own length is 21 = 16 + 5. Seq 7, cmd 1001, proxy cmd 3, server 9 and type
            // 1 come back in the parsed headers below.
            Assert.Equal(37, s.client.SendMsg(7, 1001, 0, Encoding.UTF8.GetBytes("hello"), 3, 9, 1));
            Assert.True(Wait(() => s.received.Count == 1));
        }
        finally { UDSocket.NetDataRecv -= raw; }

        NetMsg msg = s.received[0];
        Assert.Equal((21, 1001, 7, "hello"), (msg.msgHead.mLen, msg.msgHead.mCmd, msg.msgHead.mSeq, Encoding.UTF8.GetString(msg.msgBody)));
        Assert.Equal((37, 1, 9, 3), (msg.msgProxy.mLen, msg.msgProxy.type, msg.msgProxy.serverid, msg.msgProxy.mCmd));
        // What went out and came back: the conn-server header, then the message header, numbers big-endian.
        Assert.Equal(new byte[] { 0, 0, 0, 37, 1, 0, 1, 0, 0, 0, 9, 3, 0, 0, 0, 7 }, wire[..16]);
        // 0x03E9 in bytes 8 to 11 is 3 × 256 + 233 = 1001, the command, and the last four bytes
        // are the sequence 7.
        Assert.Equal(new byte[] { 0, 0, 0, 21, 1, 0, 0, 0, 0, 0, 3, 0xE9, 0, 0, 0, 7 }, wire[16..32]);
    }

    [Fact]
    public void MessagesSentRightAfterConnectGoOutOnceItIsUpAndAGzippedBodyArrivesUnzipped()
    {
        using Session s = new Session();
        byte[] plain = Encoding.UTF8.GetBytes("plain"), zipped = Gzip("zipped body");
        // Both sends follow Connect before the connection is up; the test only passes if neither
        // message is lost while connecting.
        s.client.Connect();
        s.client.SendMsg(1, 10, 0, plain, 0, 0, 0);
        // The 4 goes with the gzipped bytes; the echo must come back as the original text, as the
        // assertion on bodies shows.
        s.client.SendMsg(2, 11, 4, zipped, 0, 0, 0);

        Assert.True(Wait(() => s.received.Count == 2));
        Assert.Equal(new[] { "plain", "zipped body" }, s.received.Select(m => Encoding.UTF8.GetString(m.msgBody)));
        Assert.Equal(new[] { 10, 11 }, s.received.Select(m => m.msgHead.mCmd));
    }

    [Fact]
    public void ConnectingWhereNoServerListensAnswersFalse()
    {
        using Session s = new Session(serverUp: false);
        s.client.Connect();
        Assert.True(Wait(() => s.connects.Count == 1));
        Assert.False(s.connects[0]);
        Assert.False(s.client.IsConnected);
    }

    [Fact]
    public void ALogoutCloseAReplyTheClientCannotDecodeOrTheServerClosingTellsNetDisEventButAPlainCloseDoesNot()
    {
        using Session s = new Session();
        s.client.Connect();
        Assert.True(Wait(() => s.client.IsConnected));
        // A plain Close leaves the disconnect count at 0; Close(false) below is the one that
        // reports.
        s.client.Close();
        Assert.Equal(0, s.disconnects);

        s.client.Connect();
        Assert.True(Wait(() => s.client.IsConnected));
        s.client.Close(false);
        Assert.Equal(1, s.disconnects);

        // Without a conn-server header the body is read as the message header: a length of -1 drops the connection.
        s.client.Connect();
        Assert.True(Wait(() => s.client.IsConnected));
        // The four-argument overload sends no conn-server header, so the echo's first bytes are
        // read as a message header and the 0xFF length becomes -1.
        s.client.SendMsg(1, 1, 0, Enumerable.Repeat((byte)0xFF, 16).ToArray());
        Assert.True(Wait(() => s.disconnects == 2));
        Assert.False(s.client.IsConnected);
        // The undecodable reply is dropped, never handed to NetDataRecv.
        Assert.Empty(s.received);

        s.client.Connect();
        Assert.True(Wait(() => s.client.IsConnected));
        // Stopping the server from its side must also be noticed and reported, as the third
        // disconnect.
        s.server.Stop();
        Assert.True(Wait(() => s.disconnects == 3));
        Assert.False(s.client.IsConnected);
    }

    // ---- files and zip ----

    [Fact]
    public void UnZipFileUnpacksEveryFileOrOneFolderAndNothingOutsideItsTarget()
    {
        string zip = Path.Combine(temp, "pack.zip");
        // The "../escape.txt" entry would land in temp itself if its path were followed, which the
        // File.Exists check below rules out.
        using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            foreach (string name in new[] { "top.txt", "docs/a.txt", "docs/deep/b.txt", "img/c.png", "../escape.txt" })
                using (StreamWriter w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write(name);

        // The target ends with a separator; entries are unpacked under it keeping their folders,
        // as docs/a.txt shows.
        string all = Path.Combine(temp, "all") + Path.DirectorySeparatorChar;
        FileUtil.UnZipFile(zip, all);
        Assert.Equal("docs/a.txt", File.ReadAllText(Path.Combine(all, "docs", "a.txt")));
        Assert.Equal(new[] { "a.txt", "b.txt", "c.png", "top.txt" },
            Directory.GetFiles(all, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
        Assert.False(File.Exists(Path.Combine(temp, "escape.txt")));

        string img = Path.Combine(temp, "img-only") + Path.DirectorySeparatorChar;
        // With a folder name, only entries under img are unpacked, still inside an img subfolder
        // of the target.
        FileUtil.UnZipFile(zip, img, "img");
        Assert.Equal(new[] { Path.Combine(img, "img", "c.png") }, Directory.GetFiles(img, "*", SearchOption.AllDirectories));
    }

    [Fact]
    public void WriteAndReadHelpersCreateReplaceAppendAndDropTheBom()
    {
        string f = Path.Combine(temp, "a.txt");
        // Appending to a missing file answers false; the file is made only by the WriteToFile call
        // that follows.
        Assert.False(FileUtil.WriteToFileAppend(f, "x"));
        FileUtil.WriteToFile(f, "ab");
        Assert.Equal("ab", FileUtil.ReadFile(f));

        // Bytes EF BB BF are the UTF-8 byte order mark; ReadFile returns the text without it.
        FileUtil.WriteToFile(f, new byte[] { 0xEF, 0xBB, 0xBF, (byte)'a', (byte)'b', (byte)'c' });
        Assert.Equal("abc", FileUtil.ReadFile(f));
        // WriteToFile replaces the whole content, so nothing of "abc" is left before the append.
        FileUtil.WriteToFile(f, "longer text");
        Assert.True(FileUtil.WriteToFileAppend(f, "!"));
        Assert.Equal(("longer text!", "longer text!"), (FileUtil.ReadFile(f), FileUtil.ReadFile(f, false)));
        Assert.Equal(Encoding.UTF8.GetBytes("longer text!"), FileUtil.FileStreamReadFile(f));
        // A missing file is not answered with null: ReadFile throws a plain Exception whose
        // message starts with "ReadFile Exception".
        Assert.StartsWith("ReadFile Exception", Assert.Throws<Exception>(() => FileUtil.ReadFile(f + ".none")).Message);
    }

    [Fact]
    public void CopyMoveAndDeleteHelpersKeepOrReplaceAsTold()
    {
        string src = Path.Combine(temp, "src");
        Directory.CreateDirectory(Path.Combine(src, "sub"));
        string a = Path.Combine(src, "a.txt");
        File.WriteAllText(a, "first");
        File.WriteAllText(Path.Combine(src, "b.png"), "png");
        File.WriteAllText(Path.Combine(src, "sub", "c.png"), "png");

        string dest = Path.Combine(temp, "out", "deep", "a.txt");
        // The out/deep folders do not exist yet; CopyTo creates them.
        Assert.True(FileUtil.CopyTo(a, dest));
        File.WriteAllText(a, "second");
        // Without the overwrite flag an existing target is kept, yet the call still answers true.
        Assert.True(FileUtil.CopyTo(a, dest));
        Assert.Equal("first", File.ReadAllText(dest));
        Assert.True(FileUtil.CopyTo(a, dest, true));
        Assert.Equal("second", File.ReadAllText(dest));
        Assert.False(FileUtil.CopyTo(a + ".none", dest));

        string pngs = Path.Combine(temp, "pngs") + Path.DirectorySeparatorChar;
        // The extension filter is split on '#'; with false, sub/c.png is left out, and a.txt is
        // left out by the filter, so only b.png is copied.
        Assert.True(FileUtil.CopyToByDirectory(src, pngs, false, "png#jpg"));
        Assert.Equal(new[] { Path.Combine(pngs, "b.png") }, Directory.GetFiles(pngs, "*", SearchOption.AllDirectories));
        Assert.False(FileUtil.CopyToByDirectory(Path.Combine(temp, "none"), pngs));

        File.WriteAllText(a, "moved");
        // MoveTo replaces the existing dest, which held "second" at this point.
        Assert.True(FileUtil.MoveTo(a, dest));
        Assert.Equal((false, "moved"), (File.Exists(a), File.ReadAllText(dest)));
        Assert.False(FileUtil.MoveTo(a, dest));

        // With false the folder itself stays; the one-argument call removes it along with sub and
        // its file.
        FileUtil.DeleteDire(src, false);
        Assert.True(Directory.Exists(src));
        FileUtil.DeleteFile(Path.Combine(src, "b.png"));
        Assert.False(File.Exists(Path.Combine(src, "b.png")));
        FileUtil.DeleteDire(src);
        Assert.False(Directory.Exists(src));
    }

    // ---- downloads and www ----

    [Fact]
    public void DownLoadHandsEachUrlOnceToTheCallbackOnWorkerThreads()
    {
        int main = Environment.CurrentManagedThreadId;
        List<string> three = new List<string> { "u1", "u2", "u3" };
        ConcurrentQueue<(string url, int thread)> got = new ConcurrentQueue<(string, int)>();
        // Each url is passed to the callback together with the id of the thread that ran it.
        gdk_threadDownLoadList.Instance.DownLoad(three, url => got.Enqueue((url, Environment.CurrentManagedThreadId)));
        Assert.True(Wait(() => got.Count == 3));
        Assert.Equal(three, got.Select(g => g.url).OrderBy(u => u));
        Assert.DoesNotContain(got, g => g.thread == main);
        // The caller's list is left with its three items, not emptied by the download.
        Assert.Equal(3, three.Count);

        // u10 to u21 all have two digits, so ordering them as strings gives back the list's own
        // order for the comparison.
        List<string> twelve = Enumerable.Range(10, 12).Select(i => "u" + i).ToList();
        ConcurrentQueue<string> many = new ConcurrentQueue<string>();
        gdk_threadDownLoadList.Instance.DownLoad(twelve, url => many.Enqueue(url));
        Assert.True(Wait(() => many.Count == 12));
        // The pause lets any late duplicate arrive before the list is checked to hold each url
        // exactly once.
        Thread.Sleep(100);
        Assert.Equal(twelve, many.OrderBy(u => u));
    }

    [Fact]
    public void LoadJsonReadsUnderStreamingAssetsAlsoThroughAUrlAndTextAssetsComeFromResources()
    {
        World.Fresh();
        string level = Path.Combine("Level", "Level_1_cfg.json");
        string text = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, level));
        Assert.Equal(text, gdk_www.Instance.loadJson(level));
        Assert.Throws<FileNotFoundException>(() => gdk_www.Instance.loadJson("none.json"));
        string root = gdk_www.filepath;
        try
        {
            gdk_www.filepath = "file://" + root;
            Assert.Equal(text, gdk_www.Instance.loadJson(level));
        }
        finally { gdk_www.filepath = root; }

        // A game folder of its own: loadTextAsset("notes.txt") loads Resources "notes".
        Directory.CreateDirectory(Path.Combine(temp, "Resources"));
        File.WriteAllText(Path.Combine(temp, "Resources", "notes.txt"), "note");
        Directory.CreateDirectory(Path.Combine(temp, "StreamingAssets"));
        File.WriteAllText(Path.Combine(temp, "StreamingAssets", "s.json"), "streamed");
        // Points the engine at temp, so Resources and StreamingAssets below are read from the
        // folders just written.
        Engine.Init(temp, Path.Combine(temp, "prefs"));
        gdk_www www = new gdk_www();
        Assert.Equal("note", www.loadTextAsset("notes.txt"));
        // A missing resource gives null, unlike loadJson, which throws.
        Assert.Null(www.loadTextAsset("none.txt"));

        // The node is looked up by name once the gdk_www above exists.
        gdk_www_component node = GameObject.Find("[wwwNode]").GetComponent<gdk_www_component>();
        Assert.Equal("note", node.readResources("notes").text);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // readStreamingAssets writes what it read to the console, so output is captured and
        // Console.Out is put back in finally.
        Console.SetOut(log);
        try { node.readStreamingAssets("s.json"); }
        finally { Console.SetOut(console); }
        Assert.Contains("streamed", log.ToString());
    }

    // ---- utilities ----

    [Fact]
    public void ChildThreadCallsRunOnTheMainThreadFiveAFrameAndSafeCallKeepsErrorsIn()
    {
        World.Fresh();
        App.CreateSDK("GameSDK");
        Engine.Run(0.1f); // calls that earlier tests left queued run first
        int main = Environment.CurrentManagedThreadId;
        List<int> ran = new List<int>();
        Thread worker = new Thread(() =>
        {
            // Seven calls are queued from a thread other than the main one; none may run on the
            // worker itself.
            for (int i = 0; i < 7; i++) Common.ChildThreadCall(() => ran.Add(Environment.CurrentManagedThreadId));
        });
        worker.Start();
        worker.Join();
        Assert.Empty(ran);
        // Each frame runs at most five queued calls: 5 after the first step, the remaining 2 after
        // the second.
        Engine.Step();
        Assert.Equal(5, ran.Count);
        Engine.Step();
        Assert.Equal(7, ran.Count);
        Assert.All(ran, id => Assert.Equal(main, id));

        bool handled = false;
        // The exception is caught and the second delegate runs instead of the exception escaping.
        Common.SafeCall(() => throw new InvalidOperationException(), () => handled = true);
        Assert.True(handled);
        // Without a handler the exception is still swallowed, so the test goes on.
        Common.SafeCall(() => throw new InvalidOperationException());

        // The caller's class and method name, then "------>>", then the tag.
        Assert.Equal("LibraryTests." + nameof(ChildThreadCallsRunOnTheMainThreadFiveAFrameAndSafeCallKeepsErrorsIn) + "------>>tag",
            Common.GetFunctionName("tag"));
    }

    [Fact]
    public void DebugerPassesEachLevelFromItsThresholdUpAndKeepsListenerErrorsIn()
    {
        List<string> seen = new List<string>();
        Debuger.DebugerDelegate listen = (level, msg) => seen.Add(level + " " + msg);
        Debuger.DebugerDelegate broken = (level, msg) => throw new InvalidOperationException();
        Debuger.debugerEvent += listen;
        try
        {
            // Logs once at each of the four levels; at the default threshold the debug line is
            // filtered out.
            void All() { Debuger.LogDebug("d"); Debuger.Log("i"); Debuger.LogWarning("w"); Debuger.LogError("e"); }
            All();
            Assert.Equal(new[] { "log i", "logWarning w", "logError e" }, seen);
            seen.Clear();
            // At error only LogError passes; at debug every level does.
            Debuger.SetLogType(Debuger.LogType.error);
            All();
            Assert.Equal(new[] { "logError e" }, seen);
            seen.Clear();
            Debuger.SetLogType(Debuger.LogType.debug);
            All();
            Assert.Equal(new[] { "logDebug d", "log i", "logWarning w", "logError e" }, seen);

            // The broken listener throws, but LogError must return normally.
            Debuger.debugerEvent += broken;
            Debuger.LogError("still quiet");
        }
        finally
        {
            Debuger.debugerEvent -= listen;
            Debuger.debugerEvent -= broken;
            // The threshold is static, so info is put back for the tests that follow.
            Debuger.SetLogType(Debuger.LogType.info);
        }
    }

    [Fact]
    public void FactoryCreatesByNameOrAnswersNullAndCompatibilityIpKeepsLiteralsInTheirFamily()
    {
        // Types are found by full name and created through their constructor, arguments passed as
        // an object array.
        Assert.IsType<GFW_Login>(Factory.Create<IModule>("FrameWork.Scripts.Module.GFW_Login"));
        Assert.Equal("abc", Factory.Create<StringBuilder>("System.Text.StringBuilder", new object[] { "abc" }).ToString());
        Assert.Null(Factory.Create<IModule>("FrameWork.Scripts.Module.None"));
        // Common exists but is no IModule, so the answer is null rather than a cast error.
        Assert.Null(Factory.Create<IModule>("SDK.Scripts.Utils.Common"));
        Assert.IsType<Common>(Factory.Create<Common>());

        // A literal keeps its text: an IPv4 address reports InterNetwork, "::1" InterNetworkV6.
        CompatibilityIP.GetIpType("127.0.0.1", "8080", out string ip, out AddressFamily family);
        Assert.Equal(("127.0.0.1", AddressFamily.InterNetwork), (ip, family));
        CompatibilityIP.GetIpType("::1", "8080", out ip, out family);
        Assert.Equal(("::1", AddressFamily.InterNetworkV6), (ip, family));
    }

    [Fact]
    public void PathTimeHashAndTextUtilitiesAnswerAsTheirCodeSays()
    {
        Vector3 p1 = new Vector3(0, 0, 0), p2 = new Vector3(0, 8, 0), p3 = new Vector3(8, 8, 0), p4 = new Vector3(8, 0, 0);
        // Index 50 is the cubic Bezier at t = 0.5: x = (0 + 3·0 + 3·8 + 8) / 8 = 4, y = (0 + 3·8 +
        // 3·8 + 0) / 8 = 6; index 0 is p1 and index 100 is p4.
        List<Vector3> bezier = gdk_utils.BesselPath(p1, p2, p3, p4);
        Assert.Equal(200, bezier.Count);
        Assert.Equal((p1, p4), (bezier[0], bezier[100]));
        Assert.True(Vector3.Distance(new Vector3(4, 6, 0), bezier[50]) < 1e-4f);
        Assert.Equal(new Vector3(15, 10, 0), gdk_utils.ToPathList(Vector3.zero, new Vector3(10, 0, 0))[1]);
        List<Vector3> move = gdk_utils.getMovePath(Vector3.zero, new Vector3(10, 0, 0));
        Assert.True(Vector3.Distance(new Vector3(-11.875f, -2.5f, 0), move[50]) < 1e-3f);
        Assert.Equal(new Vector3(10, 0, 0), move[100]);
        // z is ignored: sqrt(3² + 4²) = 5 although the z values differ by 7.
        Assert.Equal(5f, gdk_utils.getMagnitude2D(new Vector3(0, 0, 5), new Vector3(3, 4, -2)));

        for (int i = 0; i < 200; i++)
        {
            // The upper bound 6 is never returned.
            Assert.InRange(gdk_utils.Random(1, 6), 1, 5);
            Vector3 r = gdk_utils.getRandomPos2D(new Vector3(10, 20, 3), -2);
            // With -2 around (10, 20, 3), x stays in 8..11 and y in 18..21, and z is left as it
            // was.
            Assert.True(r.x >= 8 && r.x <= 11 && r.y >= 18 && r.y <= 21 && r.z == 3, r.ToString());
        }
        Assert.Equal(new Vector3(1, 2, 3), gdk_utils.getRandomPos2D(new Vector3(1, 2, 3), 0));

        // The well-known MD5 hex digest of "abc", in lower case.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", gdk_utils.GetMD5("abc"));
        // The separator is a case-insensitive pattern: "b" splits at "B". The pipe must be escaped
        // as "\\|".
        Assert.Equal(new[] { "a.", ".c" }, gdk_utils.Split("a.B.c", "b"));
        Assert.Equal(new[] { "1", "2" }, gdk_utils.Split("1|2", "\\|"));
        List<int[]> list = new List<int[]> { new[] { 1 } };
        // A new list over the same elements: adding to the copy leaves the source at one item, and
        // the arrays are shared.
        List<int[]> copy = gdk_utils.copyList(list);
        copy.Add(new[] { 2 });
        Assert.Equal((1, 2), (list.Count, copy.Count));
        Assert.Same(list[0], copy[0]);

        // Seconds by default, milliseconds when asked, each within a small margin of the clock.
        Assert.InRange(gdk_utils.GetTimeStamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        Assert.InRange(gdk_utils.GetTimeStamp(true) - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -2000, 2000);
        TimeModel today = gdk_utils.getTimeModel();
        Assert.Equal(DateTime.Now.Month.ToString(), today.Month);
        Assert.True(gdk_utils.getTimeModelIsCurDay(today));
        // No day of the year is 400, so the model can no longer match today.
        today.DayOfYear = "400";
        Assert.False(gdk_utils.getTimeModelIsCurDay(today));

        // Text that is not a whole number and null both give 0 instead of throwing.
        Assert.Equal((12, 0, 0), (gdk_stringPlus.string2int("12"), gdk_stringPlus.string2int("12a"), gdk_stringPlus.string2int(null)));
        Assert.Equal((9000000000L, 0L), (gdk_stringPlus.string2long("9000000000"), gdk_stringPlus.string2long("x")));
        // An empty string gives 0, but other text that is not a number throws FormatException.
        Assert.Equal((0f, 2.5f), ("".string2float(), "2.5".string2float()));
        Assert.Throws<FormatException>(() => "abc".string2float());
        // Of these, only "7" is true; "true" counts as false.
        Assert.Equal(new[] { true, false, false, false },
            new[] { "7", "0", "-1", "true" }.Select(gdk_stringPlus.string2bool));
        List<int> numbers = new List<int> { 3, 1, 2, 1 };
        // The comparer sorts ascending and keeps the duplicate 1s.
        numbers.Sort(gdk_stringPlus.sortAsc);
        Assert.Equal(new[] { 1, 1, 2, 3 }, numbers);
    }

    [Fact]
    public void ObjectHelpersBuildFindClearAndFadeTheTree()
    {
        World.Fresh();
        GameObject root = new GameObject("root");
        RectTransform button = gdk_utils.NewButton(root);
        Assert.Same(root.transform, button.parent);
        // The new button is fully transparent but still takes the click below.
        Assert.Equal(0f, button.GetComponent<Image>().color.a);
        bool clicked = false;
        button.GetComponent<Button>().onClick.AddListener(() => clicked = true);
        Engine.Click(button.gameObject);
        Assert.True(clicked);

        RectTransform plane = gdk_utils.NewPlane(button.gameObject, "plane");
        // Anchors 0..1 stretch the plane over its parent.
        Assert.Equal(("plane", Vector2.zero, Vector2.one), (plane.name, plane.anchorMin, plane.anchorMax));
        Text text = gdk_utils.NewText();
        text.transform.SetParent(plane);
        Assert.Equal((50, "Arial"), (text.fontSize, text.font.name));
        Image image = gdk_utils.NewImage();
        Assert.Equal(new Vector2(100, 100), ((RectTransform)image.transform).sizeDelta);
        // The Text sits three levels down (root, button, plane), so FindChild searches past direct
        // children.
        Assert.Same(text.transform, gdk_utils.FindChild(root.transform, "Text"));
        Assert.Null(gdk_utils.FindChild(root.transform, "None"));

        gdk_utils.removeAllChildren(root.transform);
        // The child is only gone after a frame, so removal waits for Engine.Step.
        Assert.Equal(1, root.transform.childCount);
        Engine.Step();
        Assert.Equal(0, root.transform.childCount);

        bool shown = false;
        // FideIn adds a CanvasGroup at alpha 0, reaches 1 within the 0.5 s and then runs the
        // callback.
        gdk_utils.FideIn(root, 0.5f, () => shown = true);
        Assert.Equal(0f, root.GetComponent<CanvasGroup>().alpha);
        Engine.Run(0.6f);
        Assert.Equal((1f, true), (root.GetComponent<CanvasGroup>().alpha, shown));
        gdk_utils.FideOut(root, 0.5f);
        Engine.Run(0.6f);
        Assert.Equal(0f, root.GetComponent<CanvasGroup>().alpha);
    }
}
