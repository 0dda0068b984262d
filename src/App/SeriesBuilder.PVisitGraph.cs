/*
 * Builds LiveCharts row series that count competitors in bands, with the band edges taken from the
 * rank steps in the data source settings. One BuildState object holds the parsed edges, the label
 * scope that carries the filter, and the Index and Total fields. Its predicates and label
 * formatters are handed as delegates to LINQ counts and to each series, so all of them are bound
 * to that single state object, whose Total is rewritten on every pass. Settings.Labels is written
 * twice: first with the raw edges, then, on success, with the axis labels of the series that were
 * actually added.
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
        /// Returns the filled collection or EmptySeries.Value; the empty result comes after a user
        /// message when there are too few edges or no competitor matches, and silently after any
        /// exception.
        /// </summary>
        public SeriesCollection PVisitGraph(List<DataRow> competitors, string filter)
        {
            LabelFilterScope scope = new LabelFilterScope();
            scope.Filter = filter;
            SeriesCollection series = new SeriesCollection();
            List<string> xAxisLabels;
            int parsed = 0;

            try
            {
                BuildState state = new BuildState();
                state.Holder = scope;
                state.Values = new List<int>();
                xAxisLabels = new List<string>();

                // Start, end and stride all come from config, not from the RankSteps length, so
                // reading past the end of RankSteps throws and lands in the catch.
                for (int i = AppConfig.GetInt(5524); i < AppConfig.GetInt(5536); i += AppConfig.GetInt(5532))
                {
                    // The loop ends at the first step whose parse outcome, as 1 for success or 0
                    // for failure, equals the configured value; earlier steps are kept in order.
                    if ((int.TryParse(dataSource.Settings.RankSteps[i], out parsed) ? 1 : 0) == AppConfig.GetInt(5528))
                    {
                        break;
                    }
                    // parsed is only the out target of TryParse; the value is parsed a second time
                    // here, and a failing parse throws.
                    state.Values.Add(int.Parse(dataSource.Settings.RankSteps[i]));
                }

                if (state.Values.Count < AppConfig.GetInt(5540))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22289), null, null, AppConfig.GetInt(5544));
                    return EmptySeries.Value;
                }

                int labelIndex = AppConfig.GetInt(5548);
                // The array is sized to the edge count and filled from a configured start index
                // and step; an overrun throws, and this array then stays in Settings.Labels
                // because the final assignment is never reached.
                dataSource.Settings.Labels = new string[state.Values.Count];
                foreach (int value in state.Values)
                {
                    dataSource.Settings.Labels[labelIndex] = value.ToString();
                    labelIndex += AppConfig.GetInt(5552);
                }

                state.Index = AppConfig.GetInt(5556);
                // Where is deferred, so Count() runs the filter over competitors here; the matched
                // sequence is not used after this check.
                IEnumerable<DataRow> matched = competitors.Where(state.MatchesFilter);
                if (matched.Count() == AppConfig.GetInt(5560))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22063), null, null, AppConfig.GetInt(5564));
                    return EmptySeries.Value;
                }

                state.Total = AppConfig.GetInt(5568);
                // Total is taken from each pair's Index, and the predicates, titles and palette
                // below all read the band position through it.
                foreach (IndexPair<int, int> pair in state.Values.Select<int, IndexPair<int, int>>(DelegateCache.Instance.MakeIndexPair))
                {
                    IndexedLookupScope item = new IndexedLookupScope();
                    item.Scope = state;
                    item.Lookup = pair;
                    item.Scope.Total = item.Lookup.Index;

                    // When Total is 0, a config flag picks the branch; otherwise the first branch
                    // runs while Total is below Values.Count.
                    if ((item.Scope.Total == 0 ? AppConfig.GetInt(5572) : (item.Scope.Total < item.Scope.Values.Count ? 1 : 0)) != 0)
                    {
                        // The predicate is created on first use and stored on the shared state, so
                        // later passes reuse the same delegate.
                        int bandCount = competitors.Count(item.Scope.FirstPredicate ?? (item.Scope.FirstPredicate = item.Scope.IsInBand));
                        if (bandCount > AppConfig.GetInt(5576))
                        {
                            RowSeries series1 = new RowSeries();
                            // The title formats the edge at Total and the edge a configured offset
                            // before it; an index outside Values throws, and the whole method then
                            // returns the empty series.
                            series1.Title = string.Format(ResourceStrings.Get(22084),
                                string.Format(ResourceStrings.Get(22107), item.Scope.Values[item.Scope.Total]),
                                string.Format(ResourceStrings.Get(22107), item.Scope.Values[item.Scope.Total - AppConfig.GetInt(5580)]));
                            series1.Values = new ChartValues<ObservableValue> { new ObservableValue(bandCount) };
                            series1.LabelPoint = item.BuildIndexedLabel;
                            // The colour is picked by band position, so Palette must have an entry
                            // for every position used; ColorConverter throws on a string it cannot
                            // parse.
                            series1.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.Palette[item.Scope.Total]));
                            series1.DataLabels = AppConfig.GetInt(5584) != 0;
                            // Every series in this method gets the same sequence of styling calls,
                            // each with its own config number.
                            SelfHolder062.Invoke(series1, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                            InstanceHolder051.Invoke(series1, InstanceHolder95.Create());
                            InstanceHolder52.Invoke(series1, AppConfig.GetDouble(5588));
                            InstanceHolder1003.Invoke(series1, LabelDefaults.Value);
                            StaticHolder063.Invoke(series1, AppConfig.GetDouble(5596));
                            series.Add(series1);

                            // The axis label repeats the title, so labels and series stay in the
                            // same order; a band with no competitors adds neither.
                            xAxisLabels.Add(string.Format(ResourceStrings.Get(22084),
                                string.Format(ResourceStrings.Get(22107), item.Scope.Values[item.Scope.Total]),
                                string.Format(ResourceStrings.Get(22107), item.Scope.Values[item.Scope.Total - AppConfig.GetInt(5604)])));
                        }
                    }
                    else
                    {
                        // Cached on the state the same way as FirstPredicate, so it is built once
                        // per call.
                        int firstBandCount = competitors.Count(item.Scope.SecondPredicate ?? (item.Scope.SecondPredicate = item.Scope.IsInFirstBand));
                        if (firstBandCount > AppConfig.GetInt(5608))
                        {
                            RowSeries series1 = new RowSeries();
                            series1.Title = string.Format(ResourceStrings.Get(22137),
                                string.Format(ResourceStrings.Get(22107), item.Scope.Values[AppConfig.GetInt(5612)]));
                            series1.Values = new ChartValues<ObservableValue> { new ObservableValue(firstBandCount) };
                            // The label formatter is also created on first use and then shared
                            // through the state.
                            series1.LabelPoint = item.Scope.LabelSelector ?? (item.Scope.LabelSelector = item.Scope.FormatValueLabel);
                            series1.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.Palette[AppConfig.GetInt(5616)]));
                            series1.DataLabels = AppConfig.GetInt(5620) != 0;
                            SelfHolder062.Invoke(series1, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                            InstanceHolder051.Invoke(series1, InstanceHolder95.Create());
                            InstanceHolder52.Invoke(series1, AppConfig.GetDouble(5624));
                            InstanceHolder1003.Invoke(series1, LabelDefaults.Value);
                            StaticHolder063.Invoke(series1, AppConfig.GetDouble(5632));
                            series.Add(series1);

                            xAxisLabels.Add(string.Format(ResourceStrings.Get(22137),
                                string.Format(ResourceStrings.Get(22107), item.Scope.Values[AppConfig.GetInt(5640)])));
                        }
                    }
                }

                // A closing series counts the competitors past the last edge; its colour uses
                // Palette[Values.Count], one slot beyond the last band position.
                int beyondCount = competitors.Count(state.IsBeyondLast);
                if (beyondCount > AppConfig.GetInt(5644))
                {
                    RowSeries series2 = new RowSeries();
                    int lastValue = state.Values[state.Values.Count - AppConfig.GetInt(5648)];
                    series2.Title = string.Format(ResourceStrings.Get(22148), lastValue.ToString());
                    series2.Values = new ChartValues<ObservableValue> { new ObservableValue(beyondCount) };
                    series2.LabelPoint = state.FormatIndexLabel;
                    series2.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.Palette[state.Values.Count]));
                    series2.DataLabels = AppConfig.GetInt(5652) != 0;
                    SelfHolder062.Invoke(series2, new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))));
                    InstanceHolder051.Invoke(series2, InstanceHolder95.Create());
                    InstanceHolder52.Invoke(series2, AppConfig.GetDouble(5656));
                    InstanceHolder1003.Invoke(series2, LabelDefaults.Value);
                    StaticHolder063.Invoke(series2, AppConfig.GetDouble(5664));
                    series.Add(series2);

                    lastValue = state.Values[state.Values.Count - AppConfig.GetInt(5672)];
                    xAxisLabels.Add(string.Format(ResourceStrings.Get(22148), lastValue.ToString()));
                }

                // This replaces the raw edge labels written above only when every step before it
                // succeeded.
                dataSource.Settings.Labels = xAxisLabels.ToArray();
            }
            catch
            {
                // Any exception, such as a bad index, a failed int.Parse or a colour that cannot
                // be converted, gives the empty series without a message.
                return EmptySeries.Value;
            }

            return series;
        }
    }
}
