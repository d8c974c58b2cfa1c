// Stand-in for the chart of System.Windows.Forms.DataVisualization, used where the framework's own
// is not there (not on Windows): Mono's build of that assembly throws NotImplementedException for
// everything. It has only the members that FieldDeviceViewPanel calls, and paints just enough to
// see the trend: each series as a line in its colour and width, scaled to the axis Minimum and
// Maximum where they are set and else to the points, the axis titles, and the X axis's time
// labels in LabelStyle.Format.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// A drawing chart whose collections report changes back to it: adding an area or series
    /// through ChartAreas or Series sets that element's owning Chart, and every change to a
    /// series's points invalidates that chart. Axis ranges are worked out again from the points on
    /// each paint by Axis.GetRange. Only the first chart area is painted, unlike the library, which
    /// draws every area.
    /// </summary>
    public enum ChartDashStyle { Solid }

    public enum SeriesChartType { Line }

    public enum ChartValueType { DateTime }

    public enum DateTimeIntervalType { Seconds }

    public class Chart : Control
    {
        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; private set; }

        public SeriesCollection Series { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0)
                return;
            ChartArea area = ChartAreas[0];
            Graphics g = e.Graphics;
            float lineHeight = Font.GetHeight(g);
            Rectangle plot = new Rectangle(
                (int)(lineHeight * 2), 5, Width - (int)(lineHeight * 2) - 10, Height - (int)(lineHeight * 3) - 10);
            if (plot.Width < 10 || plot.Height < 10)
                return;

            double xMin, xMax, yMin, yMax;
            area.AxisX.GetRange(Series, true, out xMin, out xMax);
            area.AxisY.GetRange(Series, false, out yMin, out yMax);
            Func<double, float> toX = x => plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> toY = y => plot.Bottom - (float)((y - yMin) / (yMax - yMin) * plot.Height);

            using (Pen border = new Pen(ForeColor))
                g.DrawRectangle(border, plot);
            using (Brush text = new SolidBrush(ForeColor))
            {
                if (!double.IsNaN(xMin))
                {
                    // One time label per Interval (in seconds), at most twenty.
                    double step = area.AxisX.Interval / 86400.0;
                    if (!(step > 0) || (xMax - xMin) / step > 20)
                        step = (xMax - xMin) / 4;
                    for (double x = xMin; x <= xMax + step / 1000; x += step)
                    {
                        string label = DateTime.FromOADate(x).ToString(area.AxisX.LabelStyle.Format);
                        SizeF size = g.MeasureString(label, Font);
                        g.DrawString(label, Font, text, toX(x) - size.Width / 2, plot.Bottom + 2);
                    }
                }
                if (!string.IsNullOrEmpty(area.AxisX.Title))
                {
                    SizeF size = g.MeasureString(area.AxisX.Title, Font);
                    g.DrawString(area.AxisX.Title, Font, text, plot.Left + (plot.Width - size.Width) / 2, plot.Bottom + lineHeight + 4);
                }
                if (!string.IsNullOrEmpty(area.AxisY.Title))
                {
                    SizeF size = g.MeasureString(area.AxisY.Title, Font);
                    g.TranslateTransform(2, plot.Top + (plot.Height + size.Width) / 2);
                    g.RotateTransform(-90);
                    g.DrawString(area.AxisY.Title, Font, text, 0, 0);
                    g.ResetTransform();
                }
            }
            if (double.IsNaN(xMin) || double.IsNaN(yMin))
                return;

            g.SetClip(plot);
            foreach (Series series in Series)
            {
                if (series.Points.Count == 0)
                    continue;
                PointF[] points = new PointF[series.Points.Count];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointF(toX(series.Points[i].XValue), toY(series.Points[i].YValue));
                using (Pen pen = new Pen(series.Color, series.BorderWidth))
                {
                    if (points.Length == 1)
                        g.DrawEllipse(pen, points[0].X - 2, points[0].Y - 2, 4, 4);
                    else
                        g.DrawLines(pen, points);
                }
            }
            g.ResetClip();
        }
    }

    public class ChartArea : ChartElement
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public ChartDashStyle BorderDashStyle { get; set; }

        public Axis AxisX { get; private set; }

        public Axis AxisY { get; private set; }

        /// <summary>
        /// The scale is worked out from the points at each paint, so this only repaints.
        /// </summary>
        public void RecalculateAxesScale()
        {
            Invalidate();
        }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class Axis
    {
        public Axis()
        {
            LabelStyle = new LabelStyle();
            Minimum = double.NaN;
            Maximum = double.NaN;
        }

        public LabelStyle LabelStyle { get; private set; }

        public string Title { get; set; }

        public DateTimeIntervalType IntervalType { get; set; }

        public double Interval { get; set; }

        /// <summary>
        /// Defaults to false here, unlike the library, where it defaults to true, so here the range
        /// starts at zero only when this is set.
        /// </summary>
        public bool IsStartedFromZero { get; set; }

        /// <summary>NaN until it is set: the range then comes from the points.</summary>
        public double Minimum { get; set; }

        public double Maximum { get; set; }

        /// <summary>
        /// Minimum and Maximum where set, else the least and greatest X or Y of the points; NaN
        /// when there is neither.
        /// </summary>
        internal void GetRange(IEnumerable<Series> series, bool x, out double min, out double max)
        {
            min = double.NaN;
            max = double.NaN;
            foreach (Series s in series)
            {
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double value = x ? s.Points[i].XValue : s.Points[i].YValue;
                    if (!(value >= min))
                        min = value;
                    if (!(value <= max))
                        max = value;
                }
            }
            if (IsStartedFromZero && !double.IsNaN(min))
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            if (!double.IsNaN(Minimum))
                min = Minimum;
            if (!double.IsNaN(Maximum))
                max = Maximum;
            if (double.IsNaN(min) || double.IsNaN(max))
            {
                min = max = double.NaN;
            }
            else if (max <= min)
            {
                double pad = min == 0 ? 1 : Math.Abs(min) / 10;
                min -= pad;
                max += pad;
            }
        }
    }

    public class DataPoint
    {
        public double XValue { get; set; }

        /// <summary>
        /// A single Y value, where the library's DataPoint keeps its Y values in the YValues array.
        /// </summary>
        public double YValue { get; set; }
    }

    public class DataPointCollection
    {
        private readonly List<DataPoint> points = new List<DataPoint>();
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        public int Count
        {
            get { return points.Count; }
        }

        public DataPoint this[int index]
        {
            get { return points[index]; }
        }

        public int AddXY(object xValue, params object[] yValue)
        {
            object y = yValue != null && yValue.Length > 0 ? yValue[0] : null;
            points.Add(new DataPoint
            {
                XValue = Convert.ToDouble(xValue),
                YValue = y == null ? double.NaN : Convert.ToDouble(y),
            });
            series.Invalidate();
            return points.Count - 1;
        }

        public void Clear()
        {
            points.Clear();
            series.Invalidate();
        }

        public void RemoveAt(int index)
        {
            points.RemoveAt(index);
            series.Invalidate();
        }
    }

    public class Series : ChartElement
    {
        public Series()
        {
            BorderWidth = 1;
            // Blue by default here, unlike the library, where a series with no colour set takes
            // one from the chart's palette.
            Color = Color.Blue;
            Points = new DataPointCollection(this);
        }

        public int BorderWidth { get; set; }

        public SeriesChartType ChartType { get; set; }

        public Color Color { get; set; }

        public ChartValueType XValueType { get; set; }

        public DataPointCollection Points { get; private set; }
    }

    /// <summary>
    /// What a chart holds in its collections; it repaints the chart when it changes.
    /// </summary>
    public abstract class ChartElement
    {
        internal Chart Chart { get; set; }

        internal void Invalidate()
        {
            if (Chart != null)
                Chart.Invalidate();
        }
    }

    public class ChartElementCollection<T> : List<T> where T : ChartElement
    {
        private readonly Chart chart;

        internal ChartElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        public new void Add(T item)
        {
            item.Chart = chart;
            base.Add(item);
        }
    }

    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart) { }
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart) { }
    }
}
