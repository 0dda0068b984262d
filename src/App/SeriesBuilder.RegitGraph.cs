/*
 * Builds a LiveCharts collection of horizontal bar series that count keyword-filtered products per
 * band, with the bands taken from dataSource.Options.BandNames. A shared ChartContext carries the
 * chosen names, the current band index in Total, and cached predicates and label formatters, so
 * each loop pass updates it before the predicates run. Each band adds at most one RowSeries, and
 * one more is added for products above the last band; every added series gets a matching title.
 * Those titles replace dataSource.Options.Labels at the end, and too few bands or any exception
 * gives null.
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
        /// 가격대별 상품 수 그래프 컬렉션 생성
        /// </summary>
        public SeriesCollection RegitGraph(List<DataRow> products, string targetKeyword)
        {
            // The lookup holds the keyword, serves as the product filter below and is also
            // attached to context as Holder.
            var lookup = new LookupContext();
            lookup.Filter = targetKeyword;
            var series = new SeriesCollection();

            try
            {
                var context = new ChartContext();
                context.Holder = lookup;
                context.Names = new List<string>();
                var titles = new List<string>();

                // Band names are sampled from BandNames using a configured start, end and step; an
                // end beyond the array throws, and the catch turns that into a null result.
                for (int i = AppConfig.GetInt(5676); i < AppConfig.GetInt(5684); i += AppConfig.GetInt(5680))
                {
                    context.Names.Add(dataSource.Options.BandNames[i]);
                }

                // Below the configured minimum number of bands, the user sees a message and null
                // is returned before any series is built.
                if (context.Names.Count < AppConfig.GetInt(5688))
                {
                    AppHost.ShowMessage("", ResourceStrings.Get(22324), null, null, AppConfig.GetInt(5692));
                    return null;
                }

                int num = AppConfig.GetInt(5696);
                // Labels is resized to one slot per band and filled with formatted names, with the
                // position advancing by a configured step, so a step that pushes it past
                // Names.Count throws. These labels are later replaced by the series titles.
                dataSource.Options.Labels = new string[context.Names.Count];

                foreach (string name in context.Names)
                {
                    string[] labels = dataSource.Options.Labels;
                    int position = num;
                    num = position + AppConfig.GetInt(5700);
                    labels[position] = FormatBandName(name);
                }

                // Filtering once here lets every band count reuse the same list instead of testing
                // the keyword again.
                var filteredProducts = products.Where(lookup.MatchesFilter).ToList();
                context.Total = AppConfig.GetInt(5704);

                // The pair factory delegate is created on first use and kept in a static cache for
                // later calls.
                foreach (var pair in context.Names.Select(DelegateCache.NamePairFactory ?? (DelegateCache.NamePairFactory = DelegateCache.Instance.MakeNamePair)))
                {
                    // A fresh scope on each pass gives this band's label formatter its own pair
                    // while sharing context.
                    var scope = new NameLookupScope();
                    scope.Scope = context;
                    scope.Lookup = pair;
                    // Total now holds the current band index, and the title and color lookups
                    // below read it.
                    context.Total = pair.Index;

                    // The first band (index 0) takes this branch only when the configured flag is
                    // nonzero; otherwise it goes to the first-band branch. Later bands take this
                    // branch while the index is below Names.Count.
                    if (context.Total == 0 ? AppConfig.GetInt(5708) != 0 : context.Total < context.Names.Count)
                    {
                        // The predicate is created once and cached on context, so the same
                        // delegate is reused on every pass while Total changes.
                        Func<DataRow, bool> inBand = context.FirstPredicate;
                        if (inBand == null)
                        {
                            inBand = context.FirstPredicate = context.IsInBand;
                        }

                        int count = filteredProducts.Where(inBand).Count();
                        // A band whose count does not exceed the configured threshold adds neither
                        // a series nor a title, which keeps the two lists aligned.
                        if (count > AppConfig.GetInt(5712))
                        {
                            // The title pairs this band's name with one offset by a configured
                            // amount, and the fill color comes from DataRow.RecordKind by band
                            // index, so RecordKind needs an entry for every index used.
                            var rowSeries = new RowSeries
                            {
                                Title = string.Format(ResourceStrings.Get(22084), string.Format(ResourceStrings.Get(22107), context.Names[context.Total]), string.Format(ResourceStrings.Get(22107), context.Names[context.Total - AppConfig.GetInt(5716)])),
                                Values = new ChartValues<ObservableValue> { new ObservableValue(count) },
                                LabelPoint = scope.BuildNameLabel,
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[context.Total])),
                                DataLabels = AppConfig.GetInt(5720) != 0,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))),
                                FontWeight = FontWeights.Bold,
                                MaxRowHeight = AppConfig.GetDouble(5724),
                                LabelsPosition = BarLabelPosition.Merged,
                                FontSize = AppConfig.GetDouble(5732)
                            };

                            series.Add(rowSeries);
                            // This rebuilds the series title with the same formats and indices, so
                            // the two must change together.
                            titles.Add(string.Format(ResourceStrings.Get(22084), string.Format(ResourceStrings.Get(22107), context.Names[context.Total]), string.Format(ResourceStrings.Get(22107), context.Names[context.Total - AppConfig.GetInt(5740)])));
                        }
                    }
                    else
                    {
                        // Like the band predicate, this one is cached on context after first use.
                        Func<DataRow, bool> inFirstBand = context.SecondPredicate;
                        if (inFirstBand == null)
                        {
                            inFirstBand = context.SecondPredicate = context.IsInFirstBand;
                        }

                        int count = filteredProducts.Where(inFirstBand).Count();
                        if (count > AppConfig.GetInt(5744))
                        {
                            // Its title and fill use configured indices instead of Total, and its
                            // label formatter is cached on context.
                            var rowSeries = new RowSeries
                            {
                                Title = string.Format(ResourceStrings.Get(22137), string.Format(ResourceStrings.Get(22107), context.Names[AppConfig.GetInt(5748)])),
                                Values = new ChartValues<ObservableValue> { new ObservableValue(count) },
                                LabelPoint = context.LabelSelector ?? (context.LabelSelector = context.FormatNameLabel),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[AppConfig.GetInt(5752)])),
                                DataLabels = AppConfig.GetInt(5756) != 0,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))),
                                FontWeight = FontWeights.Bold,
                                MaxRowHeight = AppConfig.GetDouble(5760),
                                LabelsPosition = BarLabelPosition.Merged,
                                FontSize = AppConfig.GetDouble(5768)
                            };

                            series.Add(rowSeries);
                            titles.Add(string.Format(ResourceStrings.Get(22137), string.Format(ResourceStrings.Get(22107), context.Names[AppConfig.GetInt(5776)])));
                        }
                    }
                }

                // Products above the last band get their own series, whose fill reads RecordKind
                // at Names.Count, one slot past the last band index.
                int totalProductsCount = filteredProducts.Where(context.IsAboveLastBand).Count();
                if (totalProductsCount > AppConfig.GetInt(5780))
                {
                    var rowSeries = new RowSeries
                    {
                        Title = string.Format(ResourceStrings.Get(22148), FormatBandName(context.Names[context.Names.Count - AppConfig.GetInt(5784)])),
                        Values = new ChartValues<ObservableValue> { new ObservableValue(totalProductsCount) },
                        LabelPoint = context.FormatNameValueLabel,
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DataRow.RecordKind[context.Names.Count])),
                        DataLabels = AppConfig.GetInt(5788) != 0,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ResourceStrings.Get(22122))),
                        FontWeight = FontWeights.Bold,
                        MaxRowHeight = AppConfig.GetDouble(5792),
                        LabelsPosition = BarLabelPosition.Merged,
                        FontSize = AppConfig.GetDouble(5800)
                    };

                    series.Add(rowSeries);
                    titles.Add(string.Format(ResourceStrings.Get(22148), FormatBandName(context.Names[context.Names.Count - AppConfig.GetInt(5808)])));
                }

                // The titles replace the formatted band names, so Labels ends with one entry per
                // added series, in series order.
                dataSource.Options.Labels = titles.ToArray();
            }
            catch
            {
                // Any failure returns null, the same as the too-few-bands case, and Labels may
                // already have been overwritten at that point.
                return null;
            }

            return series;
        }

        /// <summary>
        /// Holds a single mutable Key string.
        /// </summary>
        private sealed class KeyHolder
        {
            public string Key;
        }
    }
}
