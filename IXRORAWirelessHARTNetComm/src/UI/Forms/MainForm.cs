/*
 * Main window that polls a gateway for charts and draws a network map. OnLoad must run before any
 * button works. It creates the gateway, the event log, the network model and the two tab views,
 * and wires the network's device and connection events to NetworkView methods. Start and refresh
 * run their slow work from a one-shot 100 ms timer tick so the wait cursor can show, and they put
 * the toolbar buttons back on failure. Connection lines are coloured and labelled from each
 * connection's average power.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using IXRORA.WirelessHARTNetComm.UI.Controls;
using IXRORA.WirelessHARTNetComm.UI.Forms;
using IXRORA.WirelessHART.Networks;

namespace IXRORA.WirelessHARTNetComm.UI.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// These are all created in OnLoad, and every handler below assumes they are set.
        /// </summary>
        private Gateway gateway;
        private Network network;
        private ChartView chartView;
        private NetworkView networkView;
        private EventLog eventLog;

        public MainForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Text = Application.ProductName;

            // Instantiate objects.
            gateway = new Gateway();
            gateway.PollingException += gateway_PollingException;

            // The event log file sits in the executable's directory.
            string filename =
                string.Format("{0}\\eventlog.txt",
                    Path.GetDirectoryName(Application.ExecutablePath));
            eventLog = new EventLog(filename);
            gateway.SetEventLog(eventLog);

            network = new Network();
            // The handlers are attached before any refresh, so the devices and connections the
            // network reports can reach networkView.
            network.DeviceAdded += network_DeviceAdded;
            network.DeviceRemoved += network_DeviceRemoved;
            network.DeviceUpdated += network_DeviceUpdated;
            network.ConnectionAdded += network_ConnectionAdded;
            network.ConnectionUpdated += network_ConnectionUpdated;
            network.ConnectionRemoved += network_ConnectionRemoved;

            chartView = new ChartView();
            mainTabControl.TabPages.Add(chartView);

            networkView = new NetworkView();
            // networkView is created first because this helper reads its current BackgroundImage.
            networkView_SetBackgroundImage(
                Properties.Settings.Default.NetworkViewBackgroundImagePath);
            mainTabControl.TabPages.Add(networkView);
        }

        /// <summary>
        /// Stops polling when the window closes, if polling is running.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (gateway.IsPolling)
            {
                gateway.StopPolling();
            }
        }

        private void exitToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The buttons are switched first, so start and settings cannot be pressed again while the
        /// delayed start is pending.
        /// </summary>
        private void startToolStripButton_Click(object sender, EventArgs e)
        {
            startToolStripButton.Enabled = false;
            stopToolStripButton.Enabled = true;
            settingsToolStripButton.Enabled = false;

            // HACK: Unable to get the Cursor to change without a delay.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(startHackForUI_Tick);
            timer.Start();
        }

        /// <summary>
        /// Stopping the timer at once makes this tick run only once. The tick loads the device list
        /// from the gateway address and rebuilds the charts and the gateway's devices in reversed
        /// list order. It then starts polling. Any failure along the way ends in the catch, which
        /// restores the buttons and shows the error.
        /// </summary>
        private void startHackForUI_Tick(object sender, EventArgs e)
        {
            Timer timer = sender as Timer;
            timer.Stop();

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                NetworkDiagnostics networkDiagnostics =
                    new NetworkDiagnostics();
                List<NetworkDiagnosticsDeviceInfo> list =
                    networkDiagnostics.LoadDeviceInfo(
                        Properties.Settings.Default.GatewayIpAddress);

                chartView.Clear();
                chartView.ChartTotalTime =
                    Properties.Settings.Default.ChartTotalTime;

                gateway.Clear();
                int deviceCount = 0;

                list.Reverse();
                foreach (NetworkDiagnosticsDeviceInfo item in list)
                {
                    FieldDevice device = new FieldDevice(item.SlaveId);
                    gateway.AddDevice(device);
                    chartView.AddChart(device);

                    deviceCount++;
                }

                // Thrown on purpose, so that an empty device list goes through the same catch as
                // any other failure.
                if (deviceCount==0)
                {
                    throw new ArgumentException("There are no devices to poll.");
                }

                // The address and port are set only after the devices have been added, right
                // before polling starts.
                gateway.IpAddress = Properties.Settings.Default.GatewayIpAddress;
                gateway.PortNo = Properties.Settings.Default.GatewayPortNo;

                gateway.StartPolling(Properties.Settings.Default.GatewayPollDelay);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;

                startToolStripButton.Enabled = true;
                stopToolStripButton.Enabled = false;
                settingsToolStripButton.Enabled = true;

                string message =
                    string.Format("Unable to poll gateway: {0}.", ex.Message);
                MessageBox.Show(message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
        }

        /// <summary>
        /// Stops polling and returns the buttons to their idle state.
        /// </summary>
        private void stopToolStripButton_Click(object sender, EventArgs e)
        {
            gateway.StopPolling();

            startToolStripButton.Enabled = true;
            stopToolStripButton.Enabled = false;
            settingsToolStripButton.Enabled = true;
        }

        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            refreshToolStripButton.Enabled = false;

            networkView.InitRefresh();

            // HACK: The timer allows the form to refresh and actually change-up
            // the cursor.  Without the timer, the change is ignored.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(refreshHackForUI_Tick);
            timer.Start();
        }

        /// <summary>
        /// One-shot like the start tick. A refresh failure is reported, and the cursor and button
        /// are restored either way because those lines follow the try/catch.
        /// </summary>
        private void refreshHackForUI_Tick(object sender, EventArgs e)
        {
            Timer timer = sender as Timer;
            timer.Stop();

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                network.IPAddress = Properties.Settings.Default.GatewayIpAddress;
                network.Refresh();
            }
            catch (Exception ex)
            {
                string message =
                    string.Format("Unable to refresh network view: {0}.", ex.Message);
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            Cursor.Current = Cursors.Default;

            refreshToolStripButton.Enabled = true;
        }

        /// <summary>
        /// The background is reloaded only when the dialog returns OK.
        /// </summary>
        private void settingsToolStripButton_Click(object sender, EventArgs e)
        {
            SettingsForm settingsForm = new SettingsForm();

            DialogResult result = settingsForm.ShowDialog();

            if (result==DialogResult.OK)
            {
                networkView_SetBackgroundImage(
                    Properties.Settings.Default.NetworkViewBackgroundImagePath);
            }
        }

        private void network_DeviceAdded(object sender, NetworkDeviceEventArgs e)
        {
            networkView.AddDeviceIcon(e.Device);
        }

        private void network_DeviceRemoved(object sender, NetworkDeviceEventArgs e)
        {
            networkView.RemoveDeviceIcon(e.Device.Id);
        }

        private void network_DeviceUpdated(object sender, NetworkDeviceEventArgs e)
        {
            networkView.UpdateDeviceIcon(e.Device.Id, e.Device.IsConnected);
        }

        /// <summary>
        /// The colour and tooltip come from the connection's average power. The line is keyed by
        /// the two mote ids, which the update and remove handlers pass in the same order.
        /// </summary>
        private void network_ConnectionAdded(object sender, NetworkConnectionEventArgs e)
        {
            Color color = GetConnectionLinePenColor(e.Connection);
            string toolTipText = GetConnectionLineToolTipText(e.Connection);
            networkView.AddConnectionLine(
                e.Connection.MoteAId, e.Connection.MoteBId, color, toolTipText);
        }

        private void network_ConnectionUpdated(object sender, NetworkConnectionEventArgs e)
        {
            Color color = GetConnectionLinePenColor(e.Connection);
            string toolTipText = GetConnectionLineToolTipText(e.Connection);
            networkView.UpdateConnectionLine(
                e.Connection.MoteAId, e.Connection.MoteBId, color, toolTipText);
        }

        private void network_ConnectionRemoved(object sender, NetworkConnectionEventArgs e)
        {
            networkView.RemoveConnectionLine(
                e.Connection.MoteAId, e.Connection.MoteBId);
        }

        /// <summary>
        /// A power above -70 gives green, from -70 down to just above -80 gives yellow, and -80 or
        /// lower gives red. Gray is used when the connection or its power is null. For example, -69
        /// gives green, -70 and -75 give yellow, and -80 gives red.
        /// </summary>
        private Color GetConnectionLinePenColor(NetworkConnection connection)
        {
            if (connection!=null)
            {
                if (connection.AveragePower!=null)
                {
                    int averagePower = (int)connection.AveragePower;

                    if (averagePower > -70)
                    {
                        return Color.Green;
                    }
                    else if (averagePower <= -70 && averagePower > -80)
                    {
                        return Color.Yellow;
                    }
                    else
                    {
                        return Color.Red;
                    }
                }
            }

            return Color.Gray;
        }

        /// <summary>
        /// For a power of -75 the text is "-75 dBm". With no connection or no power reading it
        /// returns null.
        /// </summary>
        private string GetConnectionLineToolTipText(NetworkConnection connection)
        {
            if (connection != null)
            {
                if (connection.AveragePower != null)
                {
                    int averagePower = (int)connection.AveragePower;

                    return string.Format("{0} dBm", averagePower.ToString());
                }
            }
 
            return null;
        }

        private void gateway_PollingException(string errorText)
        {
            MessageBox.Show(errorText, Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// A null or empty name, or "(none)" in any letter case, clears the image. A file that
        /// fails to load is reported and leaves the old image in place, and that image is then not
        /// disposed because it is still the current one. Loading the same path again creates a new
        /// Image, so the earlier instance is disposed.
        /// </summary>
        private void networkView_SetBackgroundImage(string filename)
        {
            Image previousImage = networkView.BackgroundImage;

            if (!string.IsNullOrEmpty(filename) && filename.ToLower() != "(none)")
            {
                try
                {
                    networkView.BackgroundImageLayout = ImageLayout.None;
                    networkView.BackgroundImage = Image.FromFile(filename);
                }
                catch (Exception ex)
                {
                    string message =
                        string.Format("Unable to set network view background image: {0}.", ex.Message);
                    MessageBox.Show(message, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                networkView.BackgroundImageLayout = ImageLayout.None;
                networkView.BackgroundImage = null;
            }

            // The image that was replaced is released, with the lock on its file.
            if (previousImage != null && previousImage != networkView.BackgroundImage)
            {
                previousImage.Dispose();
            }
        }
    }
}
