// 대체 구현(stand-in): 제공되지 않는 LiveCharts 0.9의 자리에 두는 작은 대체물입니다.
// 이 프로그램이 부르는 멤버만 있고, 실제 차트는 그리지 않습니다.
using System.Collections;
using System.Collections.ObjectModel;
using LiveCharts.Wpf;

namespace LiveCharts
{
    /// <summary>
    /// 차트에 올릴 계열들입니다.
    /// </summary>
    public class SeriesCollection : ObservableCollection<RowSeries>
    {
    }

    public interface IChartValues : IList
    {
    }

    /// <summary>
    /// 한 계열의 값들입니다.
    /// </summary>
    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }

    /// <summary>
    /// 라벨을 만들 때 넘기는 점입니다. X는 값, Participation은 전체 값 가운데 이 값의 비율입니다.
    /// </summary>
    public class ChartPoint
    {
        public double X { get; set; }
        public double Participation { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    public class ObservableValue
    {
        public ObservableValue(double value)
        {
            Value = value;
        }

        public double Value { get; set; }
    }
}
