/*
 * Builds a LiveCharts collection of single-value row bars from a list of rows. Numeric keys read
 * from the shared data source table form a list of breakpoints. One bar is made per breakpoint
 * interval, plus one for rows past the last breakpoint. Each bar's value is the count of matching
 * rows. The bar titles are then written back to the table's labels. The shared QueryState object
 * carries the breakpoints and the current interval index into the filter and label delegates, so
 * its fields must be set before those delegates run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;

namespace App
{
    public sealed partial class SeriesBuilder : ChartBuilderBase
    {
        /// <summary>
        /// Returns null rather than throwing on every failure path. That covers both warning cases
        /// and any exception, such as a null row list or an out-of-range color or label index, so
        /// callers must check for null.
        /// </summary>
        public SeriesCollection BuyGraph(List<DataRow> d, string e) // 순위 그래프 연산
        {
            KeyHolder keyHolder = new KeyHolder();
            keyHolder.Key = e;

            SeriesCollection seriesCollection = new SeriesCollection();

            try
            {
                QueryState query = new QueryState();
                query.Builder = keyHolder;
                query.Points = new List<int>();
                List<string> titleList = new List<string>();

                // 1. 순위 구간 값 읽기
                int parsed = 0;
                // Start, end and step all come from configuration. The loop stops early at the
                // first key whose parse result matches a configured flag.
                for (int i = AppConfig.GetInt(4784); i < AppConfig.GetInt(4796); i += AppConfig.GetInt(4792))
                {
                    if ((int.TryParse(dataSource.Table.Keys[i], out parsed) ? 1 : 0) == AppConfig.GetInt(4788))
                    {
                        break;
                    }
                    // If a non-numeric key reaches this line, int.Parse throws, and the catch
                    // below turns that into a null result.
                    query.Points.Add(int.Parse(dataSource.Table.Keys[i]));
                }

                if (query.Points.Count < AppConfig.GetInt(4800))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22030), null, null, AppConfig.GetInt(4804));
                    return null;
                }

                int labelIdx = AppConfig.GetInt(4808);
                // These labels are temporary. They are replaced by the series titles at the end.
                // If an exception occurs after this point, the table is left holding the
                // breakpoint strings.
                dataSource.Table.Labels = new string[query.Points.Count];
                foreach (int point in query.Points)
                {
                    dataSource.Table.Labels[labelIdx] = point.ToString();
                    labelIdx += AppConfig.GetInt(4812);
                }

                // This query is deferred, so each later Count() call enumerates the rows and
                // applies MatchesSource to them again.
                IEnumerable<DataRow> matched = d.Where(new Func<DataRow, bool>(query.MatchesSource));
                if (matched.Count() == AppConfig.GetInt(4816))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22063), null, null, AppConfig.GetInt(4820));
                    return null;
                }

                // 2. 구간별 시리즈 만들기
                query.Total = AppConfig.GetInt(4824);
                // The Select overload with an index passes each breakpoint together with its
                // position. The projection delegate is created once and cached in a static field
                // for later calls.
                foreach (IndexPair<int, int> item in query.Points.Select(DelegateCache.CountPairFactory ?? (DelegateCache.CountPairFactory = new Func<int, int, IndexPair<int, int>>(DelegateCache.Instance.MakeCountPair))))
                {
                    PageSeriesState state = new PageSeriesState();
                    state.Context = query;
                    state.Range = item;
                    // Because state.Context is the shared query object, writing Total here changes
                    // the interval index seen by every delegate bound to that query, including the
                    // cached filters below.
                    state.Context.Total = state.Range.index;

                    // For index 0 the branch depends on a configuration flag. For any later index,
                    // Total is a list index and so is always below Points.Count, and the interval
                    // branch is taken.
                    if ((state.Context.Total == 0 ? AppConfig.GetInt(4828) : (state.Context.Total < state.Context.Points.Count ? 1 : 0)) != 0)
                    {
                        // The filter is created lazily and stored on the query. Later passes reuse
                        // the same delegate, which is bound to the query and reads its current
                        // state.
                        Func<DataRow, bool> filter = state.Context.SliceFilter;
                        if (filter == null)
                        {
                            filter = state.Context.SliceFilter = new Func<DataRow, bool>(state.Context.MatchesPage);
                        }
                        int count = matched.Where(filter).Count();
                        // Intervals whose count does not exceed the configured threshold get no
                        // bar and no title, so titles stay aligned with the bars that are actually
                        // added.
                        if (count > AppConfig.GetInt(4832))
                        {
                            RowSeries rowSeries = new RowSeries();
                            // The title pairs this breakpoint with an earlier one, offset by a
                            // configured amount. For example, Total = 2 formats Points[2] and
                            // Points[2 - offset].
                            rowSeries.Title = string.Format(ResourceStrings.Get(22084), string.Format(ResourceStrings.Get(22107), state.Context.Points[state.Context.Total]), string.Format(ResourceStrings.Get(22107), state.Context.Points[state.Context.Total - AppConfig.GetInt(4836)]));
                            ChartValues<ObservableValue> values = new ChartValues<ObservableValue>();
                            values.Add(new ObservableValue(count));
                            rowSeries.Values = values;
                            rowSeries.LabelPoint = new Func<ChartPoint, string>(state.BuildSliceLabel);
                            // The color string is chosen by interval index. The remainder bar
                            // later uses index Points.Count, so RecordKind needs at least
                            // Points.Count + 1 entries.
                            rowSeries.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[state.Context.Total]));
                            rowSeries.DataLabels = AppConfig.GetInt(4840) != 0;
                            rowSeries.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122)));
                            rowSeries.FontWeight = FontWeights.Bold;
                            rowSeries.FontSize = AppConfig.GetDouble(4844);
                            rowSeries.Stroke = null;
                            rowSeries.MaxRowHeigth = AppConfig.GetDouble(4852);
                            seriesCollection.Add(rowSeries);
                            // Titles are collected in the same order as the bars so that they can
                            // become the axis labels at the end.
                            titleList.Add(string.Format(ResourceStrings.Get(22084), string.Format(ResourceStrings.Get(22107), state.Context.Points[state.Context.Total]), string.Format(ResourceStrings.Get(22107), state.Context.Points[state.Context.Total - AppConfig.GetInt(4860)])));
                        }
                    }
                    else
                    {
                        // This branch is only reached when the index is 0 and the configured flag
                        // is 0. It counts rows with a different page filter, also cached on the
                        // query.
                        Func<DataRow, bool> filter = state.Context.SelectedFilter;
                        if (filter == null)
                        {
                            filter = state.Context.SelectedFilter = new Func<DataRow, bool>(state.Context.MatchesOtherPage);
                        }
                        int count = matched.Where(filter).Count();
                        if (count > AppConfig.GetInt(4864))
                        {
                            RowSeries rowSeries = new RowSeries();
                            rowSeries.Title = string.Format(ResourceStrings.Get(22137), string.Format(ResourceStrings.Get(22107), state.Context.Points[AppConfig.GetInt(4868)]));
                            ChartValues<ObservableValue> values = new ChartValues<ObservableValue>();
                            values.Add(new ObservableValue(count));
                            rowSeries.Values = values;
                            // This label formatter is cached on the shared query. In contrast, the
                            // interval branch builds a new delegate from each per-interval state
                            // object.
                            rowSeries.LabelPoint = state.Context.LabelFormatter ?? (state.Context.LabelFormatter = new Func<ChartPoint, string>(state.Context.FormatSliceValueLabel));
                            rowSeries.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[AppConfig.GetInt(4872)]));
                            rowSeries.DataLabels = AppConfig.GetInt(4876) != 0;
                            rowSeries.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122)));
                            rowSeries.FontWeight = FontWeights.Bold;
                            rowSeries.FontSize = AppConfig.GetDouble(4880);
                            rowSeries.Stroke = null;
                            rowSeries.MaxRowHeigth = AppConfig.GetDouble(4888);
                            seriesCollection.Add(rowSeries);
                            titleList.Add(string.Format(ResourceStrings.Get(22137), string.Format(ResourceStrings.Get(22107), state.Context.Points[AppConfig.GetInt(4896)])));
                        }
                    }
                }

                // 3. 마지막 구간 이후 시리즈
                int restCount = matched.Where(new Func<DataRow, bool>(query.IsSelectedPage)).Count();
                // This counts rows matching IsSelectedPage for the bar after the last breakpoint.
                // The bar is added only if the count exceeds the configured threshold.
                if (restCount > AppConfig.GetInt(4900))
                {
                    RowSeries rowSeries = new RowSeries();
                    string titleFormat = ResourceStrings.Get(22148);
                    // The breakpoint is picked by a configured offset from the end of the list.
                    // With an offset of 1, that is the last breakpoint.
                    int lastPoint = query.Points[query.Points.Count - AppConfig.GetInt(4904)];
                    rowSeries.Title = string.Format(titleFormat, lastPoint.ToString());
                    ChartValues<ObservableValue> values = new ChartValues<ObservableValue>();
                    values.Add(new ObservableValue(restCount));
                    rowSeries.Values = values;
                    rowSeries.LabelPoint = new Func<ChartPoint, string>(query.FormatSliceRemainderLabel);
                    // Points.Count is one past the largest interval index, which gives this bar
                    // its own color slot.
                    rowSeries.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[query.Points.Count]));
                    rowSeries.DataLabels = AppConfig.GetInt(4908) != 0;
                    rowSeries.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122)));
                    rowSeries.FontWeight = FontWeights.Bold;
                    rowSeries.FontSize = AppConfig.GetDouble(4912);
                    rowSeries.Stroke = null;
                    rowSeries.MaxRowHeigth = AppConfig.GetDouble(4920);
                    seriesCollection.Add(rowSeries);
                    string listTitleFormat = ResourceStrings.Get(22148);
                    lastPoint = query.Points[query.Points.Count - AppConfig.GetInt(4928)];
                    titleList.Add(string.Format(listTitleFormat, lastPoint.ToString()));
                }

                // This overwrites the temporary breakpoint labels with one title per added bar, in
                // bar order.
                dataSource.Table.Labels = titleList.ToArray();
            }
            catch (Exception)
            {
                // Any exception discards the partly built collection, and the caller gets null.
                return null;
            }

            return seriesCollection;
        }
    }
}
