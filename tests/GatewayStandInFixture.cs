using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace IXRORA.Tests
{
    /// <summary>
    /// Starts the built gateway stand-in on free high ports with a temporary data folder that the
    /// tests write, and stops it afterwards.
    /// </summary>
    public sealed class GatewayStandInFixture : IDisposable
    {
        private readonly Process process;

        /// <summary>
        /// These initializers run before the constructor body, so the ports passed to the process
        /// are the ones the tests read; the folder name is a fresh GUID in its 32-digit form.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "gateway-" + Guid.NewGuid().ToString("N"));
        public int HttpsPort { get; } = FreePort();
        public int ModbusPort { get; } = FreePort();
        /// <summary>The address as the code takes it: "127.0.0.1:PORT".</summary>
        public string Address { get { return "127.0.0.1:" + HttpsPort; } }

        public GatewayStandInFixture()
        {
            Directory.CreateDirectory(Folder);
            // BaseDirectory ends with a separator, which is trimmed so that GetDirectoryName goes
            // up one level: for .../tests/bin/Debug/net10.0/ the configuration is "Debug", and
            // four levels up from net10.0 is the folder that holds tests and stubs.
            string testFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string configuration = Path.GetFileName(Path.GetDirectoryName(testFolder));
            string root = Path.GetFullPath(Path.Combine(testFolder, "..", "..", "..", ".."));
            string standIn = Path.Combine(root, "stubs", "GatewayStandIn", "bin", configuration, "net10.0", "GatewayStandIn.dll");

            var start = new ProcessStartInfo("dotnet",
                string.Format("\"{0}\" \"{1}\" --https-port {2} --modbus-port {3}", standIn, Folder, HttpsPort, ModbusPort))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            process = Process.Start(start);
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("Gateway stand-in ready"))
                throw new InvalidOperationException("The gateway stand-in did not start: " + line);
        }

        public void Write(string name, string content)
        {
            File.WriteAllText(Path.Combine(Folder, name), content);
        }

        private static readonly Random random = new Random();

        /// <summary>
        /// A free port below 32768, since the program keeps its Modbus port in a short.
        /// </summary>
        public static int FreePort()
        {
            while (true)
            {
                // Next excludes its upper bound, so ports run from 20000 to 32767; a port already
                // taken makes Start throw, and another is tried.
                var listener = new TcpListener(IPAddress.Loopback, random.Next(20000, 32768));
                try
                {
                    listener.Start();
                    int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                    listener.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        public static string MoteInfo(params string[] links)
        {
            string xml = "<MOTEINFO><STATCOUNT>" + links.Length + "</STATCOUNT>";
            for (int i = 0; i < links.Length; i++)
            {
                // Each link is "MOTEA MOTEB ABPOWER BAPOWER" separated by single spaces, e.g. "1 2
                // -60 -62"; stability is always 50.
                string[] v = links[i].Split(' ');
                xml += string.Format("<STAT{0}><MOTEA>{1}</MOTEA><MOTEB>{2}</MOTEB><ABPOWER>{3}</ABPOWER><BAPOWER>{4}</BAPOWER><STABILITY>50</STABILITY></STAT{0}>",
                    i, v[0], v[1], v[2], v[3]);
            }
            return xml + "</MOTEINFO>";
        }

        public static string DeviceInfo(params int[] slaveIds)
        {
            string xml = "<DEVICEINFO><DEVICECOUNT>" + slaveIds.Length + "</DEVICECOUNT>";
            for (int i = 0; i < slaveIds.Length; i++)
                xml += string.Format("<DEVICE{0}><SLAVEID>{1}</SLAVEID><STATUS>0</STATUS><DEVICEFLAG>0</DEVICEFLAG></DEVICE{0}>",
                    i, slaveIds[i]);
            return xml + "</DEVICEINFO>";
        }

        public void Dispose()
        {
            // An InvalidOperationException from Kill is ignored so that the wait and the folder
            // removal still run.
            try { process.Kill(); } catch (InvalidOperationException) { }
            process.WaitForExit(5000);
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("gateway")]
    public class GatewayCollection : ICollectionFixture<GatewayStandInFixture>
    {
    }
}
