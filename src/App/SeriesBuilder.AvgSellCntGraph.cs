/*
 * Builds a LiveCharts series collection from threshold values held on the data source, with one
 * single-count RowSeries per qualifying slice of rows. AvgSellCntGraph parses a leading run of
 * thresholds into integer points and writes their text back through the data source. It then
 * counts rows through a lazily filtered query once per point, and once more through a final
 * filter. Each series gets a title built from one or two points and a colour string taken from
 * DataRow.RecordKind, and the titles are collected in parallel and handed to the data source at
 * the end. Any exception yields EmptySeries.Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;

namespace App
{
    public sealed partial class SeriesBuilder : ChartBuilderBase
    {
        /// <summary>
        /// EmptySeries.Value comes back on each early exit and on any exception; only a run that
        /// completes returns the new collection.
        /// </summary>
        public LiveCharts.SeriesCollection AvgSellCntGraph(
            List<DataRow> rows, string filterText)
        {
            // The filter text is stored on this context, which is linked into rowContext as
            // Builder below.
            var seriesContext = new SeriesContext();
            seriesContext.Text = filterText;
            var seriesCollection = new SeriesCollection();
            try
            {
                var rowContext = new RowLabelContext();
                rowContext.Builder = seriesContext;
                rowContext.Points = new List<int>();
                // The loop bounds and step all come from config. Scanning stops at the first
                // threshold whose parse outcome (1 parsed, 0 not) equals the configured value, so
                // only a leading run is kept; Thresholds is read twice per pass, once to test and
                // once for int.Parse.
                for (int i = AppConfig.GetInt(4932); i < AppConfig.GetInt(4944); i += AppConfig.GetInt(4940))
                {
                    int parsed;
                    if ((int.TryParse(SelfHolder092.Invoke(dataSource).Thresholds[i], out parsed) ? 1 : 0) == AppConfig.GetInt(4936))
                        break;
                    rowContext.Points.Add(int.Parse(SelfHolder092.Invoke(dataSource).Thresholds[i]));
                }
                // With too few points the method shows a message and returns before anything is
                // passed to the data source.
                if (rowContext.Points.Count < AppConfig.GetInt(4948))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22159), null, null, AppConfig.GetInt(4952));
                    return EmptySeries.Value;
                }
                int slot = AppConfig.GetInt(4956);
                // A fresh array sized to the point count is passed first. Each point's text is
                // then written into the array InstanceHolder0363 returns, starting at a configured
                // slot and stepping by a configured amount; a slot out of range throws into the
                // catch.
                InstanceHolder1312.Invoke(SelfHolder092.Invoke(dataSource), new string[rowContext.Points.Count]);
                foreach (int point in rowContext.Points)
                {
                    InstanceHolder0363.Invoke(SelfHolder092.Invoke(dataSource))[slot] = point.ToString();
                    slot += AppConfig.GetInt(4960);
                }
                var labels = new List<string>();
                rowContext.Total = AppConfig.GetInt(4964);
                // Where is lazy, so every Count() below re-runs FilterRow over rows, plus any
                // per-column filter chained on, against rowContext as it stands at that moment.
                var matchingRows = rows.Where(rowContext.FilterRow);
                if (matchingRows.Count() == AppConfig.GetInt(4968))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22063), null, null, AppConfig.GetInt(4972));
                    return EmptySeries.Value;
                }

                // The two-argument delegate selects the Select overload that also passes each
                // point's zero-based index, so points [10, 20, 30] are paired from (10, 0), (20,
                // 1) and (30, 2). The delegate is cached after its first use.
                foreach (IndexPair<int, int> range in rowContext.Points.Select(
                    DelegateCache.ValuePairFactory ?? (DelegateCache.ValuePairFactory = new Func<int, int, IndexPair<int, int>>(DelegateCache.Instance.MakeValuePair))))
                {
                    var column = new ColumnScope();
                    // column.Context is rowContext itself, so setting Total here overwrites the
                    // value that every filter and every later column sees.
                    column.Context = rowContext;
                    column.Range = range;
                    column.Context.Total = InstanceHolder0832.Invoke(column.Range);
                    // A Total of zero follows a config flag; any other Total takes this branch
                    // only while it is below Points.Count.
                    if (column.Context.Total == 0
                        ? AppConfig.GetInt(4976) != 0
                        : column.Context.Total < column.Context.Points.Count)
                    {
                        // The delegate is built once and cached on the shared context, so later
                        // columns reuse it.
                        if (column.Context.SliceFilter == null)
                            column.Context.SliceFilter = new Func<DataRow, bool>(column.Context.FilterTierRow);
                        int count = matchingRows.Where(column.Context.SliceFilter).Count();
                        if (count > AppConfig.GetInt(4980))
                        {
                            var series = new RowSeries();
                            // The title pairs Points[Total] with the point a configured offset
                            // earlier. That index must be in range or the build falls to the
                            // catch, and the label added below repeats the text using its own
                            // offset setting.
                            series.Title = string.Format(ResourceStrings.Get(22084),
                                string.Format(ResourceStrings.Get(22107), column.Context.Points[column.Context.Total]),
                                string.Format(ResourceStrings.Get(22107), column.Context.Points[column.Context.Total - AppConfig.GetInt(4984)]));
                            series.Values = new ChartValues<ObservableValue> { new ObservableValue(count) };
                            series.LabelPoint = new Func<ChartPoint, string>(column.BuildRowLabel);
                            // The colour is the RecordKind string at the same Total, parsed by
                            // ColorConverter; a string that cannot be parsed throws into the
                            // catch.
                            OptionE.Invoke(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[column.Context.Total])));
                            series.DataLabels = AppConfig.GetInt(4988) != 0;
                            SelfHolder062.Invoke(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                            InstanceHolder051.Invoke(series, InstanceHolder95.Create());
                            InstanceHolder52.Invoke(series, AppConfig.GetDouble(4992));
                            InstanceHolder1003.Invoke(series, DefaultLabelPosition.Value);
                            StaticHolder063.Invoke(series, AppConfig.GetDouble(5000));
                            seriesCollection.Add(series);
                            labels.Add(string.Format(ResourceStrings.Get(22084),
                                string.Format(ResourceStrings.Get(22107), column.Context.Points[column.Context.Total]),
                                string.Format(ResourceStrings.Get(22107), column.Context.Points[column.Context.Total - AppConfig.GetInt(5008)])));
                        }
                    }
                    else
                    {
                        // This delegate is cached on the shared context in the same way as
                        // SliceFilter.
                        if (column.Context.SelectedFilter == null)
                            column.Context.SelectedFilter = new Func<DataRow, bool>(column.Context.FilterOtherRow);
                        int count = matchingRows.Where(column.Context.SelectedFilter).Count();
                        if (count > AppConfig.GetInt(5012))
                        {
                            var series = new RowSeries();
                            // The title uses a single point at a configured index rather than one
                            // derived from Total.
                            series.Title = string.Format(ResourceStrings.Get(22137),
                                string.Format(ResourceStrings.Get(22107), column.Context.Points[AppConfig.GetInt(5016)]));
                            series.Values = new ChartValues<ObservableValue> { new ObservableValue(count) };
                            // The label formatter is cached on the context, whereas the first
                            // branch builds a new delegate from the column for each series.
                            series.LabelPoint = column.Context.LabelFormatter ??
                                (column.Context.LabelFormatter = new Func<ChartPoint, string>(column.Context.FormatRowValueLabel));
                            OptionE.Invoke(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[AppConfig.GetInt(5020)])));
                            series.DataLabels = AppConfig.GetInt(5024) != 0;
                            SelfHolder062.Invoke(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                            InstanceHolder051.Invoke(series, InstanceHolder95.Create());
                            InstanceHolder52.Invoke(series, AppConfig.GetDouble(5028));
                            InstanceHolder1003.Invoke(series, DefaultLabelPosition.Value);
                            StaticHolder063.Invoke(series, AppConfig.GetDouble(5036));
                            seriesCollection.Add(series);
                            labels.Add(string.Format(ResourceStrings.Get(22137),
                                string.Format(ResourceStrings.Get(22107), column.Context.Points[AppConfig.GetInt(5044)])));
                        }
                    }
                }
                // A final count uses FilterRemainderRow, with a delegate built fresh here rather
                // than cached.
                int remainder = matchingRows.Where(new Func<DataRow, bool>(rowContext.FilterRemainderRow)).Count();
                if (remainder > AppConfig.GetInt(5048))
                {
                    var series = new RowSeries();
                    int lastPoint = rowContext.Points[rowContext.Points.Count - AppConfig.GetInt(5052)];
                    series.Title = string.Format(ResourceStrings.Get(22148), lastPoint.ToString());
                    series.Values = new ChartValues<ObservableValue> { new ObservableValue(remainder) };
                    series.LabelPoint = new Func<ChartPoint, string>(rowContext.FormatRowRemainderLabel);
                    // The colour index is Points.Count, one past the last point's position, so
                    // RecordKind needs at least one more entry than there are points.
                    OptionE.Invoke(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[rowContext.Points.Count])));
                    series.DataLabels = AppConfig.GetInt(5056) != 0;
                    SelfHolder062.Invoke(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                    InstanceHolder051.Invoke(series, InstanceHolder95.Create());
                    InstanceHolder52.Invoke(series, AppConfig.GetDouble(5060));
                    InstanceHolder1003.Invoke(series, DefaultLabelPosition.Value);
                    StaticHolder063.Invoke(series, AppConfig.GetDouble(5068));
                    seriesCollection.Add(series);
                    // The label text reads lastPoint again using its own offset setting.
                    lastPoint = rowContext.Points[rowContext.Points.Count - AppConfig.GetInt(5076)];
                    labels.Add(string.Format(ResourceStrings.Get(22148), lastPoint.ToString()));
                }
                // Labels were added in step with seriesCollection, so their order matches the
                // series. They are handed over only when no exception occurred, while the earlier
                // call with a fresh array has already run either way.
                InstanceHolder1312.Invoke(SelfHolder092.Invoke(dataSource), labels.ToArray());
            }
            catch { return EmptySeries.Value; }
            return seriesCollection;
        }
    }
}
