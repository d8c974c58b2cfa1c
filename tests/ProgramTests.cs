using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IXRORA.WirelessHARTNetComm.Properties;
using IXRORA.WirelessHARTNetComm.UI.Controls;
using IXRORA.WirelessHARTNetComm.UI.Forms;
using Xunit;

// Windows Forms and the program's settings are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXRORA.Tests
{
    [Collection("gateway")]
    public class ProgramTests
    {
        private readonly GatewayStandInFixture gateway;

        public ProgramTests(GatewayStandInFixture gateway)
        {
            this.gateway = gateway;
            // MainForm reads the gateway address from the settings, so this must be set before any
            // form is created. Settings are process-wide, so it is reset for every test.
            Settings.Default.GatewayIpAddress = gateway.Address;
            Settings.Default.NetworkViewBackgroundImagePath = "(none)";
        }

        /// <summary>
        /// Runs the window's messages until the condition holds or ten seconds pass.
        /// </summary>
        internal static void Pump(Func<bool> until)
        {
            // The deadline is checked on every pass. A condition that never holds stops the loop
            // after ten seconds, and the final assert fails the test instead of letting it hang.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                // DoEvents runs queued window messages, so work posted back to the form can
                // complete while the test thread waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(until());
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // The search is recursive, and Single throws if the name matches no control or more
            // than one.
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static ToolStripItem Button(Form form, string name)
        {
            return Find<ToolStrip>(form, "mainToolStrip").Items[name];
        }

        [Fact]
        public void MainWindowOpensWithToolbarAndTabs()
        {
            using (var form = new MainForm())
            {
                form.Show();
                // The toolbar texts and tab order are asserted exactly, so adding or reordering
                // items breaks this test.
                Assert.Equal(new[] { "Exit", "Start Polling", "Stop Polling", "Refresh Network View", "Settings" },
                    Find<ToolStrip>(form, "mainToolStrip").Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                Assert.Equal(new[] { "Charts", "Network" },
                    Find<TabControl>(form, "mainTabControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
            }
        }

        [Fact]
        public void RefreshNetworkViewDrawsDevicesAndLinks()
        {
            gateway.Write("MoteInfo.xml", GatewayStandInFixture.MoteInfo(
                "1 2 -60 -62", "1 3 -75 -77", "2 3 -85 -83", "3 4 ? -50"));
            using (var form = new MainForm())
            {
                form.Show();
                var tabs = Find<TabControl>(form, "mainTabControl");
                var view = tabs.TabPages.OfType<NetworkView>().Single();
                ToolStripItem refresh = Button(form, "refreshToolStripButton");

                // The click is expected to switch to the network tab at once. The refresh button
                // stays disabled until loading ends, which Pump waits for.
                refresh.PerformClick();
                Assert.Same(view, tabs.SelectedTab);
                Pump(() => refresh.Enabled);

                Assert.Equal(new byte[] { 1, 2, 3, 4 }, view.deviceIcons.Select(i => i.DeviceId).ToArray());
                Assert.Equal(4, view.Controls.OfType<NetworkDeviceIcon>().Count());
                Assert.Equal(4, view.connectionLines.Count);
                // Each line's tooltip shows the average of its two powers, and its color falls in
                // a band. For example, -60 and -62 give -61 (green), -75 and -77 give -76
                // (yellow), and -85 and -83 give -84 (red).
                Assert.Equal(Color.Green, view.connectionLines[1, 2].Color);
                Assert.Equal("-61 dBm", view.connectionLines[1, 2].ToolTipText);
                Assert.Equal(Color.Yellow, view.connectionLines[1, 3].Color);
                Assert.Equal("-76 dBm", view.connectionLines[1, 3].ToolTipText);
                Assert.Equal(Color.Red, view.connectionLines[2, 3].Color);
                Assert.Equal("-84 dBm", view.connectionLines[2, 3].ToolTipText);
                // No average without both powers.
                Assert.Equal(Color.Gray, view.connectionLines[3, 4].Color);
                Assert.Null(view.connectionLines[3, 4].ToolTipText);

                gateway.Write("MoteInfo.xml", GatewayStandInFixture.MoteInfo("1 2 -90 -90", "1 3 -75 -77", "3 4 -50 -50"));
                refresh.PerformClick();
                Pump(() => refresh.Enabled);

                // The indexer returns null for a pair with no line. All four icons stay because
                // every device still appears in some link.
                Assert.Null(view.connectionLines[2, 3]);
                Assert.Equal(3, view.connectionLines.Count);
                // -90 and -90 average to -90, which is red. The 3:4 link turns green at -50 once
                // both of its powers are known.
                Assert.Equal(Color.Red, view.connectionLines[1, 2].Color);
                Assert.Equal(Color.Green, view.connectionLines[3, 4].Color);
                Assert.Equal(4, view.deviceIcons.Count);
            }
        }

        [Fact]
        public void StartAndStopPollingFromTheToolbar()
        {
            gateway.Write("DeviceInfo.xml", GatewayStandInFixture.DeviceInfo(2, 3, 4));
            using (var form = new MainForm())
            {
                form.Show();
                var chartView = Find<TabControl>(form, "mainTabControl").TabPages.OfType<ChartView>().Single();
                ToolStripItem start = Button(form, "startToolStripButton");
                ToolStripItem stop = Button(form, "stopToolStripButton");
                ToolStripItem settings = Button(form, "settingsToolStripButton");

                start.PerformClick();
                // Polling adds one panel per device listed in DeviceInfo, so three panels mark the
                // first poll as done. The panels are expected in reverse order: 4, 3, 2.
                Pump(() => chartView.Controls.Count == 3);
                Assert.Equal(new[] { 4, 3, 2 },
                    chartView.Controls.OfType<FieldDeviceViewPanel>().Select(p => p.Device.Id).ToArray());
                Assert.False(start.Enabled);
                Assert.False(settings.Enabled);
                Assert.True(stop.Enabled);

                stop.PerformClick();
                // No Pump is used here, so the buttons are expected to switch back within the
                // click itself.
                Assert.True(start.Enabled);
                Assert.True(settings.Enabled);
                Assert.False(stop.Enabled);
            }
        }

        [Fact]
        public void SettingsOkSavesTheTypedValues()
        {
            using (var form = new SettingsForm())
            {
                form.Show();
                // The spaces around the address are expected to be trimmed when it is saved.
                Find<TextBox>(form, "gatewayIpAddressTextBox").Text = " 127.0.0.9 ";
                Find<NumericUpDown>(form, "gatewayPortNoNumericUpDown").Value = 1502;
                Find<NumericUpDown>(form, "gatewayPollDelayNumericUpDown").Value = 2500;
                Find<NumericUpDown>(form, "gatewayTimeoutNumericUpDown").Value = 800;
                Find<NumericUpDown>(form, "chartTotalTimeNumericUpDown").Value = 600;
                Find<TextBox>(form, "networkViewBackgroundImagePathTextBox").Text = "(none)";
                Find<Button>(form, "okButton").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // What was saved is read back.
            Settings.Default.GatewayIpAddress = "changed";
            // Reload replaces the in-memory "changed" value with the stored one. The checks that
            // follow therefore prove that OK persisted the typed values.
            Settings.Default.Reload();
            Assert.Equal("127.0.0.9", Settings.Default.GatewayIpAddress);
            Assert.Equal((short)1502, Settings.Default.GatewayPortNo);
            Assert.Equal(2500, Settings.Default.GatewayPollDelay);
            Assert.Equal(800, Settings.Default.GatewayTimeout);
            Assert.Equal(600.0, Settings.Default.ChartTotalTime);
            Assert.Equal("(none)", Settings.Default.NetworkViewBackgroundImagePath);
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            // No using block is needed, because the Exit click is expected to dispose the form, as
            // the final assert checks.
            var form = new MainForm();
            form.Show();
            Button(form, "exitToolStripButton").PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
