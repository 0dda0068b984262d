/*
 * Turns the numeric thresholds stored in the shared settings into a bar chart that counts how many
 * rows for one key fall into each threshold band. ReviewGraph reads the thresholds, filters rows
 * by key, makes one bar for the first band, one for each band between two neighbouring thresholds,
 * and one for rows above the last threshold, skipping any band with zero rows. A StackLabelContext
 * holds the thresholds, the current band index in Total and cached filter delegates, and the row
 * filters use it. On success RangeLabels holds one title per bar, in bar order.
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
        public SeriesCollection ReviewGraph(List<DataRow> rows, string key)
        {
            // The key is wrapped in a holder and attached to the context so the key filter and
            // label formatters can reach it.
            RowNameHolder nameHolder = new RowNameHolder();
            nameHolder.Text = key;
            SeriesCollection mallSeries = new SeriesCollection();
            try
            {
                StackLabelContext context = new StackLabelContext();
                context.Builder = nameHolder;
                context.Points = new List<int>();

                int parsed = 0;
                // The start, end and step of the settings indices come from configuration. The
                // loop stops at the first entry that is not an integer, so any thresholds after it
                // are ignored.
                for (int t = AppConfig.GetInt(5080); t < AppConfig.GetInt(5092); t += AppConfig.GetInt(5088))
                {
                    if (!int.TryParse(dataSource.Settings.RangeTexts[t], out parsed))
                    {
                        break;
                    }
                    // This parse is only reached after TryParse has succeeded, so it cannot throw
                    // here.
                    context.Points.Add(int.Parse(dataSource.Settings.RangeTexts[t]));
                }

                // If too few thresholds parse, the user sees a message and gets the fallback
                // series instead of a chart.
                if (context.Points.Count < AppConfig.GetInt(5096))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22192), null, null, AppConfig.GetInt(5100));
                    return SeriesFallback.Value;
                }

                List<string> rangeLabels = new List<string>();
                // Where is deferred, so each later Count() on storeRows runs the key filter over
                // every row again.
                IEnumerable<DataRow> storeRows = rows.Where(context.MatchesKey);
                if (storeRows.Count() == 0)
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22063), null, null, AppConfig.GetInt(5108));
                    return SeriesFallback.Value;
                }

                int labelIndex = 0;
                dataSource.Settings.RangeLabels = new string[context.Points.Count];
                foreach (int point in context.Points)
                {
                    string[] labels = dataSource.Settings.RangeLabels;
                    labels[labelIndex++] = point.ToString();
                }

                context.Total = AppConfig.GetInt(5120);
                IEnumerable<IndexPair<int, int>> ranges = context.Points.Select(DelegateCache.RangePairFactory ?? (DelegateCache.RangePairFactory = DelegateCache.Instance.MakeRangePair));
                foreach (IndexPair<int, int> range in ranges)
                {
                    StackLabelBuilder labelBuilder = new StackLabelBuilder();
                    labelBuilder.Context = context;
                    labelBuilder.Range = range;
                    // Total is set to the current band index before any filter or title reads it.
                    // The cached filter delegates are shared across bands, so each band's result
                    // must come from this context state.
                    context.Total = range.Index;

                    // Index 0 and any index outside the list go to the first-range branch. For
                    // thresholds [10, 20, 30], index 0 makes a bar titled from 10, index 1 a bar
                    // from 20 and 10, and index 2 a bar from 30 and 20.
                    if (context.Total != 0 && context.Total < context.Points.Count)
                    {
                        // The filter delegate is created on first use and reused for every later
                        // band.
                        int count = storeRows.Where(context.SliceFilter ?? (context.SliceFilter = context.IsInRange)).Count();
                        if (count > 0)
                        {
                            string title = string.Format(ResourceStrings.Get(22084),
                                string.Format(ResourceStrings.Get(22107), context.Points[context.Total]),
                                string.Format(ResourceStrings.Get(22107), context.Points[context.Total - 1]));

                            RowSeries series = new RowSeries();
                            series.Title = title;
                            series.Values = new ChartValues<ObservableValue> { new ObservableValue(count) };
                            // A new label builder is made for each band so its formatter keeps
                            // that band's range.
                            series.LabelPoint = labelBuilder.BuildStackLabel;
                            // The colour is looked up by band index, so RecordKind needs at least
                            // one entry more than the number of thresholds. A missing entry or a
                            // bad colour string throws, and the catch returns the fallback.
                            OptionE.Apply(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[context.Total])));
                            StaticHolder043.Apply(series, AppConfig.GetInt(5136) != 0);
                            SelfHolder062.Apply(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                            InstanceHolder051.Apply(series, InstanceHolder95.Create());
                            InstanceHolder52.Apply(series, AppConfig.GetDouble(5140));
                            InstanceHolder1003.Apply(series, SeriesOptionValue.Value);
                            StaticHolder063.Apply(series, AppConfig.GetDouble(5148));
                            mallSeries.Add(series);
                            rangeLabels.Add(title);
                        }
                    }
                    else
                    {
                        int count = storeRows.Where(context.SelectedFilter ?? (context.SelectedFilter = context.IsFirstRange)).Count();
                        if (count > 0)
                        {
                            string title = string.Format(ResourceStrings.Get(22137),
                                string.Format(ResourceStrings.Get(22107), context.Points[0]));

                            RowSeries series = new RowSeries();
                            series.Title = title;
                            series.Values = new ChartValues<ObservableValue> { new ObservableValue(count) };
                            // This formatter is cached on the context, unlike the per-band builder
                            // used for middle bands.
                            series.LabelPoint = context.LabelFormatter ?? (context.LabelFormatter = context.FormatStackValueLabel);
                            OptionE.Apply(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[0])));
                            StaticHolder043.Apply(series, AppConfig.GetInt(5172) != 0);
                            SelfHolder062.Apply(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                            InstanceHolder051.Apply(series, InstanceHolder95.Create());
                            InstanceHolder52.Apply(series, AppConfig.GetDouble(5176));
                            InstanceHolder1003.Apply(series, SeriesOptionValue.Value);
                            StaticHolder063.Apply(series, AppConfig.GetDouble(5184));
                            mallSeries.Add(series);
                            rangeLabels.Add(title);
                        }
                    }
                }

                // The rows above the last threshold form the final bar, coloured by the entry at
                // index Count.
                int remainder = storeRows.Where(context.IsAboveLast).Count();
                if (remainder > 0)
                {
                    string title = string.Format(ResourceStrings.Get(22148), context.Points[context.Points.Count - 1].ToString());

                    RowSeries series = new RowSeries();
                    series.Title = title;
                    series.Values = new ChartValues<ObservableValue> { new ObservableValue(remainder) };
                    series.LabelPoint = context.FormatStackRemainderLabel;
                    OptionE.Apply(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[context.Points.Count])));
                    StaticHolder043.Apply(series, AppConfig.GetInt(5204) != 0);
                    SelfHolder062.Apply(series, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                    InstanceHolder051.Apply(series, InstanceHolder95.Create());
                    InstanceHolder52.Apply(series, AppConfig.GetDouble(5208));
                    InstanceHolder1003.Apply(series, SeriesOptionValue.Value);
                    StaticHolder063.Apply(series, AppConfig.GetDouble(5216));
                    mallSeries.Add(series);
                    rangeLabels.Add(title);
                }

                dataSource.Settings.RangeLabels = rangeLabels.ToArray();
            }
            catch
            {
                return SeriesFallback.Value;
            }
            return mallSeries;
        }
    }
}
