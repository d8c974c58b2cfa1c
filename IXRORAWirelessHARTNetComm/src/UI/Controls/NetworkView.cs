using System.Drawing;
using System.Windows.Forms;
using IXRORA.WirelessHART.Networks;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    /// <summary>
    /// Provides a TabPage that draws the wireless network: one icon per device and one line per
    /// connection between two icons.
    /// </summary>
    internal class NetworkView : TabPage
    {
        /// <summary>
        /// Icons are placed in rows from the top left, one per slot; a slot leaves room between
        /// the icons for the lines and their text.
        /// </summary>
        private const int iconMargin = 30;
        private const int iconSpacing = 130;

        internal readonly NetworkDeviceIconCollection deviceIcons = new NetworkDeviceIconCollection();
        internal readonly NetworkConnectionLineCollection connectionLines = new NetworkConnectionLineCollection();

        /// <summary>
        /// The line under the mouse pointer, whose text is drawn; null when there is none.
        /// </summary>
        private NetworkConnectionLine lineUnderMouse;

        /// <summary>
        /// Initializes a new instance of the NetworkView class with the default properties.
        /// </summary>
        public NetworkView()
        {
            this.AutoScroll = true;
            this.DoubleBuffered = true;
            this.Text = "Network";
            this.BackColor = Color.White;
        }

        /// <summary>
        /// Makes this page the selected one of its TabControl, so the user sees the refresh.
        /// </summary>
        public void InitRefresh()
        {
            TabControl tabControl = this.Parent as TabControl;
            if (tabControl != null)
            {
                tabControl.SelectedTab = this;
            }
        }

        /// <summary>
        /// Adds an icon for the device in the first free slot, so icons follow the order added.
        /// </summary>
        public void AddDeviceIcon(NetworkDevice device)
        {
            NetworkDeviceIcon icon = NetworkDeviceIconFactory.Create(device);
            int iconsPerRow = System.Math.Max(1, (this.ClientSize.Width - iconMargin) / iconSpacing);

            for (int slot = 0; ; slot++)
            {
                Point location = new Point(iconMargin + (slot % iconsPerRow) * iconSpacing,
                    iconMargin + (slot / iconsPerRow) * iconSpacing);
                if (!isSlotTaken(location))
                {
                    icon.Location = location;
                    break;
                }
            }

            this.deviceIcons.Add(icon);
            this.Controls.Add(icon);
            this.Invalidate();
        }

        private bool isSlotTaken(Point location)
        {
            foreach (NetworkDeviceIcon icon in this.deviceIcons)
            {
                if (icon.Location == location)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the icon of the device with the given id, if there is one.
        /// </summary>
        public void RemoveDeviceIcon(byte id)
        {
            NetworkDeviceIcon icon = this.deviceIcons[id];
            if (icon != null)
            {
                this.deviceIcons.Remove(icon);
                this.Controls.Remove(icon);
                icon.Dispose();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Shows the icon of the device with the given id as connected or disconnected.
        /// </summary>
        public void UpdateDeviceIcon(byte id, bool isConnected)
        {
            NetworkDeviceIcon icon = this.deviceIcons[id];
            if (icon != null)
            {
                icon.IsConnected = isConnected;
            }
        }

        /// <summary>
        /// Adds a line between the icons of two motes, with its colour and text.
        /// </summary>
        public void AddConnectionLine(byte moteAId, byte moteBId, Color color, string toolTipText)
        {
            this.connectionLines.Add(moteAId, moteBId);
            this.UpdateConnectionLine(moteAId, moteBId, color, toolTipText);
        }

        /// <summary>
        /// Gives the line between two motes a new colour and text, if there is such a line.
        /// </summary>
        public void UpdateConnectionLine(byte moteAId, byte moteBId, Color color, string toolTipText)
        {
            NetworkConnectionLine line = this.connectionLines[moteAId, moteBId];
            if (line != null)
            {
                line.Color = color;
                line.ToolTipText = toolTipText;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Removes the line between two motes.
        /// </summary>
        public void RemoveConnectionLine(byte moteAId, byte moteBId)
        {
            NetworkConnectionLine line = this.connectionLines[moteAId, moteBId];
            if (line == this.lineUnderMouse)
            {
                this.lineUnderMouse = null;
            }
            this.connectionLines.Remove(line);
            this.Invalidate();
        }

        /// <summary>
        /// Draws each line between its two icons; the line under the mouse pointer also gets its
        /// text, drawn last so that no line covers it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            foreach (NetworkConnectionLine line in this.connectionLines)
            {
                NetworkDeviceIcon icon1 = this.deviceIcons[line.MoteAId];
                NetworkDeviceIcon icon2 = this.deviceIcons[line.MoteBId];
                if (icon1 != null && icon2 != null)
                {
                    line.RecalculateEndPoints(icon1, icon2);
                    line.Draw(e.Graphics);
                }
            }

            if (this.lineUnderMouse != null)
            {
                this.lineUnderMouse.DrawToolTipText(this.Font, e.Graphics);
            }
        }

        /// <summary>
        /// Follows the line under the mouse pointer and repaints when it changes.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            NetworkConnectionLine found = null;
            foreach (NetworkConnectionLine line in this.connectionLines)
            {
                if (line.IsInLine(e.Location))
                {
                    found = line;
                    break;
                }
            }

            if (found != this.lineUnderMouse)
            {
                this.lineUnderMouse = found;
                this.Invalidate();
            }
        }
    }
}
