using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    /// <summary>
    /// Defines one network connection line
    /// </summary>
    /// <remarks>
    /// Line between two NetworkDeviceIcon items is drawn when one of it's connection lines is drawn
    /// </remarks>
    internal class NetworkConnectionLine
    {
        /// <summary>
        /// Mote ids are stored in the order given and never change; lookups by id pair in the
        /// collection depend on this order.
        /// </summary>
        byte moteAId, moteBId;
        private const int penWidth = 2;
        private Point endPoint1 = new Point(10, 10);
        private Point endPoint2 = new Point(100, 100);
        Color color = Color.Gray;
        string toolTipText;

        #region public properties

        /// <summary>
        /// Gets connection mote A id
        /// </summary>
        public byte MoteAId
        {
            get
            {
                return moteAId;
            }
        }

        /// <summary>
        /// Gets connection mote B id
        /// </summary>
        public byte MoteBId
        {
            get
            {
                return moteBId;
            }
        }

        /// <summary>
        /// Gets or sets the color of the line
        /// </summary>
        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// Gets or sets the text that will be drawn in the middle of the line
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return toolTipText;
            }
            set
            {
                toolTipText = value;
            }
        }

        #endregion public properties

        /// <summary>
        /// Integer division truncates, so the midpoint can be off by up to one pixel; for example,
        /// ends at X 10 and 13 give X 11.
        /// </summary>
        private Point Center
        {
            get
            {
                int x = (endPoint1.X + endPoint2.X) / 2;
                int y = (endPoint1.Y + endPoint2.Y) / 2;

                return new Point(x, y);
            }
        }

        /// <summary>
        /// Creates new instance of NetworkConnectionLine class
        /// </summary>
        public NetworkConnectionLine(byte moteAId, byte moteBId)
        {
            // Rejects a line from a mote to itself, so every line joins two distinct motes.
            if (moteAId == moteBId)
                throw new ArgumentException("Values for connection mote A id and mote B id can be equal.");
            this.moteAId = moteAId;
            this.moteBId = moteBId;
        }

        /// <summary>
        /// Draws the line
        /// </summary>
        public void Draw(Graphics graphics)
        {
            using (Pen pen = new Pen(color, penWidth))
            {
                graphics.DrawLine(pen, endPoint1, endPoint2);
            }
        }
        /// <summary>
        /// Draws connection line tooltip text in the center of the line.
        /// </summary>
        public void DrawToolTipText(Font font, Graphics graphics)
        {
            // The 2 pixel padding is added on both sides of the measured text and is also used to
            // offset the text inside the box.
            Padding padding = new Padding(2);

            // The box is sized from the measured string, so a null or empty text still fills a box
            // about as small as the padding.
            SizeF textSize = graphics.MeasureString(toolTipText, font);

            // The box starts one pixel right of and below the midpoint, so it hangs off the line's
            // centre and does not cover it.
            Rectangle toolTipTextRectangle = new Rectangle(Center.X + 1, Center.Y + 1, (int)textSize.Width + padding.Left + padding.Right,
                (int)textSize.Height + padding.Top + padding.Bottom);

            // The system tooltip colours are used so the label matches the platform's tooltips.
            using (SolidBrush rectangleBrush = new SolidBrush(SystemColors.Info))
            {
                graphics.FillRectangle(rectangleBrush, toolTipTextRectangle);
            }
            using (SolidBrush textBrush = new SolidBrush(SystemColors.InfoText))
            {
                PointF point = new PointF(toolTipTextRectangle.X + padding.Left, toolTipTextRectangle.Y + padding.Top);
                graphics.DrawString(toolTipText, font, textBrush, point);
            }
        }

        /// <summary>
        /// Recalculates the linear equation between two network devices
        /// </summary>
        public void RecalculateEndPoints(NetworkDeviceIcon deviceIcon1, NetworkDeviceIcon deviceIcon2)
        {
            //calculates y coordinate for rectangle where diagonal will be the line (it will be placed vertically above the deviceIcon2)
            double x_delta = Math.Abs(deviceIcon1.Center.X - deviceIcon2.Center.X);
            double y_delta = Math.Abs(deviceIcon1.Center.Y - deviceIcon2.Center.Y);
            double diagonal = Math.Sqrt(Math.Pow(x_delta, 2) + Math.Pow(y_delta, 2));

            //calculates the coordinates of the left top point of the rectangle where diagonal will be the line
            Point point3 = new Point(deviceIcon2.Center.X, deviceIcon2.Center.Y - (int)(diagonal));
            double pointsYDelta = deviceIcon1.Center.Y - point3.Y;
            double pointsXDelta = deviceIcon1.Center.X - point3.X;
            //doubled angle between top rectangle and the diagonal (connection line), in degrees
            double rectangleLineAngle = Math.Atan2(pointsYDelta, pointsXDelta) * (360 / Math.PI);

            // The narrow 10 degree bands around 45, 135, 225 and 315 mark diagonal placements,
            // where one end leaves from a corner-facing side instead of the facing side.
            if ((rectangleLineAngle >= 45) && (rectangleLineAngle < 55))
            {
                endPoint1 = deviceIcon1.South;
                endPoint2 = deviceIcon2.East;
            }
            else if ((rectangleLineAngle >= 55) && (rectangleLineAngle < 125))
            {
                endPoint1 = deviceIcon1.West;
                endPoint2 = deviceIcon2.East;
            }
            else if ((rectangleLineAngle >= 125) && (rectangleLineAngle < 135))
            {
                endPoint1 = deviceIcon1.North;
                endPoint2 = deviceIcon2.East;
            }
            else if ((rectangleLineAngle >= 135) && (rectangleLineAngle < 215))
            {
                endPoint1 = deviceIcon1.North;
                endPoint2 = deviceIcon2.South;
            }
            else if ((rectangleLineAngle >= 215) && (rectangleLineAngle < 225))
            {
                endPoint1 = deviceIcon1.North;
                endPoint2 = deviceIcon2.West;
            }
            else if ((rectangleLineAngle >= 225) && (rectangleLineAngle < 305))
            {
                endPoint1 = deviceIcon1.East;
                endPoint2 = deviceIcon2.West;
            }
            else if ((rectangleLineAngle >= 305) && (rectangleLineAngle < 315))
            {
                endPoint1 = deviceIcon1.South;
                endPoint2 = deviceIcon2.West;
            }
            else
            {
                endPoint1 = deviceIcon1.South;
                endPoint2 = deviceIcon2.North;
            }
        }

        /// <summary>
        /// Checks if connection line contains specified point
        /// </summary>
        public bool IsInLine(Point point)
        {
            bool isInLine = false;
            using (Pen p = new Pen(Color.Black, penWidth))
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(endPoint1, endPoint2);
                // The path is widened by the drawing pen width so a click on the visible stroke
                // counts as a hit; a bare line path has no area to hit.
                path.Widen(p);

                // Mono's libgdiplus does not widen a path, so the outline test with the pen
                // stands in there.
                isInLine = path.IsVisible(point) || path.IsOutlineVisible(point, p);
            }

            return isInLine;
        }

        /// <summary>
        /// Checks if connection line belongs to specified network device
        /// </summary>
        public bool HasMote(byte moteId)
        {
            return (moteAId == moteId || moteBId == moteId);
        }
    }
}
