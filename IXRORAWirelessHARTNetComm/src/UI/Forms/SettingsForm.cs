using System;
using System.Windows.Forms;

namespace IXRORA.WirelessHARTNetComm.UI.Forms
{
    /// <summary>
    /// Edits the gateway, chart and network view settings. OK writes and saves them; Cancel
    /// changes nothing.
    /// </summary>
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();

            Text = string.Format("{0} Settings", Application.ProductName);

            // The ranges of the fields, set in the designer, are the checks that the code makes:
            // poll delay in Gateway.StartPolling and chart time in ChartView.ChartTotalTime.
            Properties.Settings settings = Properties.Settings.Default;
            gatewayIpAddressTextBox.Text = settings.GatewayIpAddress;
            gatewayPortNoNumericUpDown.Value = settings.GatewayPortNo;
            gatewayPollDelayNumericUpDown.Value = settings.GatewayPollDelay;
            gatewayTimeoutNumericUpDown.Value = settings.GatewayTimeout;
            chartTotalTimeNumericUpDown.Value = (decimal)settings.ChartTotalTime;
            networkViewBackgroundImagePathTextBox.Text = settings.NetworkViewBackgroundImagePath;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Properties.Settings settings = Properties.Settings.Default;
            settings.GatewayIpAddress = gatewayIpAddressTextBox.Text.Trim();
            settings.GatewayPortNo = (short)gatewayPortNoNumericUpDown.Value;
            settings.GatewayPollDelay = (int)gatewayPollDelayNumericUpDown.Value;
            settings.GatewayTimeout = (int)gatewayTimeoutNumericUpDown.Value;
            settings.ChartTotalTime = (double)chartTotalTimeNumericUpDown.Value;
            settings.NetworkViewBackgroundImagePath = networkViewBackgroundImagePathTextBox.Text.Trim();
            settings.Save();

            DialogResult = DialogResult.OK;
        }
    }
}
