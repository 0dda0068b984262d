// 대체 구현(stand-in): 제공되지 않는 LiveCharts.Wpf 0.9의 자리에 두는 작은 대체물입니다.
// 차트 컨트롤은 그래프 대신 계열마다 축 라벨, 라벨 글자, 값을 한 줄씩 보입니다.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Defaults;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// 가로 막대 계열입니다. MakeGraph가 정하는 속성만 둡니다.
    /// </summary>
    public class RowSeries
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public Func<ChartPoint, string> LabelPoint { get; set; }
        public Brush Fill { get; set; }
        public bool DataLabels { get; set; }
        public Brush Foreground { get; set; }
        public FontWeight FontWeight { get; set; }
        public double StrokeThickness { get; set; }
        public Brush Stroke { get; set; }
        public double RowPadding { get; set; }
    }

    /// <summary>
    /// 계열마다 한 줄씩 보이는 단순한 차트 컨트롤입니다. Labels는 계열과 같은 순서의 축 라벨입니다.
    /// </summary>
    public class CartesianChart : ContentControl
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            "Series", typeof(SeriesCollection), typeof(CartesianChart), new PropertyMetadata(null, Redraw));

        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            "Labels", typeof(string[]), typeof(CartesianChart), new PropertyMetadata(null, Redraw));

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        public string[] Labels
        {
            get { return (string[])GetValue(LabelsProperty); }
            set { SetValue(LabelsProperty, value); }
        }

        /// <summary>
        /// This stub redraws only when Series or Labels is replaced. Adding series or changing a
        /// value shows nothing, unlike LiveCharts, which updates the chart live.
        /// </summary>
        private static void Redraw(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CartesianChart chart = (CartesianChart)d;
            StackPanel panel = new StackPanel();
            chart.Content = panel;
            if (chart.Series == null) return;

            double total = chart.Series.Sum(s => s.Values.Cast<object>().Sum(v => ValueOf(v)));
            for (int i = 0; i < chart.Series.Count; i++)
            {
                RowSeries series = chart.Series[i];
                foreach (object item in series.Values)
                {
                    double value = ValueOf(item);
                    ChartPoint point = new ChartPoint { X = value, Participation = total == 0 ? 0 : value / total };
                    string label = chart.Labels != null && i < chart.Labels.Length ? chart.Labels[i] : series.Title;
                    string text = series.DataLabels && series.LabelPoint != null ? series.LabelPoint(point) : value.ToString();
                    panel.Children.Add(new TextBlock
                    {
                        Text = label + " : " + text.Replace("\n", " "),
                        Background = series.Fill,
                        Foreground = series.Foreground ?? Brushes.Black,
                        FontWeight = series.FontWeight,
                        Padding = new Thickness(series.RowPadding / 2),
                        Margin = new Thickness(0, 0, 0, 2)
                    });
                }
            }
        }

        private static double ValueOf(object item)
        {
            ObservableValue observable = item as ObservableValue;
            return observable != null ? observable.Value : Convert.ToDouble(item);
        }
    }
}
