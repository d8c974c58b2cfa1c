/*
 * Builds and drives the clickable 32-by-32 icons that stand for network devices.
 * NetworkDeviceIconFactory turns either a bare id or a NetworkDevice into the matching concrete
 * icon. The abstract NetworkDeviceIcon base adds keyboard focus, a focus highlight, arrow-key
 * nudging and compass anchor points. Each subclass swaps between a connected and a disconnected
 * image when IsConnected changes. Icons start in the connected state, so the image only changes
 * once IsConnected is set to false, and again when it is set back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using IXRORA.WirelessHARTNetComm;
using IXRORA.WirelessHART.Networks;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    /// <summary>
    /// Holds only static factory methods; the private constructor keeps it from being instantiated.
    /// </summary>
    internal sealed class NetworkDeviceIconFactory
    {
        private NetworkDeviceIconFactory()
        {
        }

        /// <summary>
        /// Maps a bare id to an icon. Id 1 gives a gateway icon, which keeps its default id of 1.
        /// Any id from 2 to 255 gives an adapter icon carrying that id. Id 0 throws
        /// ArgumentException. Sub-device icons are never produced here.
        /// </summary>
        public static NetworkDeviceIcon Create(byte id)
        {
            if (id==1)
            {
                return new NetworkGatewayIcon();
            }
            else if (id>1)
            {
                return new NetworkAdapterIcon(id);
            }
            else
            {
                throw new ArgumentException("Value for id is invalid.");
            }
        }

        /// <summary>
        /// Chooses the icon from the runtime type of device, checked in the order gateway, adapter,
        /// sub-device, and copies the device's Id and IsConnected. A null device or any other type
        /// throws ArgumentException.
        /// </summary>
        public static NetworkDeviceIcon Create(NetworkDevice device)
        {
            if (device is NetworkGateway)
            {
                // Setting IsConnected to false in the initializer swaps in the disconnected image;
                // true leaves the default connected image as it is.
                return new NetworkGatewayIcon(){
                    DeviceId=device.Id, IsConnected=device.IsConnected};
            }
            else if (device is NetworkAdapter)
            {
                return new NetworkAdapterIcon(){
                    DeviceId=device.Id, IsConnected=device.IsConnected};
            }
            else if (device is NetworkSubDevice)
            {
                return new NetworkSubDeviceIcon(){
                    DeviceId=device.Id, IsConnected=device.IsConnected};
            }
            else
            {
                throw new ArgumentException("Value for device is missing or invalid.");
            }
        }
    }

    internal abstract class NetworkDeviceIcon : PictureBox
    {
        /// <summary>
        /// Re-declared with new only to add Browsable and EditorBrowsable, because PictureBox hides
        /// TabIndex and TabStop from the designer and IntelliSense; the value is still stored in
        /// the base.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex=value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop=value; }
        }

        public abstract byte DeviceId { get; set; }
        public abstract bool IsConnected { get; set; }

        /// <summary>
        /// The anchor points give the middle and the four edge midpoints in the parent's
        /// coordinates. For Location (10,20) and the default 32x32 size they are Center (26,36),
        /// North (26,20), East (41,36), South (26,51) and West (10,36). East and South subtract one
        /// so they land on the last pixel column or row.
        /// </summary>
        public Point Center
        {
            get
            {
                int x = this.Location.X + this.Size.Width/2;
                int y = this.Location.Y + this.Size.Height/2;
                return new Point(x, y);
            }
        }

        public Point North
        {
            get
            {
                int x = this.Location.X + this.Size.Width/2;
                int y = this.Location.Y;
                return new Point(x, y);
            }
        }

        public Point East
        {
            get
            {
                int x = this.Location.X + this.Size.Width-1;
                int y = this.Location.Y + this.Size.Height / 2;
                return new Point(x, y);
            }
        }

        public Point South
        {
            get
            {
                int x = this.Location.X + this.Size.Width / 2;
                int y = this.Location.Y + this.Size.Height-1;
                return new Point(x, y);
            }
        }

        public Point West
        {
            get
            {
                int x = this.Location.X;
                int y = this.Location.Y + this.Size.Height / 2;
                return new Point(x, y);
            }
        }

        /// <summary>
        /// Selectable plus TabStop let this PictureBox take keyboard focus, which the focus drawing
        /// and the arrow-key moving below depend on.
        /// </summary>
        public NetworkDeviceIcon()
        {
            this.Cursor = Cursors.Hand;
            this.Height = 32;
            this.SetStyle(ControlStyles.Selectable, true);
            this.TabStop = true;
            this.Width = 32;
        }

        /// <summary>
        /// Enter and Leave invalidate the control so that OnPaint adds or removes the focus
        /// highlight.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            Invalidate();
        }

        /// <summary>
        /// Raises the focused icon above any overlapping siblings so its highlight stays visible.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            this.BringToFront();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            Invalidate();
        }

        /// <summary>
        /// Taking focus on a click means a click selects the icon for keyboard moving.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.Focus();
        }

        /// <summary>
        /// While the icon is focused, draws a focus rectangle inset by 2 pixels, then draws Image
        /// again through a colour matrix. The matrix zeroes the red, green and blue inputs, adds
        /// 0.4 to blue and scales alpha to a quarter. The result is a translucent blue tint only
        /// where the image is opaque. The image is drawn at its own pixel size from the top-left
        /// corner and is not scaled to the control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (Focused)
            {
                Rectangle rectangle = this.ClientRectangle;
                rectangle.Inflate(-2, -2);
                ControlPaint.DrawFocusRectangle(e.Graphics, rectangle);

                float[][] matrix = new float[][]{
                        new float[] {0, 0, 0, 0, 0},
                        new float[] {0, 0, 0, 0, 0},
                        new float[] {0, 0, 0, 0, 0},
                        new float[] {0, 0, 0, 0.25f, 0},
                        new float[] {0, 0, 0.4f, 0, 1}};
                ColorMatrix colorMatrix = new ColorMatrix(matrix);
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                e.Graphics.DrawImage(Image,
                    new Rectangle(0, 0, Image.Width, Image.Height), 0, 0,
                    Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
                attributes.Dispose();
            }
        }

        /// <summary>
        /// Arrow keys move the icon one pixel per press in that direction. The parent is then
        /// repainted so whatever it draws from icon positions follows the move. Returning true
        /// consumes the key, so it does not also move focus. All other keys go to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Down ||
                keyData == Keys.Up ||
                keyData == Keys.Left ||
                keyData == Keys.Right)
            {
                Point point = this.Location;

                if (keyData == Keys.Down)
                {
                    point.Y++;
                }
                else if (keyData == Keys.Up)
                {
                    point.Y--;
                }
                else if (keyData == Keys.Right)
                {
                    point.X++;
                }
                else if (keyData == Keys.Left)
                {
                    point.X--;
                }

                this.Location = point;
                this.Parent.Refresh();

                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }

    /// <summary>
    /// Gateway icon; its id defaults to 1, the id that Create(byte) reserves for the gateway.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal class NetworkGatewayIcon : NetworkDeviceIcon
    {
        public override byte DeviceId
        {
            get { return deviceId; }
            set { deviceId=value; }
        }

        public override bool IsConnected
        {
            get { return isConnected; }
            // Only a real change swaps the image, so assigning the current value leaves Image
            // untouched.
            set
            {
                if (value!=isConnected)
                {
                    isConnected=value;

                    if (isConnected)
                    {
                        Image=Properties.Resources.GatewayIcon;
                    }
                    else
                    {
                        Image=
                            Properties.Resources.GatewayIconDisconnected;
                    }
                }
            }
        }

        /// <summary>
        /// These defaults match the connected image set in the constructor. Because the setter acts
        /// only on a change, a first IsConnected = true keeps that image.
        /// </summary>
        private byte deviceId=1;
        private bool isConnected=true;
        
        public NetworkGatewayIcon()
        {
            // Default to connected gateway image.
            Image=Properties.Resources.GatewayIcon;
        }
    }

    /// <summary>
    /// Adapter icon; its id defaults to 2, the lowest id that Create(byte) gives to adapters.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal class NetworkAdapterIcon : NetworkDeviceIcon
    {
        public override byte DeviceId
        {
            get { return deviceId; }
            set { deviceId=value; }
        }

        public override bool IsConnected
        {
            get { return isConnected; }
            set
            {
                if (value != isConnected)
                {
                    isConnected = value;

                    if (isConnected)
                    {
                        Image = Properties.Resources.AdapterIcon;
                    }
                    else
                    {
                        Image =
                            Properties.Resources.AdapterIconDisconnected;
                    }
                }
            }
        }

        private byte deviceId=2;
        private bool isConnected=true;

        public NetworkAdapterIcon()
        {
            // Default to connected adapter image.
            Image=Properties.Resources.AdapterIcon;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the connected image is set before the
        /// id.
        /// </summary>
        public NetworkAdapterIcon(byte id)
            : this()
        {
            DeviceId=id;
        }
    }

    /// <summary>
    /// Sub-device icon, made only by Create(NetworkDevice). It follows the same image-swapping rule
    /// as the other two icons.
    /// </summary>
    internal class NetworkSubDeviceIcon : NetworkDeviceIcon
    {
        public override byte DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        public override bool IsConnected
        {
            get { return isConnected; }
            set
            {
                if (value != isConnected)
                {
                    isConnected = value;

                    if (isConnected)
                    {
                        Image = Properties.Resources.SubDeviceIcon;
                    }
                    else
                    {
                        Image =
                            Properties.Resources.SubDeviceIconDisconnected;
                    }
                }
            }
        }

        private byte deviceId = 2;
        private bool isConnected = true;

        public NetworkSubDeviceIcon()
        {
            Image = Properties.Resources.SubDeviceIcon;
        }

        public NetworkSubDeviceIcon(byte id)
            : this()
        {
            DeviceId = id;
        }
    }
}
