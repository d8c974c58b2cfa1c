/*
 * Checks that NetworkDiagnostics reads the gateway's MoteInfo and DeviceInfo XML from a file into
 * lists of links and devices, and which malformed files make it throw. xUnit makes a new instance
 * for each test, so each test gets its own temporary file, which Write overwrites and Dispose
 * deletes.
 */
using System;
using System.IO;
using System.Xml;
using IXRORA.WirelessHART.Networks;
using Xunit;

namespace IXRORA.Tests
{
    public class NetworkDiagnosticsFileTests : IDisposable
    {
        private readonly string file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(file);
        }

        private string Write(string xml)
        {
            // Each call overwrites the same file, so each malformed case in one test replaces the
            // one before it.
            File.WriteAllText(file, xml);
            return file;
        }

        [Fact]
        public void LoadMoteInfoFromFileGivesEveryLink()
        {
            // STAT2 lies beyond the count and must not appear in the result.
            var links = new NetworkDiagnostics().LoadMoteInfoFromFile(Write(
                "<MOTEINFO><STATCOUNT>2</STATCOUNT>" +
                "<STAT0><MOTEA>1</MOTEA><MOTEB>2</MOTEB><ABPOWER>-60</ABPOWER><BAPOWER>-62</BAPOWER><STABILITY>90</STABILITY></STAT0>" +
                "<STAT1><MOTEA>2</MOTEA><MOTEB>3</MOTEB><ABPOWER>-75</ABPOWER><BAPOWER>-77</BAPOWER><STABILITY>40</STABILITY></STAT1>" +
                "<STAT2><MOTEA>9</MOTEA><MOTEB>8</MOTEB><ABPOWER>0</ABPOWER><BAPOWER>0</BAPOWER><STABILITY>0</STABILITY></STAT2>" +
                "</MOTEINFO>"));

            // STATCOUNT decides how many entries are read.
            Assert.Equal(2, links.Count);
            Assert.Equal(1, links[0].MoteA);
            Assert.Equal(2, links[0].MoteB);
            Assert.Equal("-60", links[0].ABPower);
            Assert.Equal("-62", links[0].BAPower);
            Assert.Equal("90", links[0].Stability);
            // The links 1–2 and 2–3 give the ids 1, 2 and 3, each listed once.
            Assert.Equal(new byte[] { 1, 2, 3 }, links.GetMoteIds().ToArray());
        }

        [Fact]
        public void LoadDeviceInfoFromFileGivesEverySlave()
        {
            // The OTHER element is skipped and DEVICE12 becomes the second device, so device
            // entries are not looked up by the numbers 0 to DEVICECOUNT - 1.
            var devices = new NetworkDiagnostics().LoadDeviceInfoFromFile(Write(
                "<DEVICEINFO><DEVICECOUNT>2</DEVICECOUNT>" +
                "<DEVICE0><SLAVEID>2</SLAVEID><STATUS>0</STATUS><DEVICEFLAG>1</DEVICEFLAG></DEVICE0>" +
                "<OTHER><SLAVEID>7</SLAVEID></OTHER>" +
                "<DEVICE12><SLAVEID>5</SLAVEID><STATUS>3</STATUS><DEVICEFLAG>0</DEVICEFLAG></DEVICE12>" +
                "</DEVICEINFO>"));

            Assert.Equal(2, devices.Count);
            Assert.Equal(2, devices[0].SlaveId);
            Assert.Equal(1, devices[0].DeviceFlag);
            Assert.Equal(5, devices[1].SlaveId);
            Assert.Equal(3, devices[1].Status);
        }

        [Fact]
        public void MalformedFilesThrow()
        {
            var diagnostics = new NetworkDiagnostics();
            string stat = "<STAT0><MOTEA>{0}</MOTEA><MOTEB>2</MOTEB><ABPOWER>-60</ABPOWER><BAPOWER>-62</BAPOWER>{1}</STAT0>";

            // A missing STATCOUNT gives XmlException, while a STATCOUNT that is not a number gives
            // FormatException.
            Assert.Throws<XmlException>(() => diagnostics.LoadMoteInfoFromFile(Write("<MOTEINFO></MOTEINFO>")));
            Assert.Throws<FormatException>(() => diagnostics.LoadMoteInfoFromFile(Write("<MOTEINFO><STATCOUNT>x</STATCOUNT></MOTEINFO>")));
            // STATCOUNT promises an entry that is not there.
            Assert.Throws<XmlException>(() => diagnostics.LoadMoteInfoFromFile(Write("<MOTEINFO><STATCOUNT>1</STATCOUNT></MOTEINFO>")));
            // An entry without STABILITY, and a mote id that is not a byte.
            Assert.Throws<XmlException>(() => diagnostics.LoadMoteInfoFromFile(Write(
                "<MOTEINFO><STATCOUNT>1</STATCOUNT>" + string.Format(stat, "1", "") + "</MOTEINFO>")));
            // A mote id of 256 lies outside the byte range and gives FormatException.
            Assert.Throws<FormatException>(() => diagnostics.LoadMoteInfoFromFile(Write(
                "<MOTEINFO><STATCOUNT>1</STATCOUNT>" + string.Format(stat, "256", "<STABILITY>1</STABILITY>") + "</MOTEINFO>")));

            // For device files, a missing DEVICECOUNT and an entry that has only SLAVEID both give
            // XmlException.
            Assert.Throws<XmlException>(() => diagnostics.LoadDeviceInfoFromFile(Write("<DEVICEINFO><DEVICE0/></DEVICEINFO>")));
            Assert.Throws<XmlException>(() => diagnostics.LoadDeviceInfoFromFile(Write(
                "<DEVICEINFO><DEVICECOUNT>1</DEVICECOUNT><DEVICE0><SLAVEID>2</SLAVEID></DEVICE0></DEVICEINFO>")));
        }
    }
}
