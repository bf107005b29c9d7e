// Stand-in for the Microcharts package (not served here): the charts hold their entries and
// settings, and ChartView holds the chart a page binds to it; nothing is drawn, as there is no
// screen on this machine.
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using SkiaSharp;

namespace Microcharts
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public class ChartEntry
    {
        public ChartEntry(float value) => Value = value;

        public float Value { get; }
        public string? Label { get; set; }
        public string? ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; } = new List<ChartEntry>();
        public float Margin { get; set; }
        public float LabelTextSize { get; set; }
    }

    public class BarChart : Chart
    {
        public Orientation LabelOrientation { get; set; }
    }

    public class DonutChart : Chart
    {
        public Orientation LabelOrientation { get; set; }
    }
}

namespace Microcharts.Maui
{
    /// <summary>The view that shows a chart on a MAUI page.</summary>
    public class ChartView : View
    {
        public static readonly BindableProperty ChartProperty =
            BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView));

        public Chart? Chart
        {
            get => (Chart?)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }
    }
}
