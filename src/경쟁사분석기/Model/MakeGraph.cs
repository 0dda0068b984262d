/*
 * Counts how many stores for one keyword fall into each range of a chosen metric, and turns the
 * counts into LiveCharts horizontal bar series. Each public method reads up to five range
 * boundaries from a list on mainWindowModel.OnlineDataAnaViewModel. It filters AllStore to records
 * that have keyword KW and a field that parses. It then adds one RowSeries for each non-empty
 * range: below the first boundary, between each adjacent pair, and at or above the last. Each
 * method also writes OnlineDataAnaViewModel.Labels, so the last method called decides the axis
 * labels. A method returns null when fewer than three boundaries parse, when no record qualifies
 * (RegitGraph excepted), or when any exception is raised inside its try block; only the first two
 * cases show a message box.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using 경쟁사분석기.Utils;
using 경쟁사분석기.ViewModels;

namespace 경쟁사분석기.Model
{
    /// <summary>
    /// Derives from ObservableObject but raises no change notification of its own. Results reach
    /// the UI through return values and through the Labels array on the held view model.
    /// </summary>
    public class MakeGraph : ObservableObject
    {
        /// <summary>
        /// Only OnlineDataAnaViewModel is used through this reference. It supplies the boundary
        /// lists and receives the Labels array that each graph method writes.
        /// </summary>
        private MainWindowViewModel mainWindowModel;

        /// <summary>
        /// Stores the reference as given. Each graph method reads the boundary lists at call time,
        /// and a null view model throws inside the method's try block, so that call returns null.
        /// </summary>
        public MakeGraph(MainWindowViewModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        /// <summary>
        /// Buckets stores by SaleCount, using the boundaries typed into BuyList.
        /// </summary>
        public SeriesCollection BuyGraph(List<StoreData> AllStore, string KW)
        {
            // Built before the try so the success path can return it. Every failure path returns
            // null instead, never a partly filled collection.
            SeriesCollection SeriesCollection = new SeriesCollection();
            try
            {
                // y only receives TryParse output. The values that are kept are parsed again with
                // int.Parse.
                int y;
                List<int> Buy = new List<int>();
                List<string> NewLabels = new List<string>();
                // Reads at most five slots and stops at the first one that is not an int. With
                // "10", "", "100" only 10 is kept, so the count check below fails even though a
                // third number was typed.
                for (int i = 0; i < 5; i++)
                {
                    if (!int.TryParse(mainWindowModel.OnlineDataAnaViewModel.BuyList[i], out y))
                    {
                        break;
                    }

                    // Parses the same text TryParse just accepted, with the same defaults, so this
                    // parse succeeds. Boundaries are kept in the order typed and are not sorted.
                    Buy.Add(int.Parse(mainWindowModel.OnlineDataAnaViewModel.BuyList[i]));
                }

                // Three boundaries is the minimum. With fewer, the message asks the user to set
                // the purchase-count ranges, and nothing is drawn.
                if(Buy.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "구매건수 구간설정을 해주세요.");
                    return null;
                }

                // A lazy query: every Count or Where on it runs the filter over AllStore again.
                // Commas are removed before parsing, so "1,234" counts as 1234. Records whose
                // SaleCount still fails to parse, or whose KeyWord differs from KW, are left out.
                var tempData = AllStore.Where(_k => int.TryParse(_k.SaleCount.Replace(",", string.Empty), out y) && _k.KeyWord == KW);
                int _cnt;
                int o = 0;
                // Labels first holds the raw boundaries. If the data check below returns null,
                // Labels is left with these strings.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[Buy.Count];
                foreach (int ee in Buy) mainWindowModel.OnlineDataAnaViewModel.Labels[o++] = ee.ToString();
                // This Count is the first time the query runs. A null SaleCount makes Replace
                // throw here, and the catch returns null. An empty result shows the "no data"
                // message.
                if (tempData.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "데이터가 없습니다.");
                    return null;
                }

                _cnt = 0;
                // Pairs each boundary with its index. Index 0 builds the open lower range. Each
                // later index i builds the half-open range from boundary i-1 up to, but not
                // including, boundary i. The _cnt < Buy.Count test holds for every index the loop
                // yields, so only index 0 takes the else branch.
                foreach (var R in Buy.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < Buy.Count)
                    {
                        // int.Parse depends on tempData having already accepted the same
                        // comma-free text. The keyword test repeats the one in tempData, so it
                        // changes no count. A range with no stores adds neither a series nor a
                        // label, which keeps the labels the same length as the series.
                        if (tempData.Where(_k => int.Parse(_k.SaleCount.Replace(",", string.Empty)) >= Buy[_cnt - 1] && int.Parse(_k.SaleCount.Replace(",", string.Empty)) < Buy[_cnt] && _k.KeyWord == KW).Count() != 0)
                        {
                            // The count in Values is taken now, while _cnt still holds this index.
                            // LabelPoint reads R, which is fixed for each iteration. In its
                            // format, {3} is the lower bound, {2} the upper bound and {0}
                            // chartPoint.X, the bar's value. Colour ColorList[_cnt] follows the
                            // range's position, so skipped ranges do not shift colours.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Buy[_cnt - 1])}이상 {string.Format("{0:#,0}", Buy[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.SaleCount.Replace(",", string.Empty)) >= Buy[_cnt - 1] && int.Parse(_k.SaleCount.Replace(",", string.Empty)) < Buy[_cnt] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", Buy[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Same text as the Title. #,0 adds thousands separators, so boundaries
                            // 1000 and 5000 give "1,000이상 5,000미만", meaning at least 1,000 and
                            // under 5,000.
                            NewLabels.Add($"{string.Format("{0:#,0}", Buy[_cnt - 1])}이상 {string.Format("{0:#,0}", Buy[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Index 0 counts stores strictly below the first boundary. With a first
                        // boundary of 10, a SaleCount of 9 lands here and 10 does not.
                        if (tempData.Where(_k => int.Parse(_k.SaleCount.Replace(",", string.Empty)) < Buy[0] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Uses ColorList[0], a slot no between-range can take, because those
                            // start at index 1.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Buy[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.SaleCount.Replace(",", string.Empty)) < Buy[0] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Buy[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Reads as "under N", with N formatted with thousands separators.
                            NewLabels.Add($"{string.Format("{0:#,0}", Buy[0])}미만");
                        }
                    }
                }

                // Top range: everything at or above the last boundary. Example with boundaries 10,
                // 100, 1000 and stores at 5, 50 and 1,500: the loop adds "10미만" (1) and "10이상
                // 100미만" (1), skips the empty range from 100 to 1000, and this line counts 1 for
                // "1000이상".
                int Cnt = tempData.Where(_k => int.Parse(_k.SaleCount.Replace(",", string.Empty)) >= Buy[Buy.Count - 1] && _k.KeyWord == KW).Count();
                // A store matches at least one range test: below the first boundary, at or above
                // the last, or else between the first boundary it is below and the one before. A
                // non-empty tempData therefore always yields at least one series. Only ascending
                // boundaries put each store in exactly one range.
                if (Cnt != 0)
                {
                    // The colour index here is Buy.Count, one past the last loop index. With
                    // five boundaries, StoreData.ColorList needs six entries. A shorter list
                    // throws, and the catch turns that into a null result.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{Buy[Buy.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Buy[Buy.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[Buy.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // Unlike the other labels, this uses plain ToString. A last boundary of 10000
                    // reads "10000이상" here and in the Title, while the bar's LabelPoint shows
                    // 10,000.
                    NewLabels.Add($"{Buy[Buy.Count - 1].ToString()}이상");
                }

                // Replaces the boundary strings with one label per added series, in series order,
                // so axis labels match bars.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch (Exception)
            {
                // Catches every exception type, for example a null AllStore from Where or a colour
                // string ColorConverter rejects. The result is null with no message, the same
                // value as the two validation failures.
                return null;
            }

            // Reached only when every step succeeded.
            return SeriesCollection;
        }

        /// <summary>
        /// Same bucketing as BuyGraph, applied to AvgSales with boundaries from AvgSellList.
        /// </summary>
        public SeriesCollection AvgSellGraph(List<StoreData> AllStore, string KW)
        {
            // Created outside the try so the success path can return it; failure paths return
            // null.
            SeriesCollection SeriesCollection = new SeriesCollection();
            try
            {
                int y;
                List<int> AvgSell = new List<int>();
                // A typed boundary beyond int range, such as 3000000000, fails TryParse and ends
                // reading at that slot, even if later slots hold valid numbers.
                for (int i = 0; i < 5; i++)
                {
                    if (!int.TryParse(mainWindowModel.OnlineDataAnaViewModel.AvgSellList[i], out y))
                    {
                        break;
                    }

                    // Reuses the text TryParse accepted, so this parse succeeds.
                    AvgSell.Add(int.Parse(mainWindowModel.OnlineDataAnaViewModel.AvgSellList[i]));
                }

                // The message asks for average-sales ranges. Fewer than three boundaries draws
                // nothing and returns null.
                if (AvgSell.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "평균매출 구간설정을 해주세요.");
                    return null;
                }

                int i1 = 0;
                // Written before the data check, so a "no data" return leaves Labels holding these
                // raw boundaries.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[AvgSell.Count];
                foreach (int ee in AvgSell) mainWindowModel.OnlineDataAnaViewModel.Labels[i1++] = ee.ToString();

                List<string> NewLabels = new List<string>();
                int _cnt;

                
                _cnt = 0;

                // AvgSales above int.MaxValue (2,147,483,647 once the commas are removed) fails
                // TryParse, so that store is in no range and not in the count below.
                var tempData = AllStore.Where(_k => int.TryParse(_k.AvgSales.Replace(",", string.Empty), out y) && _k.KeyWord == KW);
                // Runs the lazy query for the first time. A null AvgSales throws in Replace and
                // ends in the catch.
                if (tempData.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "데이터가 없습니다.");
                    return null;
                }

                // Example with boundaries 1000000, 5000000, 10000000 and stores at 800,000,
                // 3,200,000 and 12,000,000. Index 0 counts 1 below 1,000,000, index 1 counts 1
                // from 1,000,000 to under 5,000,000, index 2 finds its range empty and adds
                // nothing, and the top range counts 1.
                foreach (var R in AvgSell.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < AvgSell.Count)
                    {
                        // The upper bound is exclusive. A store at exactly 5,000,000 goes to the
                        // next range, not this one.
                        if (tempData.Where(_k => int.Parse(_k.AvgSales.Replace(",", string.Empty)) >= AvgSell[_cnt - 1] && int.Parse(_k.AvgSales.Replace(",", string.Empty)) < AvgSell[_cnt] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Values is evaluated when the series is built, so the current _cnt is
                            // used. Fill uses this index's colour slot.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", AvgSell[_cnt - 1])}이상 {string.Format("{0:#,0}", AvgSell[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.AvgSales.Replace(",", string.Empty)) >= AvgSell[_cnt - 1] && int.Parse(_k.AvgSales.Replace(",", string.Empty)) < AvgSell[_cnt] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", AvgSell[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Same text as the Title, with thousands separators.
                            NewLabels.Add($"{string.Format("{0:#,0}", AvgSell[_cnt - 1])}이상 {string.Format("{0:#,0}", AvgSell[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Only index 0 reaches this branch, and it counts stores strictly below
                        // the first boundary.
                        if (tempData.Where(_k => int.Parse(_k.AvgSales.Replace(",", string.Empty)) < AvgSell[0] && _k.KeyWord == KW).Count() != 0)
                        {            
                            // Colour slot 0 belongs only to this lowest range.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", AvgSell[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.AvgSales.Replace(",", string.Empty)) < AvgSell[0] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", AvgSell[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Label for the lowest range, added only when that range is non-empty.
                            NewLabels.Add($"{string.Format("{0:#,0}", AvgSell[0])}미만");
                        }
                    }
                }

                // Counts stores at or above the last boundary read, which is not always the fifth
                // slot.
                int Cnt = tempData.Where(_k => int.Parse(_k.AvgSales.Replace(",", string.Empty)) >= AvgSell[AvgSell.Count - 1] && _k.KeyWord == KW).Count();
                if (Cnt != 0)
                { 
                    // Fill uses ColorList[AvgSell.Count], the slot after the last loop index. With
                    // three boundaries that is slot 3.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{AvgSell[AvgSell.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", AvgSell[AvgSell.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[AvgSell.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // The boundary is printed with ToString and no separators.
                    NewLabels.Add($"{AvgSell[AvgSell.Count - 1].ToString()}이상");
                }

                // The final Labels holds one entry per series, in series order.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch
            {
                // Any exception ends here with null and no message box.
                return null;
            }
            
            // Every range test is applied to the same tempData, so counts for ascending boundaries
            // add up to the number of qualifying stores.
            return SeriesCollection;
        }

        /// <summary>
        /// Buckets stores by ReviewCount, using boundaries from ReviewList.
        /// </summary>
        public SeriesCollection ReviewGraph(List<StoreData> AllStore, string KW)
        {
            // Returned only on success; every failure path returns null.
            SeriesCollection SeriesCollection = new SeriesCollection();

            try
            {
                int y;
                List<int> Reviews = new List<int>();
                // Up to five slots, stopping at the first that is not an int. A negative value
                // such as "-5" parses and is accepted as a boundary.
                for (int i = 0; i < 5; i++)
                {
                    if (!int.TryParse(mainWindowModel.OnlineDataAnaViewModel.ReviewList[i], out y))
                    {
                        break;
                    }

                    // Parses text TryParse already accepted.
                    Reviews.Add(int.Parse(mainWindowModel.OnlineDataAnaViewModel.ReviewList[i]));
                }

                // The message asks for review ranges. With fewer than three boundaries the method
                // returns null.
                if (Reviews.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "리뷰 구간설정을 해주세요.");
                    return null;
                }

                List<string> NewLabels = new List<string>();

                // Counts such as "1,024" parse as 1024 after comma removal. Records with no
                // parsable ReviewCount or another keyword are left out.
                var tempData = AllStore.Where(_k => int.TryParse(_k.ReviewCount.Replace(",", string.Empty), out y) && _k.KeyWord == KW);
                // In this method the data check runs before Labels is touched. A "no data" return
                // leaves Labels as the previous graph call left it.
                if (tempData.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "데이터가 없습니다.");
                    return null;
                }


                int _cnt;
                int o = 0;
                // Labels gets the raw boundaries only after data was found. It is replaced again
                // below by the labels of the ranges that are non-empty.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[Reviews.Count];
                foreach (int ee in Reviews) mainWindowModel.OnlineDataAnaViewModel.Labels[o++] = ee.ToString();

                
                _cnt = 0;
                // Example with boundaries 10, 50, 100 and stores with 3, 10 and 75 reviews: index
                // 0 counts 1 below 10, index 1 counts 1 (10 falls in [10, 50)), index 2 counts 1
                // in [50, 100), and the top range is empty.
                foreach (var R in Reviews.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < Reviews.Count)
                    {
                        // A range is drawn only if this count is non-zero, so a skipped range
                        // leaves no gap in the labels.
                        if (tempData.Where(_k => int.Parse(_k.ReviewCount.Replace(",", string.Empty)) >= Reviews[_cnt - 1] && int.Parse(_k.ReviewCount.Replace(",", string.Empty)) < Reviews[_cnt] && _k.KeyWord == KW).Count() != 0)
                        {
                            // The count is computed at construction, while _cnt holds this index.
                            // LabelPoint captures R, whose value and index do not change after
                            // this iteration.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Reviews[_cnt - 1])}이상 {string.Format("{0:#,0}", Reviews[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.ReviewCount.Replace(",", string.Empty)) >= Reviews[_cnt - 1] && int.Parse(_k.ReviewCount.Replace(",", string.Empty)) < Reviews[_cnt] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", Reviews[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Label text matches the series Title.
                            NewLabels.Add($"{string.Format("{0:#,0}", Reviews[_cnt - 1])}이상 {string.Format("{0:#,0}", Reviews[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Index 0: stores strictly below the first boundary.
                        if (tempData.Where(_k => int.Parse(_k.ReviewCount.Replace(",", string.Empty)) < Reviews[0] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Uses colour slot 0.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Reviews[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.ReviewCount.Replace(",", string.Empty)) < Reviews[0] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Reviews[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // The lowest-range label, formatted with thousands separators.
                            NewLabels.Add($"{string.Format("{0:#,0}", Reviews[0])}미만");
                        }
                    }
                }

                // At or above the last boundary that was read.
                int Cnt = tempData.Where(_k => int.Parse(_k.ReviewCount.Replace(",", string.Empty)) >= Reviews[Reviews.Count - 1] && _k.KeyWord == KW).Count();
                if (Cnt != 0)
                {
                    // Colour slot Reviews.Count, one past the last loop index.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{Reviews[Reviews.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Reviews[Reviews.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[Reviews.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // Uses plain ToString, so no thousands separators.
                    NewLabels.Add($"{Reviews[Reviews.Count - 1].ToString()}이상");
                }

                // The final Labels entries line up with the series order.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch
            {
                // Any exception is turned into null, without a message.
                return null;
            }  

            // Returned only when no exception was raised.
            return SeriesCollection;
        }

        /// <summary>
        /// Buckets stores by AvgPepoleCount, using boundaries from AvgSellCntList.
        /// </summary>
        public SeriesCollection AvgSellCntGraph(List<StoreData> AllStore, string KW)
        {
            // Failure paths return null rather than this collection.
            SeriesCollection SeriesCollection = new SeriesCollection();

            try
            {
                int y;
                List<int> AvgSellCnt = new List<int>();
                // At most five boundaries; reading stops at the first slot that is not an int.
                for (int i = 0; i < 5; i++)
                {
                    if (!int.TryParse(mainWindowModel.OnlineDataAnaViewModel.AvgSellCntList[i], out y))
                    {
                        break;
                    }

                    // Parses the accepted text again to store it.
                    AvgSellCnt.Add(int.Parse(mainWindowModel.OnlineDataAnaViewModel.AvgSellCntList[i]));
                }

                // The message asks for average-sales-volume ranges. Fewer than three boundaries
                // returns null.
                if (AvgSellCnt.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "평균판매량 구간설정을 해주세요.");
                    return null;
                }

                int i1 = 0;
                // Set before the data check, so a "no data" return leaves the raw boundaries in
                // Labels.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[AvgSellCnt.Count];
                foreach (int ee in AvgSellCnt) mainWindowModel.OnlineDataAnaViewModel.Labels[i1++] = ee.ToString();

                // The range tests below call int.Parse on AvgPepoleCount. They depend on this
                // filter having accepted the same comma-free text.
                var tempData = AllStore.Where(_k => int.TryParse(_k.AvgPepoleCount.Replace(",", string.Empty), out y) && _k.KeyWord == KW);
                // Runs the query for the first time. A null AvgPepoleCount throws in Replace and
                // ends in the catch.
                if (tempData.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "데이터가 없습니다.");
                    return null;
                }

                // Collects the labels only of ranges that get a series.
                List<string> NewLabels = new List<string>();

                int _cnt;
                _cnt = 0;
                // Example with boundaries 5, 20, 40 and stores at 4, 20 and 40: index 0 counts 1,
                // index 1 finds nothing from 5 to under 20, index 2 counts 1 (20 is in [20, 40)),
                // and the top range counts 40.
                foreach (var R in AvgSellCnt.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < AvgSellCnt.Count)
                    {
                        // Because the range is half-open, a store equal to a boundary always
                        // counts in the range that starts at that boundary.
                        if (tempData.Where(_k => int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) >= AvgSellCnt[_cnt - 1] && int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) < AvgSellCnt[_cnt] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Values is fixed at construction, and the colour comes from this
                            // index's slot.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", AvgSellCnt[_cnt - 1])}이상 {string.Format("{0:#,0}", AvgSellCnt[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) >= AvgSellCnt[_cnt - 1] && int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) < AvgSellCnt[_cnt] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", AvgSellCnt[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Same text as the Title.
                            NewLabels.Add($"{string.Format("{0:#,0}", AvgSellCnt[_cnt - 1])}이상 {string.Format("{0:#,0}", AvgSellCnt[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Only index 0 reaches this branch.
                        if (tempData.Where(_k => int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) < AvgSellCnt[0] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Colour slot 0.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", AvgSellCnt[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) < AvgSellCnt[0] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", AvgSellCnt[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Added only when the lowest range is non-empty.
                            NewLabels.Add($"{string.Format("{0:#,0}", AvgSellCnt[0])}미만");
                        }
                    }
                }

                // Everything at or above the last boundary read.
                int Cnt = tempData.Where(_k => int.Parse(_k.AvgPepoleCount.Replace(",", string.Empty)) >= AvgSellCnt[AvgSellCnt.Count - 1] && _k.KeyWord == KW).Count();
                if (Cnt != 0)
                {
                    // The colour slot is one past the last loop index.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{AvgSellCnt[AvgSellCnt.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", AvgSellCnt[AvgSellCnt.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[AvgSellCnt.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // The boundary is printed without separators.
                    NewLabels.Add($"{AvgSellCnt[AvgSellCnt.Count - 1].ToString()}이상");
                }

                // Labels is replaced only on this success path.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch
            {
                // Exceptions end as a null result with no message.
                return null;
            }

            // Holds only the ranges that have stores.
            return SeriesCollection;
        }

        /// <summary>
        /// Buckets stores by DayJoinCount, using boundaries from VisitList.
        /// </summary>
        public SeriesCollection VisitGraph(List<StoreData> AllStore, string KW)
        {
            // Returned only on success; every failure path returns null.
            SeriesCollection SeriesCollection = new SeriesCollection();

            try
            {
                int y;
                List<int> Visit = new List<int>();

                // Up to five slots, stopping at the first that is not an int.
                for (int i = 0; i < 5; i++)
                {
                    if (!int.TryParse(mainWindowModel.OnlineDataAnaViewModel.VisitList[i], out y))
                    {
                        break;
                    }

                    // Parses the text TryParse accepted.
                    Visit.Add(int.Parse(mainWindowModel.OnlineDataAnaViewModel.VisitList[i]));
                }

                // The message asks for daily-visitor ranges. Fewer than three boundaries returns
                // null.
                if (Visit.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "일방문자 구간설정을 해주세요.");
                    return null;
                }

                int i1 = 0;
                // Written before the data check; a "no data" return leaves these raw boundaries in
                // Labels.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[Visit.Count];
                foreach (int ee in Visit) mainWindowModel.OnlineDataAnaViewModel.Labels[i1++] = ee.ToString();

                // Commas are removed before parsing. A DayJoinCount above int range is left out
                // like any text that does not parse.
                var tempData = AllStore.Where(_k => int.TryParse(_k.DayJoinCount.Replace(",", string.Empty), out y) && _k.KeyWord == KW);
                // First run of the lazy query; a null field throws here and ends in the catch.
                if (tempData.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "데이터가 없습니다.");
                    return null;
                }

                List<string> NewLabels = new List<string>();


                int _cnt;
                _cnt = 0;
                // Example with boundaries 100, 500, 1000 and stores at 120, 480 and 2,000: index 0
                // finds nothing below 100, index 1 counts 2 in [100, 500), index 2 finds nothing,
                // and the top range counts 1. The result has two series and two labels.
                foreach (var R in Visit.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < Visit.Count)
                    {
                        // Each count re-runs tempData over AllStore.
                        if (tempData.Where(_k => int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) >= Visit[_cnt - 1] && int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) < Visit[_cnt] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Values is computed now with the current _cnt; the colour comes from
                            // this index's slot.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Visit[_cnt - 1])}이상 {string.Format("{0:#,0}", Visit[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) >= Visit[_cnt - 1] && int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) < Visit[_cnt] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", Visit[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Label matching the Title.
                            NewLabels.Add($"{string.Format("{0:#,0}", Visit[_cnt - 1])}이상 {string.Format("{0:#,0}", Visit[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Stores strictly below the first boundary.
                        if (tempData.Where(_k => int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) < Visit[0] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Colour slot 0.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Visit[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) < Visit[0] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Visit[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Lowest-range label, with thousands separators.
                            NewLabels.Add($"{string.Format("{0:#,0}", Visit[0])}미만");
                        }
                    }
                }

                // Everything at or above the last boundary read.
                int Cnt = tempData.Where(_k => int.Parse(_k.DayJoinCount.Replace(",", string.Empty)) >= Visit[Visit.Count - 1] && _k.KeyWord == KW).Count();
                if (Cnt != 0)
                {
                    // Colour slot Visit.Count.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{Visit[Visit.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Visit[Visit.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[Visit.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // Plain ToString, without separators.
                    NewLabels.Add($"{Visit[Visit.Count - 1].ToString()}이상");
                }

                // One label per series, in order.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch
            {
                // Any exception returns null silently.
                return null;
            }

            // Returned only when no exception was raised.
            return SeriesCollection;
        }

        /// <summary>
        /// Bucketing over ExpectedJoinCount, with boundaries from PVisitList. Only stores with a
        /// parsable ExpectedJoinCount take part.
        /// </summary>
        public SeriesCollection PVisitGraph(List<StoreData> AllStore, string KW)
        {
            // Failure paths return null instead of this collection.
            SeriesCollection SeriesCollection = new SeriesCollection();

            try
            {
                int y;
                List<int> Visit = new List<int>();
                List<string> NewLabels = new List<string>();
                // At most five slots from PVisitList, stopping at the first that is not an int.
                for (int i = 0; i < 5; i++)
                {
                    if (!int.TryParse(mainWindowModel.OnlineDataAnaViewModel.PVisitList[i], out y))
                    {
                        break;
                    }

                    // Parses the text TryParse accepted.
                    Visit.Add(int.Parse(mainWindowModel.OnlineDataAnaViewModel.PVisitList[i]));
                }

                // The message asks for expected-visitor ranges. Fewer than three boundaries
                // returns null.
                if (Visit.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "예상방문자 구간설정을 해주세요.");
                    return null;
                }

                int i1 = 0;
                // Set before the data check, so a "no data" return leaves the raw boundaries in
                // Labels.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[Visit.Count];
                foreach (int ee in Visit) mainWindowModel.OnlineDataAnaViewModel.Labels[i1++] = ee.ToString();

                // Comma-free ExpectedJoinCount must parse as an int and KeyWord must equal KW.
                var tempData = AllStore.Where(_k => int.TryParse(_k.ExpectedJoinCount.Replace(",", string.Empty), out y) && _k.KeyWord == KW);
                // First run of the query; a null field throws in Replace and ends in the catch.
                if (tempData.Count() == 0)
                {
                    Module_Main.ShowMessageBox("", "데이터가 없습니다.");
                    return null;
                }

                int _cnt;
                _cnt = 0;
                // Example with boundaries 50, 150, 300 and stores at 150 and 299: index 0 and
                // index 1 find nothing, index 2 counts both in [150, 300), and the top range is
                // empty, so a single series is returned.
                foreach (var R in Visit.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < Visit.Count)
                    {
                        // A range with no stores adds no series.
                        if (tempData.Where(_k => int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) >= Visit[_cnt - 1] && int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) < Visit[_cnt] && _k.KeyWord == KW).Count() != 0)
                        {
                            // The count is fixed at construction, and the colour follows this
                            // index.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Visit[_cnt - 1])}이상 {string.Format("{0:#,0}", Visit[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) >= Visit[_cnt - 1] && int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) < Visit[_cnt] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", Visit[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Label matching the Title.
                            NewLabels.Add($"{string.Format("{0:#,0}", Visit[_cnt - 1])}이상 {string.Format("{0:#,0}", Visit[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Only index 0 reaches here.
                        if (tempData.Where(_k => int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) < Visit[0] && _k.KeyWord == KW).Count() != 0)
                        {
                            // Colour slot 0.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Visit[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) < Visit[0] && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Visit[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // The lowest-range label.
                            NewLabels.Add($"{string.Format("{0:#,0}", Visit[0])}미만");
                        }
                    }
                }

                // This top bucket is also counted over tempData on ExpectedJoinCount, at or above
                // the last boundary.
                int Cnt = tempData.Where(_k => int.Parse(_k.ExpectedJoinCount.Replace(",", string.Empty)) >= Visit[Visit.Count - 1] && _k.KeyWord == KW).Count();
                if (Cnt != 0)
                {
                    // Colour slot Visit.Count.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{Visit[Visit.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Visit[Visit.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[Visit.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // Plain ToString, without separators.
                    NewLabels.Add($"{Visit[Visit.Count - 1].ToString()}이상");
                }

                // Labels ends with one entry per series.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch
            {
                // Exceptions end as null without a message.
                return null;
            }
            
            // Returned only when no exception was raised.
            return SeriesCollection;
        }

        /// <summary>
        /// Buckets stores by registration date in RegData, using date boundaries from DateList.
        /// </summary>
        public SeriesCollection RegitGraph(List<StoreData> AllStore, string KW)
        {
            // Returned on success, possibly empty; failure paths return null.
            SeriesCollection SeriesCollection = new SeriesCollection();

            try
            {
                DateTime d;
                // Boundaries are kept as the typed strings and parsed again wherever they are
                // compared.
                List<string> Dates = new List<string>();
                List<string> NewLabels = new List<string>();
                // Reads at most five entries. Reading stops at the first entry that is not a date,
                // as in the numeric graphs.
                for (int i = 0; i < 5; i++)
                {
                    if (!DateTime.TryParse(mainWindowModel.OnlineDataAnaViewModel.DateList[i], out d))
                    {
                        break;
                    }

                    // Keeps the original text, not the parsed DateTime, so labels show the date
                    // exactly as typed.
                    Dates.Add(mainWindowModel.OnlineDataAnaViewModel.DateList[i]);
                }

                // The message asks for registration-date ranges. Fewer than three dates returns
                // null.
                if (Dates.Count < 3)
                {
                    Module_Main.ShowMessageBox("", "등록일 구간설정을 해주세요.");
                    return null;
                }

                int i1 = 0;
                // Set before any data is read; it is replaced below even when no series is added.
                mainWindowModel.OnlineDataAnaViewModel.Labels = new string[Dates.Count];
                foreach (string ee in Dates) mainWindowModel.OnlineDataAnaViewModel.Labels[i1++] = ee.ToString();

                // ToList runs the filter once, and only stores whose RegData parses as a date are
                // kept. An empty result adds no series, and the method returns an empty collection
                // rather than null.
                var tempData = AllStore.Where(_k => DateTime.TryParse(_k.RegData, out d) && _k.KeyWord == KW).ToList();

                int _cnt;
                _cnt = 0;
                foreach (var R in Dates.Select((value, index) => new { value, index }))
                {
                    _cnt = R.index;
                    if (_cnt != 0 && _cnt < Dates.Count)
                    {
                        // DateTime.Parse uses the same current-culture rules TryParse accepted. A
                        // boundary with no time part is midnight, so a record from later that day
                        // counts as on or after it. Ranges are half-open as in the numeric graphs.
                        if (tempData.Where(_k => DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[_cnt - 1])) >= 0 && DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[_cnt])) < 0 && _k.KeyWord == KW).Count() != 0)
                        {
                            // #,0 has no effect on a string argument, so Title shows both dates as
                            // typed.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Dates[_cnt - 1])}이상 {string.Format("{0:#,0}", Dates[_cnt])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[_cnt - 1])) >= 0 && DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[_cnt])) < 0 && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{3}이상\n{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", R.value), string.Format("{0:#,0}", Dates[R.index - 1])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[_cnt])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Same text as the Title, with the dates as typed.
                            NewLabels.Add($"{string.Format("{0:#,0}", Dates[_cnt - 1])}이상 {string.Format("{0:#,0}", Dates[_cnt])}미만");
                        }
                    }
                    else
                    {
                        // Index 0 counts records registered strictly before the first date.
                        if (tempData.Where(_k => DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[0])) < 0 && _k.KeyWord == KW).Count() != 0)
                        {
                            // Colour slot 0.
                            SeriesCollection.Add(new RowSeries
                            {
                                Title = $"{string.Format("{0:#,0}", Dates[0])}미만",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(tempData.Where(_k => DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[0])) < 0 && _k.KeyWord == KW).Count()) },
                                LabelPoint = chartPoint => string.Format("{2}미만({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Dates[0])),
                                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[0])),
                                DataLabels = true,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 12
                            });

                            // Label for records before the first date.
                            NewLabels.Add($"{string.Format("{0:#,0}", Dates[0])}미만");
                        }
                    }
                }

                // Records at or after the last date read.
                int Cnt = tempData.Where(_k => DateTime.Compare(DateTime.Parse(_k.RegData), DateTime.Parse(Dates[Dates.Count - 1])) >= 0 && _k.KeyWord == KW).Count();
                if (Cnt != 0)
                {
                    // The colour slot is Dates.Count, one past the last loop index, so ColorList
                    // needs six entries for five dates.
                    SeriesCollection.Add(new RowSeries
                    {
                        Title = $"{Dates[Dates.Count - 1].ToString()}이상",
                        Values = new ChartValues<ObservableValue> { new ObservableValue(Cnt) },
                        LabelPoint = chartPoint => string.Format("{2}이상({0})", chartPoint.X, chartPoint.Participation, string.Format("{0:#,0}", Dates[Dates.Count - 1])),
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StoreData.ColorList[Dates.Count])),
                        DataLabels = true,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")),
                        FontWeight = FontWeights.Regular,
                        StrokeThickness = 0,
                        Stroke = null,
                        RowPadding = 12
                    });

                    // Label for the newest range.
                    NewLabels.Add($"{Dates[Dates.Count - 1].ToString()}이상");
                }

                // Always replaced here on success; an empty tempData leaves Labels as an empty
                // array.
                mainWindowModel.OnlineDataAnaViewModel.Labels = NewLabels.ToArray();
            }
            catch
            {
                // Any exception, such as a null AllStore, returns null without a message.
                return null;
            }
          

            // Can be empty, since this method has no "no data" check.
            return SeriesCollection;
        }
    }
}
