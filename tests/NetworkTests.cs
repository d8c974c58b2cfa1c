using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using IXRORA.WirelessHART.Networks;
using Xunit;

namespace IXRORA.Tests
{
    [Collection("gateway")]
    public class NetworkTests
    {
        private readonly GatewayStandInFixture gateway;

        public NetworkTests(GatewayStandInFixture gateway)
        {
            this.gateway = gateway;
        }

        [Fact]
        public void DiagnosticsAreReadOverHttps()
        {
            gateway.Write("DeviceInfo.xml", GatewayStandInFixture.DeviceInfo(2, 3));
            // Each MoteInfo string describes one link: two device ids followed by two power
            // readings.
            gateway.Write("MoteInfo.xml", GatewayStandInFixture.MoteInfo("1 2 -60 -62", "2 3 -75 -77"));

            var diagnostics = new NetworkDiagnostics();
            var devices = diagnostics.LoadDeviceInfo(gateway.Address);
            Assert.Equal(new[] { 2, 3 }, devices.ConvertAll(d => d.SlaveId).ToArray());
            var links = diagnostics.LoadMoteInfo(gateway.Address);
            Assert.Equal(2, links.Count);
            // BAPower stays the raw text of the fourth field of the second link, "2 3 -75 -77".
            Assert.Equal("-77", links[1].BAPower);
        }

        private static List<string> Record(Network network)
        {
            // Each handler appends one line in the order the events are raised. ConnectionUpdated
            // also carries the average power, so a changed reading shows up in the text.
            var events = new List<string>();
            network.Refreshing += s => events.Add("Refreshing");
            network.Refreshed += s => events.Add("Refreshed");
            network.RefreshError += (s, e) => events.Add("RefreshError " + e.Exception.GetType().Name);
            network.DeviceAdded += (s, e) => events.Add("DeviceAdded " + e.Device.Id);
            network.DeviceUpdated += (s, e) => events.Add("DeviceUpdated " + e.Device.Id);
            network.DeviceRemoved += (s, e) => events.Add("DeviceRemoved " + e.Device.Id);
            network.ConnectionAdded += (s, e) => events.Add("ConnectionAdded " + e.Connection.Id);
            network.ConnectionUpdated += (s, e) => events.Add("ConnectionUpdated " + e.Connection.Id + " " + e.Connection.AveragePower);
            network.ConnectionRemoved += (s, e) => events.Add("ConnectionRemoved " + e.Connection.Id);
            return events;
        }

        [Fact]
        public void RefreshKeepsDevicesAndLinksInStep()
        {
            var network = new Network(gateway.Address);
            var events = Record(network);

            gateway.Write("MoteInfo.xml", GatewayStandInFixture.MoteInfo("1 2 -60 -62", "2 3 -75 -77"));
            network.Refresh();
            // Devices are expected in first-seen order, and each link comes right after both of
            // its ends exist. Device 1 is updated once before Refreshed.
            Assert.Equal(new[] {
                "Refreshing",
                "DeviceAdded 1", "DeviceAdded 2", "ConnectionAdded 1:2",
                "DeviceAdded 3", "ConnectionAdded 2:3",
                "DeviceUpdated 1",
                "Refreshed" }, events.ToArray());

            events.Clear();
            gateway.Write("MoteInfo.xml", GatewayStandInFixture.MoteInfo("1 2 -80 -90"));
            network.Refresh();
            // With only link 1:2 left, at -80 and -90, that link is updated to the average, (-80 +
            // -90) / 2 = -85. Link 2:3 is removed before device 3, while device 2 stays because
            // 1:2 still uses it.
            Assert.Equal(new[] {
                "Refreshing",
                "ConnectionUpdated 1:2 -85",
                "DeviceUpdated 1",
                "ConnectionRemoved 2:3", "DeviceRemoved 3",
                "Refreshed" }, events.ToArray());
        }

        [Fact]
        public void RefreshErrorAndRefreshedAreRaisedAndTheExceptionStillThrown()
        {
            // A free port has no listener, so the request fails with a WebException. Refresh still
            // throws it after raising RefreshError and Refreshed.
            var network = new Network("127.0.0.1:" + GatewayStandInFixture.FreePort());
            var events = Record(network);
            Assert.Throws<WebException>(() => network.Refresh());
            Assert.Equal(new[] { "Refreshing", "RefreshError WebException", "Refreshed" }, events.ToArray());

            network.IPAddress = gateway.Address;
            events.Clear();
            // An empty MOTEINFO element is expected to fail parsing with an XmlException and to
            // raise the same events.
            gateway.Write("MoteInfo.xml", "<MOTEINFO></MOTEINFO>");
            Assert.Throws<XmlException>(() => network.Refresh());
            Assert.Equal(new[] { "Refreshing", "RefreshError XmlException", "Refreshed" }, events.ToArray());
        }
    }
}
