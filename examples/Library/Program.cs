// Library example: TCPClict connects to the echo stand-in on 127.0.0.1, sends one message and gets it back
// parsed; FileUtil.UnZipFile unpacks an archive made here in a temp folder.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using SDK.Scripts.Network;
using SDK.Scripts.Utils;
using UnityStandIn;

static class Program
{
    static void Main()
    {
        EchoServer server = new EchoServer();
        TCPClict client = new TCPClict("127.0.0.1", server.Start());
        ManualResetEventSlim answered = new ManualResetEventSlim();
        TCPClict.NetConnEvent += ok =>
        {
            Console.WriteLine("connected: " + ok);
            // The client reads a conn-server header first, so the message carries one (svrType 1).
            if (ok) client.SendMsg(7, 1001, 0, Encoding.UTF8.GetBytes("hello"), 0, 1, 1);
            else answered.Set();
        };
        TCPClict.NetDataRecv += msg =>
        {
            Console.WriteLine("received: cmd " + msg.msgHead.mCmd + ", seq " + msg.msgHead.mSeq + ", body \""
                + Encoding.UTF8.GetString(msg.msgBody) + "\"");
            answered.Set();
        };
        client.Connect();
        answered.Wait(5000);
        client.Close();
        server.Stop();

        // The target folder is given with a trailing separator.
        string dir = Path.Combine(Path.GetTempPath(), "library-example-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "in", "docs"));
        File.WriteAllText(Path.Combine(dir, "in", "docs", "note.txt"), "unzipped text");
        ZipFile.CreateFromDirectory(Path.Combine(dir, "in"), Path.Combine(dir, "a.zip"));
        FileUtil.UnZipFile(Path.Combine(dir, "a.zip"), Path.Combine(dir, "out") + Path.DirectorySeparatorChar);
        Console.WriteLine("unzipped: " + File.ReadAllText(Path.Combine(dir, "out", "docs", "note.txt")));
        FileUtil.DeleteDire(dir);
    }
}
