using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FieldTalk;
using IXRORA.WirelessHARTNetComm;
using IXRORA.WirelessHARTNetComm.Properties;
using IXRORA.WirelessHARTNetComm.UI.Controls;
using Xunit;

namespace IXRORA.Tests
{
    [Collection("gateway")]
    public class GatewayTests
    {
        private readonly GatewayStandInFixture gateway;

        public GatewayTests(GatewayStandInFixture gateway)
        {
            this.gateway = gateway;
            // This setting is shared by the whole process, so it is set again for every test and
            // each one reads the gateway with the same timeout.
            Settings.Default.GatewayTimeout = 1000;
            // Slave 2 gets four float variables, byte values in registers 38 to 41, 87 in register
            // 156 and two strings. Slave 3 gets one float, 65 in register 38 and 65535 in register
            // 156. Every read of slave 4 answers exception 6.
            gateway.Write("registers.txt", string.Join("\n", new[] {
                Float(2, 17, 0x20, 21.5f), Float(2, 24, 0x07, 1.25f), Float(2, 27, 0x27, 12f), Float(2, 30, 0x39, 50f),
                "2 38 64", "2 39 65", "2 40 84", "2 41 81", "2 156 87", Text(2, 201, "TT-101"), Text(2, 217, "OK"),
                Float(3, 17, 0x07, 4.75f), "3 38 65", "3 156 65535",
                "4 exception 6" }));
        }

        /// <summary>The unit register and the float in the two registers after it, high word first.</summary>
        private static string Float(int slave, int register, int unit, float value)
        {
            // The float's IEEE bits as an int: 21.5f is 0x41AC0000, so Float(2, 17, 0x20, 21.5f)
            // gives "2 17 32", "2 18 16812" and "2 19 0". The mask keeps the high word between 0
            // and 65535 when a float is negative.
            int bits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
            return string.Format("{0} {1} {2}\n{0} {3} {4}\n{0} {5} {6}",
                slave, register, unit, register + 1, (bits >> 16) & 0xFFFF, register + 2, bits & 0xFFFF);
        }

        private static string Text(int slave, int register, string text)
        {
            // Two characters go in each register, the first in the high byte, and a lone last
            // character gets a zero low byte: "OK" at 217 is one register holding 0x4F4B, which is
            // 20299.
            var lines = new List<string>();
            for (int i = 0; i < text.Length; i += 2)
                lines.Add(string.Format("{0} {1} {2}", slave, register + i / 2,
                    (text[i] << 8) | (i + 1 < text.Length ? text[i + 1] : 0)));
            return string.Join("\n", lines);
        }

        private Gateway Start(params FieldDevice[] devices)
        {
            // The fixture keeps ports below 32768, so the cast to short keeps the port's value.
            var gw = new Gateway("127.0.0.1", (short)gateway.ModbusPort);
            foreach (FieldDevice device in devices)
                gw.AddDevice(device);
            return gw;
        }

        [Fact]
        public void PollGivesEachDeviceItsValuesUntilStopped()
        {
            var d2 = new FieldDevice(2);
            var d3 = new FieldDevice(3);
            int completed = 0;
            // Interlocked is used because the handlers may run on another thread while SpinUntil
            // reads the count.
            d2.PollingCompleted += () => Interlocked.Increment(ref completed);
            d3.PollingCompleted += () => Interlocked.Increment(ref completed);
            Gateway gw = Start(d2, d3);

            gw.StartPolling(2000);
            Assert.True(gw.IsPolling);
            Assert.True(SpinWait.SpinUntil(() => completed == 2, 10000));
            gw.StopPolling();
            Assert.False(gw.IsPolling);

            // The unit text comes from the unit register written before each float: 0x20 for slave
            // 2's primary variable shows as °C, and 0x07 shows as bars.
            Assert.Equal("21.5 (°C)", d2.PrimaryVariable.GetFormmatedValue());
            Assert.Equal("1.25 (bars)", d2.SecondaryVariable.GetFormmatedValue());
            Assert.Equal("12 (milliamperes)", d2.TertiaryVariable.GetFormmatedValue());
            Assert.Equal("50 (percent)", d2.QuaternaryVariable.GetFormmatedValue());
            Assert.Equal(87u, d2.BatteryLife);
            Assert.Equal("TT-101", d2.LongTag);
            Assert.Equal("OK", d2.Message);
            Assert.Equal("4.75 (bars)", d3.PrimaryVariable.GetFormmatedValue());

            // No tick after StopPolling.
            Thread.Sleep(2500);
            // The 2.5 s sleep above is longer than the 2 s period, so one more tick would have
            // raised the count.
            Assert.Equal(2, completed);
        }

        [Fact]
        public void StaleAndAbsentSlavesRaiseTheirPollingException()
        {
            var stale = new FieldDevice(4);
            var absent = new FieldDevice(5);
            string staleText = null, absentText = null;
            stale.PollingException += text => staleText = text;
            absent.PollingException += text => absentText = text;
            Gateway gw = Start(stale, absent);

            // A 60 s period keeps the test to one tick within the wait.
            gw.StartPolling(60000);
            Assert.True(SpinWait.SpinUntil(() => staleText != null && absentText != null, 10000));
            gw.StopPolling();

            Assert.Equal("Unable to poll Slave ID 4: Data stored in cache is stale. The device should update momentarily. [exception code 6]", staleText);
            Assert.Equal("Unable to poll Slave ID 5: The targeted device is not present. Check connections and slave id. [exception code 11]", absentText);
        }

        [Fact]
        public void UnreachableGatewayIsWrittenToTheEventLog()
        {
            // GetTempFileName creates the file. Deleting it lets the wait below take the file's
            // appearance as the sign that the gateway wrote to the log.
            string log = Path.GetTempFileName();
            File.Delete(log);
            var device = new FieldDevice(2);
            int deviceEvents = 0;
            device.PollingCompleted += () => deviceEvents++;
            device.PollingException += text => deviceEvents++;
            // Nothing listens on the port FreePort returns, so every connection attempt fails.
            var gw = new Gateway("127.0.0.1", (short)GatewayStandInFixture.FreePort());
            gw.AddDevice(device);
            gw.SetEventLog(new EventLog(log));

            gw.StartPolling(2000);
            Assert.True(SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllLines(log).Length > 0, 10000));
            gw.StopPolling();

            string[] lines = File.ReadAllLines(log);
            File.Delete(log);
            Assert.Single(lines);
            Assert.Contains("Unable to connect to gateway: ", lines[0]);
            // A failed connection goes only to the event log, and neither device event is raised.
            Assert.Equal(0, deviceEvents);
        }

        [Fact]
        public void ExceptionWhilePollingStopsPollingAndIsReported()
        {
            var gw = new Gateway("127.0.0.1", (short)GatewayStandInFixture.FreePort());
            gw.AddDevice(new FieldDevice(2));
            // The log cannot be written, so writing the connection failure throws.
            gw.SetEventLog(new EventLog(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "eventlog.txt")));
            string error = null;
            gw.PollingException += text => error = text;

            gw.StartPolling(2000);
            // The log write itself throws, so the error reaches the gateway's own PollingException
            // and polling ends.
            Assert.True(SpinWait.SpinUntil(() => error != null, 10000));
            Assert.False(gw.IsPolling);

            // A device handler that throws once the connection is open: the connection is closed.
            var device = new FieldDevice(2);
            device.PollingCompleted += () => { throw new InvalidOperationException("handler failed"); };
            Gateway connected = Start(device);
            string handlerError = null;
            connected.PollingException += text => handlerError = text;

            connected.StartPolling(2000);
            Assert.True(SpinWait.SpinUntil(() => handlerError != null, 10000));
            Assert.Equal("handler failed", handlerError);
            // This reads the private field named master by reflection, so renaming that field
            // breaks the test; isOpen false means the connection was closed after the handler
            // threw.
            var master = (MbusMasterFunctions)typeof(Gateway)
                .GetField("master", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connected);
            Assert.False(master.isOpen());
        }

        [Fact]
        public void ATickLongerThanThePeriodIsNotOverlappedByTheNext()
        {
            // A gateway that takes the connection and never answers: each of the six reads times
            // out three times, so one tick lasts far longer than the 2 s period.
            var silent = new TcpListener(IPAddress.Loopback, GatewayStandInFixture.FreePort());
            silent.Start();
            // The listener never accepts, so connections wait in its backlog, where Pending finds
            // them after polling stops.
            var gw = new Gateway("127.0.0.1", (short)((IPEndPoint)silent.LocalEndpoint).Port);
            gw.AddDevice(new FieldDevice(2));

            gw.StartPolling(2000);
            Thread.Sleep(3000);
            gw.StopPolling();

            var connections = new List<TcpClient>();
            while (silent.Pending())
                connections.Add(silent.AcceptTcpClient());
            connections.ForEach(c => c.Close());
            silent.Stop();
            // One connection over 3 s with a 2 s period means a second tick did not start while
            // the first was still waiting.
            Assert.Single(connections);
        }

        [Fact]
        public void FailedReadConvertsToNothing()
        {
            // Each converter gives null for this result at every offset tried, although its three
            // registers hold zeros.
            var result = new GatewayCommandResult(171, new short[3]);
            Assert.Null(result.ConvertToByte(0));
            Assert.Null(result.ConvertToUInt16(0));
            Assert.Null(result.ConvertToFloat(1));
            Assert.Null(result.ConvertToString(0, 3));
        }

        private static IEnumerable<T> Descendants<T>(Control parent)
        {
            // The walk is depth first, each child before its own descendants; the cast goes
            // through object because T has no constraint.
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)(object)child;
                foreach (T item in Descendants<T>(child))
                    yield return item;
            }
        }

        [Fact]
        public void ChartPanelShowsThePolledDevice()
        {
            using (var form = new Form())
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                var chartView = new ChartView();
                tabs.TabPages.Add(chartView);
                form.Controls.Add(tabs);
                form.Show();
                var device = new FieldDevice(3);
                chartView.AddChart(device);
                DataGridView grid = Descendants<DataGridView>(chartView).Single();
                Gateway gw = Start(device);

                gw.StartPolling(60000);
                // Eight rows are expected once the single tick, with its 60 s period, has filled
                // the grid.
                ProgramTests.Pump(() => grid.Rows.Count == 8);
                gw.StopPolling();

                string[] rows = grid.Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray();
                // Slave 3 has no text registers, so its long tag and message show "-", and its
                // battery register of 65535 also shows as "-".
                Assert.Equal(new[] { "Slave ID: 3", "Long Tag: -", "PV: 4.75 (bars)" }, rows.Take(3).ToArray());
                Assert.Equal(new[] { "Battery Life: -", "Message: -" }, rows.Skip(6).ToArray());
                // The single tick gives one point in the chart's first series.
                Assert.Equal(1, Descendants<Chart>(chartView).Single().Series[0].Points.Count);
            }
        }
    }
}
