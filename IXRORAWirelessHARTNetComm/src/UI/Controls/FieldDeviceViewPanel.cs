/*
 * Shows one FieldDevice as either a full-size message label or a data panel, switching between the
 * two overlapping controls with BringToFront. The data panel holds a time-based line chart of the
 * primary variable and a grid of name/value rows. Assigning Device subscribes to its polling
 * events: a completed poll adds a chart point, rebuilds the grid and shows the data. A polling
 * exception shows its text in the label. Handlers may run off the UI thread, so updates go through
 * Invoke. Reset, called on construction and on each device change, shows a status message and
 * clears the chart and grid.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.ComponentModel;
using System.Drawing;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    class FieldDeviceViewPanel : Panel
    {
        /// <summary>
        /// Static, so every panel shares it: the first panel constructed sets it, and all panels
        /// start their x-axis minimum at that moment.
        /// </summary>
        private static DateTime? chartStartTime;

        private FieldDevice device;
        /// <summary>
        /// Width of the visible x-axis window in seconds; 9 * 60 = 540 s.
        /// </summary>
        private double chartTotalTime = 9 * 60; // 9 minutes
        /// <summary>
        /// Tick spacing in seconds; it matches the 60 s that SetChartTimeInterval picks for totals
        /// up to 20 minutes.
        /// </summary>
        private double chartTimeInterval = 60;

        private Label messageLabel = new Label();
        private Panel dataPanel = new Panel();
        private Chart pvChart = new Chart();
        private Panel deviceVariablePanel = new Panel();
        private DataGridView deviceVariableDataGridView = new DataGridView();
        /// <summary>
        /// A single list reused on every poll: it is cleared, refilled and bound to the grid again.
        /// </summary>
        private IBindingList deviceVariables = new BindingList<INamedValueEntity>();

        public FieldDeviceViewPanel()
        {
            // Self
            BorderStyle = BorderStyle.Fixed3D;

            // Message Label
            messageLabel.BackColor = Color.Black;
            // The label and the data panel both fill this panel and overlap; whichever was last
            // brought to front is the visible one.
            messageLabel.Dock = DockStyle.Fill;
            messageLabel.Font = new Font(messageLabel.Font, FontStyle.Bold);
            messageLabel.ForeColor = Color.White;
            messageLabel.Padding = new System.Windows.Forms.Padding(10);
            messageLabel.TextAlign = ContentAlignment.MiddleCenter;

            // Data Panel
            dataPanel.BackColor = Color.Black;
            dataPanel.Dock = DockStyle.Fill;
            dataPanel.Padding = new System.Windows.Forms.Padding(10);

            // PV Chart
            pvChart.Dock = DockStyle.Fill;
            pvChart.ChartAreas.Add(new ChartArea());
            pvChart.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
            pvChart.Series.Add(new Series());
            pvChart.Series[0].BorderWidth = 4;
            pvChart.Series[0].ChartType = SeriesChartType.Line;
            pvChart.Series[0].Color = Color.Red;
            // X values are stored as OLE Automation dates (days as a double), so Minimum and
            // Maximum below are set in the same unit.
            pvChart.Series[0].XValueType = ChartValueType.DateTime;
            pvChart.ChartAreas[0].AxisX.LabelStyle.Format = "h:mm";
            pvChart.ChartAreas[0].AxisX.Title = "Local Time";
            // With the interval type in seconds, an Interval of 60 puts a tick every minute.
            pvChart.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Seconds;
            pvChart.ChartAreas[0].AxisX.Interval = chartTimeInterval;
            pvChart.ChartAreas[0].AxisX.IsStartedFromZero = false;
            if (chartStartTime == null)
            {
                chartStartTime = DateTime.Now;
            }
            // This starting minimum only lasts until the first data point; setChartXAxes then
            // replaces both bounds.
            pvChart.ChartAreas[0].AxisX.Minimum = chartStartTime.Value.ToOADate();
            pvChart.ChartAreas[0].AxisY.IsStartedFromZero = false;

            // Device Variable Panel
            deviceVariablePanel.Dock = DockStyle.Right;
            deviceVariablePanel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            // The grid column sits on the right 200 pixels, with 20 pixels of left padding
            // separating it from the chart.
            deviceVariablePanel.Width = 200;

            // Device Variable Data Grid View
            deviceVariableDataGridView.AllowUserToAddRows = false;
            deviceVariableDataGridView.AllowUserToDeleteRows = false;
            deviceVariableDataGridView.AllowUserToResizeColumns = false;
            deviceVariableDataGridView.AllowUserToResizeRows = false;
            // Columns are declared by hand; DataPropertyName binds them to the Name and Value
            // properties of the entries in deviceVariables.
            deviceVariableDataGridView.AutoGenerateColumns = false;
            deviceVariableDataGridView.BackgroundColor = Color.Black;
            deviceVariableDataGridView.BorderStyle = BorderStyle.None;
            deviceVariableDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            deviceVariableDataGridView.ColumnHeadersVisible = false;
            deviceVariableDataGridView.Dock = DockStyle.Fill;
            deviceVariableDataGridView.ReadOnly = true;
            deviceVariableDataGridView.RowHeadersVisible = false;
            deviceVariableDataGridView.ScrollBars = ScrollBars.Vertical;
            deviceVariableDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            deviceVariableDataGridView.StandardTab = true;
            deviceVariableDataGridView.TabStop = false;
            DataGridViewCellStyle gridViewCellStyle = new DataGridViewCellStyle();
            gridViewCellStyle.BackColor = Color.Black;
            gridViewCellStyle.ForeColor = Color.White;
            gridViewCellStyle.SelectionBackColor = Color.Black;
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Name";
            column.DefaultCellStyle = gridViewCellStyle;
            column.Width = 80;
            deviceVariableDataGridView.Columns.Add(column);
            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Value";
            column.DefaultCellStyle = gridViewCellStyle;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            deviceVariableDataGridView.Columns.Add(column);

            // Adding
            Controls.Add(messageLabel);
            Controls.Add(dataPanel);
            dataPanel.Controls.Add(pvChart);
            dataPanel.Controls.Add(deviceVariablePanel);
            deviceVariablePanel.Controls.Add(deviceVariableDataGridView);

            // View reset
            Reset();
        }

        public FieldDevice Device
        {
            get { return device; }
            set
            {
                // Assigning the same device again is ignored, so handlers are not attached twice
                // and the chart is not cleared.
                if (!ReferenceEquals(value, device))
                {
                    // The device being replaced loses this panel's handlers, so it no longer raises
                    // events into this panel.
                    if (device != null)
                    {
                        // Removing with a new delegate works because delegates compare equal when
                        // they share target and method.
                        device.PollingCompleted -= new GatewayDevicePollingCompletedEventHandler(device_PollingCompleted);
                        device.PollingException -= new GatewayPollingExceptionEventHandler(device_PollingException);
                    }
                    device = value;
                    if (device != null)
                    {
                        device.PollingCompleted += new GatewayDevicePollingCompletedEventHandler(device_PollingCompleted);
                        device.PollingException += new GatewayPollingExceptionEventHandler(device_PollingException);
                    }
                    // Clears the previous device's chart points and grid rows and shows the ready
                    // message for the new one.
                    Reset();
                }
            }
        }

        /// <summary>
        /// In seconds. The new value changes the tick interval at once, but the axis range only
        /// follows at the next setChartXAxes call, on the first point or when the window slides.
        /// </summary>
        public double ChartTotalTime
        {
            get { return chartTotalTime; }
            set
            {
                chartTotalTime = value;
                SetChartTimeInterval();
            }
        }

        public void Reset()
        {
            if (device != null)
            {
                // The message label is brought to the front, hiding the data panel until the next
                // completed poll.
                setMessage(string.Format("Slave ID {0} ready for polling.", device.Id.ToString()));
            }
            else
            {
                setMessage("Slave ID not set.");
            }
            clearDataSources();
        }

        /// <summary>
        /// Null or empty text is ignored, so an empty error leaves the previous message showing.
        /// When called off the UI thread, Invoke runs the update on the UI thread and waits for it
        /// to finish.
        /// </summary>
        private void setMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                if (messageLabel.InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        messageLabel.Text = message;
                        messageLabel.BringToFront();
                    }));
                }
                else
                {
                    messageLabel.Text = message;
                    messageLabel.BringToFront();
                }
            }
        }

        private void clearDataSources()
        {
            // Axis bounds are left alone here; the next first point resets them through
            // setChartXAxes.
            pvChart.Series[0].Points.Clear();
            pvChart.ChartAreas[0].AxisY.Title = null;
            deviceVariableDataGridView.DataSource = null;
        }

        private void device_PollingCompleted()
        {
            // Polling events can arrive on another thread, and WinForms controls may only be
            // touched on the thread that created them.
            if (dataPanel.InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    pvChart_AddData();
                    deviceVariableDataGridView_SetDataSource();
                    dataPanel.BringToFront();
                }));
            }
            else
            {
                pvChart_AddData();
                deviceVariableDataGridView_SetDataSource();
                dataPanel.BringToFront();
            }
        }

        /// <summary>
        /// Only the label is updated and brought forward; chart points and grid rows stay for when
        /// data is shown again.
        /// </summary>
        private void device_PollingException(string errorText)
        {
            setMessage(errorText);
        }

        /// <summary>
        /// Adds one point per completed poll, and only when the primary variable has a non-null
        /// value; the x value is the local time of arrival, not a device timestamp.
        /// </summary>
        private void pvChart_AddData()
        {
            if (device != null)
            {
                if (device.PrimaryVariable != null)
                {
                    if (device.PrimaryVariable.Value != null)
                    {
                        DateTime pvTimeStamp = DateTime.Now;
                        pvChart.Series[0].Points.AddXY(pvTimeStamp.ToOADate(), device.PrimaryVariable.Value);
                        pvChart.ChartAreas[0].RecalculateAxesScale();
                        pvChart.ChartAreas[0].AxisY.Title = string.Format("PV ({0})", device.PrimaryVariable.GetEngineeringUnit());
                        // @Workaround: After resetting the series points collection and assigning a new point series, 
                        // the x-axis min and max values could not be set anymore mannually.
                        // Explicit assigning XAxes is done only for the first data point assigned to the chart.
                        if (pvChart.Series[0].Points.Count == 1)
                        {
                            setChartXAxes(pvTimeStamp);
                        }
                        // @Workaround end.

                        if (pvTimeStamp.ToOADate() > pvChart.ChartAreas[0].AxisX.Maximum)
                        {
                            pvChart.Series[0].Points.RemoveAt(0);
                            if (pvChart.Series[0].Points.Count > 0)
                            {
                                setChartXAxes(DateTime.FromOADate(pvChart.Series[0].Points[0].XValue));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the window to run from dt to dt plus chartTotalTime seconds, both as OLE Automation
        /// dates.
        /// </summary>
        private void setChartXAxes(DateTime dt)
        {
            pvChart.ChartAreas[0].AxisX.Minimum = dt.ToOADate();
            pvChart.ChartAreas[0].AxisX.Maximum = dt.AddSeconds(chartTotalTime).ToOADate();
        }

        /// <summary>
        /// Rebuilds all eight rows from the device's current values on each call, using "-"
        /// wherever a value is missing.
        /// </summary>
        private void deviceVariableDataGridView_SetDataSource()
        {
            if (device != null)
            {
                deviceVariables.Clear();
                deviceVariables.Add(new NamedValueEntity("Slave ID:", device.Id.ToString()));
                deviceVariables.Add(new NamedValueEntity("Long Tag:", !string.IsNullOrEmpty(device.LongTag) ? device.LongTag : "-"));
                deviceVariables.Add(new NamedValueEntity("PV:", device.PrimaryVariable != null ? device.PrimaryVariable.GetFormmatedValue("-") : "-"));
                deviceVariables.Add(new NamedValueEntity("SV:", device.SecondaryVariable != null ? device.SecondaryVariable.GetFormmatedValue("-") : "-"));
                deviceVariables.Add(new NamedValueEntity("TV:", device.TertiaryVariable != null ? device.TertiaryVariable.GetFormmatedValue("-") : "-"));
                deviceVariables.Add(new NamedValueEntity("QV:", device.QuaternaryVariable != null ? device.QuaternaryVariable.GetFormmatedValue("-") : "-"));
                // A battery life equal to UInt16.MaxValue is shown as "-", the same as a null one.
                deviceVariables.Add(new NamedValueEntity("Battery Life:", device.BatteryLife != null && device.BatteryLife != UInt16.MaxValue ? device.BatteryLife.ToString() : "-"));
                deviceVariables.Add(new NamedValueEntity("Message:", !string.IsNullOrEmpty(device.Message) ? device.Message : "-"));

                deviceVariableDataGridView.DataSource = deviceVariables;
            }
            else
            {
                // With no device, the grid is unbound and shows no rows.
                deviceVariableDataGridView.DataSource = null;
            }
        }

        /// <summary>
        /// Picks tick spacing from the window width so the label count stays small. For example, 30
        /// minutes (1800 s) fails the 20-minute test but passes the 45-minute one, giving 120 s
        /// ticks. Anything above 12 hours gets hourly ticks.
        /// </summary>
        private void SetChartTimeInterval()
        {
            if (chartTotalTime <= 20 * 60)
            {
                pvChart.ChartAreas[0].AxisX.Interval = 60;
            }
            else if (chartTotalTime <= 45 * 60)
            {
                pvChart.ChartAreas[0].AxisX.Interval = 2 * 60;
            }
            else if (chartTotalTime <= 120 * 60)
            {
                pvChart.ChartAreas[0].AxisX.Interval = 5 * 60;
            }
            else if (chartTotalTime <= 240 * 60)
            {
                pvChart.ChartAreas[0].AxisX.Interval = 10 * 60;
            }
            else if (chartTotalTime <= 360 * 60)
            {
                pvChart.ChartAreas[0].AxisX.Interval = 15 * 60;
            }
            else if (chartTotalTime <= 720 * 60)
            {
                pvChart.ChartAreas[0].AxisX.Interval = 30 * 60;
            }
            else
            {
                pvChart.ChartAreas[0].AxisX.Interval = 60 * 60;
            }
        }
    }
}
