/*
 * Builds the horizontal bar series for the average-sell graph from the numeric cut points in
 * dataSource.Chart.RawValues. It parses those points, counts the filtered rows that fall into each
 * band between them, and adds one RowSeries per non-empty band, plus a final series for rows past
 * the last point. A shared BarLabelContext carries the points and the current band index to the
 * row predicates and label formatters. The code rewrites dataSource.Chart.Labels twice: first to
 * the raw point strings, then to the titles of the series actually added.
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
        public SeriesCollection AvgSellGraph(List<DataRow> 필터된_상품목록, string text)
        {
            // The seriesContext holds the caller's text and is handed to the shared label context
            // as its Builder.
            SeriesContext2 seriesContext = new SeriesContext2();
            seriesContext.Text = text;
            SeriesCollection seriesCollection = new SeriesCollection();

            try
            {
                BarLabelContext context = new BarLabelContext();
                context.Builder = seriesContext;
                context.Points = new List<int>();

                int parsed = 0;
                // The start, end and step of this scan all come from configuration. Each entry is
                // either parsed into Points or, when its TryParse result matches the configured
                // flag, ends the scan.
                for (int t = AppConfig.GetInt(5228); t < AppConfig.GetInt(5240); t += AppConfig.GetInt(5236))
                {
                    if ((int.TryParse(dataSource.Chart.RawValues[t], out parsed) ? 1 : 0) == AppConfig.GetInt(5232))
                        break;
                    // If an entry fails to parse and the scan has not stopped, int.Parse throws,
                    // and the catch below returns the default series.
                    context.Points.Add(int.Parse(dataSource.Chart.RawValues[t]));
                }

                // There are too few cut points to form bands, so the user is shown a message and
                // the defaults are returned.
                if (context.Points.Count < AppConfig.GetInt(5244))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22221), null, null, AppConfig.GetInt(5248));
                    return SeriesDefaults.Value;
                }

                int labelIndex = AppConfig.GetInt(5252);
                // Labels is sized to the point count. A configured start or step that runs past
                // that size throws into the catch.
                dataSource.Chart.Labels = new string[context.Points.Count];
                foreach (int point in context.Points)
                {
                    dataSource.Chart.Labels[labelIndex] = point.ToString();
                    labelIndex += AppConfig.GetInt(5256);
                }

                // This is a deferred query: every Count() below runs IsCounted over 필터된_상품목록
                // again.
                IEnumerable<DataRow> 대상_상품목록 = 필터된_상품목록.Where(context.IsCounted);
                if (대상_상품목록.Count() == AppConfig.GetInt(5260))
                {
                    // An early return here leaves Chart.Labels holding the point strings written
                    // above.
                    AppHost.ShowMessage("", ResourceStrings.Get(22063), null, null, AppConfig.GetInt(5264));
                    return SeriesDefaults.Value;
                }

                List<string> labels = new List<string>();
                context.Total = AppConfig.GetInt(5268);

                // Each cut point becomes an IndexPair through a factory delegate that is cached
                // once in DelegateCache. The context's own filter delegates are cached on first
                // use in the same way.
                foreach (IndexPair<int, int> pair in context.Points.Select(DelegateCache.SlicePairFactory ?? (DelegateCache.SlicePairFactory = DelegateCache.Instance.MakeSlicePair)))
                {
                    BarLabelBuilder labelBuilder = new BarLabelBuilder();
                    labelBuilder.Context = context;
                    labelBuilder.Range = pair;
                    // labelBuilder.Context is the shared context, so this sets context.Total, the
                    // band index. The cached filters and the point lookups below read it.
                    labelBuilder.Context.Total = pair.Index;

                    // At index zero the branch is set by a configured flag. After that, every
                    // index below the point count takes the band branch: with three points,
                    // indexes 1 and 2 land here.
                    if (context.Total == 0 ? AppConfig.GetInt(5272) != 0 : context.Total < context.Points.Count)
                    {
                        int count = 대상_상품목록.Where(context.SliceFilter ?? (context.SliceFilter = context.IsInSlice)).Count();
                        if (count > AppConfig.GetInt(5276))
                        {
                            // The title pairs the point at the current index with an earlier point
                            // at a configured offset. Each bar gets its own BarLabelBuilder
                            // holding its Range, so its label stays bound to this band after Total
                            // moves on.
                            RowSeries series = new RowSeries
                            {
                                Title = string.Format(ResourceStrings.Get(22084),
                                    string.Format(ResourceStrings.Get(22107), context.Points[context.Total]),
                                    string.Format(ResourceStrings.Get(22107), context.Points[context.Total - AppConfig.GetInt(5280)])),
                                Values = new ChartValues<ObservableValue> { new ObservableValue(count) },
                                LabelPoint = labelBuilder.BuildBarLabel,
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.ColorCodes[context.Total])),
                                DataLabels = AppConfig.GetInt(5284) != 0,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))),
                                FontWeight = FontWeights.Bold,
                                FontSize = AppConfig.GetDouble(5288),
                                LabelsPosition = RowSeriesDefaults.Value,
                                MaxRowHeigth = AppConfig.GetDouble(5296)
                            };
                            // Series and labels are appended together, so labels[i] names
                            // seriesCollection[i] in the final Chart.Labels.
                            seriesCollection.Add(series);
                            labels.Add(string.Format(ResourceStrings.Get(22084),
                                string.Format(ResourceStrings.Get(22107), context.Points[context.Total]),
                                string.Format(ResourceStrings.Get(22107), context.Points[context.Total - AppConfig.GetInt(5304)])));
                        }
                    }
                    else
                    {
                        // In this branch the count uses IsInFirstSlice, and the title and colour
                        // come from configured indexes, not from context.Total.
                        int count = 대상_상품목록.Where(context.SelectedFilter ?? (context.SelectedFilter = context.IsInFirstSlice)).Count();
                        if (count > AppConfig.GetInt(5308))
                        {
                            RowSeries series = new RowSeries
                            {
                                Title = string.Format(ResourceStrings.Get(22137),
                                    string.Format(ResourceStrings.Get(22107), context.Points[AppConfig.GetInt(5312)])),
                                Values = new ChartValues<ObservableValue> { new ObservableValue(count) },
                                LabelPoint = context.LabelFormatter ?? (context.LabelFormatter = context.FormatBarValueLabel),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.ColorCodes[AppConfig.GetInt(5316)])),
                                DataLabels = AppConfig.GetInt(5320) != 0,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))),
                                FontWeight = FontWeights.Bold,
                                FontSize = AppConfig.GetDouble(5324),
                                LabelsPosition = RowSeriesDefaults.Value,
                                MaxRowHeigth = AppConfig.GetDouble(5332)
                            };
                            seriesCollection.Add(series);
                            labels.Add(string.Format(ResourceStrings.Get(22137),
                                string.Format(ResourceStrings.Get(22107), context.Points[AppConfig.GetInt(5340)])));
                        }
                    }
                }

                // This counts the rows that IsRemainder accepts. The series below is added only
                // when that count exceeds the configured minimum.
                int remainder = 대상_상품목록.Where(context.IsRemainder).Count();
                if (remainder > AppConfig.GetInt(5344))
                {
                    int lastPoint = context.Points[context.Points.Count - AppConfig.GetInt(5348)];
                    RowSeries remainderSeries = new RowSeries
                    {
                        Title = string.Format(ResourceStrings.Get(22148), lastPoint.ToString()),
                        Values = new ChartValues<ObservableValue> { new ObservableValue(remainder) },
                        LabelPoint = context.FormatBarRemainderLabel,
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.ColorCodes[context.Points.Count])),
                        DataLabels = AppConfig.GetInt(5352) != 0,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))),
                        FontWeight = FontWeights.Bold,
                        FontSize = AppConfig.GetDouble(5356),
                        LabelsPosition = RowSeriesDefaults.Value,
                        MaxRowHeigth = AppConfig.GetDouble(5364)
                    };
                    seriesCollection.Add(remainderSeries);
                    // The title is built again here for the labels list, with the point index
                    // taken from a second configured offset.
                    lastPoint = context.Points[context.Points.Count - AppConfig.GetInt(5372)];
                    labels.Add(string.Format(ResourceStrings.Get(22148), lastPoint.ToString()));
                }

                // The chart's axis labels are replaced by the titles of the series that were
                // actually added, in the same order.
                dataSource.Chart.Labels = labels.ToArray();
            }
            catch
            {
                // Any exception (a parse failure, a bad index, a colour conversion) discards the
                // partial collection and returns the default series. Chart.Labels may already have
                // been overwritten by then.
                return SeriesDefaults.Value;
            }

            return seriesCollection;
        }
    }
}
