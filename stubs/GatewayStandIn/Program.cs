// Stand-in for the WirelessHART gateway (a device), so that the program and its tests can run
// without one. It is not the gateway's firmware: it serves what the program reads and no more.
//  - HTTPS (port 443 or --https-port): /XML/DeviceInfo.xml and /XML/MoteInfo.xml from the data
//    folder, with a self-signed certificate made at start.
//  - Modbus TCP (port 502 or --modbus-port): function 3, read holding registers, answered from the
//    folder's registers.txt. Its lines are "SLAVE REGISTER VALUE" (zero-based register address as
//    sent on the wire, 16-bit value) or "SLAVE exception CODE" (every read of that slave answers
//    that exception). A slave with no line answers exception 11; registers not given read 0.
// The folder is read again on every request, so what the gateway reports can change while it runs.
// Usage: GatewayStandIn DATA_FOLDER [--https-port N] [--modbus-port N]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GatewayStandIn
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string folder = null;
            int httpsPort = 443, modbusPort = 502;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--https-port" && i + 1 < args.Length)
                    httpsPort = int.Parse(args[++i]);
                else if (args[i] == "--modbus-port" && i + 1 < args.Length)
                    modbusPort = int.Parse(args[++i]);
                else
                    folder = args[i];
            }
            if (folder == null || !Directory.Exists(folder))
            {
                Console.Error.WriteLine("Usage: GatewayStandIn DATA_FOLDER [--https-port N] [--modbus-port N]");
                return 2;
            }
            folder = Path.GetFullPath(folder);

            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            X509Certificate2 certificate = MakeCertificate();
            builder.WebHost.ConfigureKestrel(kestrel =>
                kestrel.Listen(IPAddress.Loopback, httpsPort, listen => listen.UseHttps(certificate)));
            var app = builder.Build();
            app.MapGet("/XML/{name}", (string name) =>
            {
                string path = Path.Combine(folder, name);
                if ((name != "DeviceInfo.xml" && name != "MoteInfo.xml") || !File.Exists(path))
                    return Results.NotFound();
                return Results.Bytes(File.ReadAllBytes(path), "text/xml");
            });
            await app.StartAsync();

            var listener = new TcpListener(IPAddress.Loopback, modbusPort);
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => ServeModbusClient(client, folder));
                }
            });

            Console.WriteLine("Gateway stand-in ready: HTTPS on 127.0.0.1:{0}, Modbus TCP on 127.0.0.1:{1}, data from {2}",
                httpsPort, modbusPort, folder);
            await app.WaitForShutdownAsync();
            listener.Stop();
            return 0;
        }

        private static X509Certificate2 MakeCertificate()
        {
            using (RSA key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=WirelessHART gateway stand-in", key,
                    HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddIpAddress(IPAddress.Loopback);
                names.AddDnsName("localhost");
                request.CertificateExtensions.Add(names.Build());
                using (X509Certificate2 certificate = request.CreateSelfSigned(
                    DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
                {
                    // Exported and loaded again, so that the private key can be used for TLS.
                    return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
                }
            }
        }

        private static async Task ServeModbusClient(TcpClient client, string folder)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var header = new byte[7];
                    while (true)
                    {
                        // MBAP header: transaction id, protocol id, length, unit id.
                        await stream.ReadExactlyAsync(header, 0, header.Length);
                        int length = (header[4] << 8) | header[5];
                        if (length < 2 || length > 254)
                            return;
                        var pdu = new byte[length - 1];
                        await stream.ReadExactlyAsync(pdu, 0, pdu.Length);

                        byte[] answer = Answer(header[6], pdu, folder);
                        var frame = new byte[7 + answer.Length];
                        Array.Copy(header, frame, 4);
                        frame[4] = (byte)((answer.Length + 1) >> 8);
                        frame[5] = (byte)(answer.Length + 1);
                        frame[6] = header[6];
                        answer.CopyTo(frame, 7);
                        await stream.WriteAsync(frame, 0, frame.Length);
                    }
                }
                catch (Exception e) when (e is IOException || e is EndOfStreamException || e is SocketException)
                {
                    // The master closed the connection.
                }
            }
        }

        private static byte[] Answer(byte slave, byte[] pdu, string folder)
        {
            byte function = pdu[0];
            if (function != 3)
                return new byte[] { (byte)(function | 0x80), 1 };
            int count = pdu.Length == 5 ? (pdu[3] << 8) | pdu[4] : 0;
            if (count < 1 || count > 125)
                return new byte[] { (byte)(function | 0x80), 3 };
            int start = (pdu[1] << 8) | pdu[2];

            int exception;
            Dictionary<int, ushort> registers = ReadRegisters(folder, slave, out exception);
            if (exception != 0)
                return new byte[] { (byte)(function | 0x80), (byte)exception };

            var answer = new byte[2 + 2 * count];
            answer[0] = function;
            answer[1] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                ushort value;
                registers.TryGetValue(start + i, out value);
                answer[2 + 2 * i] = (byte)(value >> 8);
                answer[3 + 2 * i] = (byte)value;
            }
            return answer;
        }

        /// <summary>
        /// Reads the slave's lines of registers.txt; exception is 11 when the slave has none.
        /// </summary>
        private static Dictionary<int, ushort> ReadRegisters(string folder, byte slave, out int exception)
        {
            var registers = new Dictionary<int, ushort>();
            exception = 11;
            string path = Path.Combine(folder, "registers.txt");
            if (!File.Exists(path))
                return registers;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 3 || words[0].StartsWith("#") || int.Parse(words[0]) != slave)
                    continue;
                if (words[1] == "exception")
                {
                    exception = int.Parse(words[2]);
                    return registers;
                }
                exception = 0;
                registers[int.Parse(words[1])] = unchecked((ushort)int.Parse(words[2]));
            }
            return registers;
        }
    }
}
