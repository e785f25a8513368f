// Stand-in for the office-automation (OA) web server that miniAlert talks to: the command
// that starts it together with the instant-messaging server (ImServer).
//   mono bin/OAServer.exe [--port 8088] [--data DIR] [--im-port 2000]
// or the environment variables OA_PORT, OA_DATA and OA_IM_PORT. Without a data folder it serves a fresh copy
// of the sample data (stubs/server/data) made in the temp folder.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace OAServer
{
    static class Program
    {
        public static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("OA_PORT") ?? "8088";
            string data = Environment.GetEnvironmentVariable("OA_DATA");
            string imPort = Environment.GetEnvironmentVariable("OA_IM_PORT") ?? "2000";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = args[i + 1];
                else if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--im-port")
                    imPort = args[i + 1];
                else
                {
                    Console.Error.WriteLine("用法：mono OAServer.exe [--port 8088] [--data 数据目录] [--im-port 2000]");
                    return 2;
                }
            }
            if (string.IsNullOrEmpty(data))
            {
                string sample = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "..", "stubs", "server", "data");
                data = Path.Combine(Path.GetTempPath(), "OAServer-" + port, "data");
                if (Directory.Exists(data))
                    Directory.Delete(data, true);
                OAServer.CopyDirectory(sample, data);
            }

            OAServer server = new OAServer(data, int.Parse(port));
            server.Log = Console.Out;
            server.Start();
            ImServer im = new ImServer(IPAddress.Loopback, int.Parse(imPort), server.CheckImLogin);
            im.Start();
            Console.WriteLine("OA 服务器替身：" + server.BaseUrl + "/  数据目录：" + server.DataDir + "  即时通讯端口：" + imPort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
