using System.Drawing;
using System.Windows.Forms;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    /// <summary>
    /// Provides a TabPage that can be used to display a list of device charts on their respective tab page.
    /// </summary>
    internal class ChartView : TabPage
    {
        private double chartTotalTime = 540;

        /// <summary>
        /// Gets or sets the amount of time, in seconds, that the charts should display. Default value is 540.
        /// </summary>
        public double ChartTotalTime
        {
            get
            {
                return this.chartTotalTime;
            }
            set
            {
                // The span is in seconds, from 2 minutes to 24 hours; the default 540 is 9
                // minutes.
                if (value < 120 || value > 86400)
                    throw new System.ArgumentOutOfRangeException("ChartTotalTime", "Value must be between 120 and 86,400 seconds.");

                this.chartTotalTime = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ChartView class with the default properties.
        /// </summary>
        public ChartView()
        {
            this.AutoScroll = true;
            this.DoubleBuffered = true;
            this.Text = "Charts";
            this.BackColor = Color.White;
        }

        /// <summary>
        /// Overrides the OnPaint event to allow for custom painting.  If there are no devices, a "no items to show" message is displayed.
        /// </summary>
        /// <param name="e">The paint event arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The message is drawn only when the page holds no chart panels, so adding one chart
            // hides it.
            base.OnPaint(e);

            // if we don't have any controls, then draw message for "no items to show"
            if (this.Controls.Count == 0)
            {
                string noItemsText = "There are no items to show in this view.";
                SizeF stringSize = e.Graphics.MeasureString(noItemsText, this.Font);

                // center the text on the view
                float XPos = ((this.Width - stringSize.Width) / 2);
                float YPos = ((this.Height - stringSize.Height) / 2);

                // to be safe, don't draw off the edge of the page
                if (YPos < 50) YPos = 50;
                // A floor of 50 pixels keeps the text on the page when the page is narrower or
                // shorter than the string.
                if (XPos < 50) XPos = 50;

                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    e.Graphics.DrawString(noItemsText, this.Font, brush, XPos, YPos);
                }
            }
        }

        /// <summary>
        /// Removes all controls from this view.
        /// </summary>
        public void Clear()
        {
            this.Controls.Clear();
        }

        /// <summary>
        /// Adds a control for displaying a chart of the specified device's registered and incoming values.
        /// </summary>
        /// <param name="device">The device that we want to show in the chart.</param>
        public void AddChart(FieldDevice device)
        {
            FieldDeviceViewPanel viewPanel = new FieldDeviceViewPanel();
            viewPanel.Device = device;
            // The panel copies the span when it is made, so a later change to ChartTotalTime only
            // reaches charts added afterwards.
            viewPanel.ChartTotalTime = this.ChartTotalTime;
            viewPanel.Height = 250;
            // With Dock set to Top, each panel added is placed above the ones already docked, so
            // the newest device shows first.
            viewPanel.Dock = DockStyle.Top;

            this.Controls.Add(viewPanel);
        }
    }
}
