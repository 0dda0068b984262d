/*
 * Backs an analysis page: a keyword list picks a store, a set of seven flags picks which chart is
 * built, and the matching rows go into a data grid. SelectOption sets those flags and fills Range1
 * to Range5 with labels from one field list, and Analyze then filters chartPoints by the chosen
 * keyword into DataList and asks chartBuilder for a SeriesCollection. ShowPointDetail forwards a
 * clicked chart point to excelExporter. ExportToExcel writes DataList as a delimited file, and
 * StartExportThread writes a text file from a worker thread through the UI dispatcher. Keyword,
 * the flags and chartPoints are the state these paths share, and each command is a RelayCommand
 * built on first use around a private handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.UI.WebControls;
using System.Windows;
using System.Windows.Input;
using LiveCharts;

namespace App
{
    public sealed partial class AnalysisViewModel : ChartBuilderBase, IPageViewModel
    {
        private ICommand _changePageCommand;

        /// <summary>
        /// Passed in by the constructor and handed to both chartBuilder and excelExporter, so all
        /// three work from the same DataSource instance.
        /// </summary>
        private DataSource dataSource;

        /// <summary>
        /// Items shown as selectable keywords; Analyze restyles every item in it on each run, so
        /// the selected one stands out.
        /// </summary>
        private ObservableCollection<SearchFilterItem> keywordList;

        private ICommand _AnaCommand;

        private ICommand _ViewCommand;

        private ICommand _IsBuyCommand;

        private ICommand _IsReviewCommand;

        private ICommand _IsAvgAmtCommand;

        private ICommand _IsAvgBuyCommand;

        private ICommand _IsVisitCommand;

        private ICommand _IsPVisitCommand;

        private ICommand _IsRegeditCommand;

        private ICommand _SaveExcelCommand;

        private ICommand _VisibleCommand;

        private ICommand _FilterCommand;

        private ICommand _DoubleClickCommand;

        /// <summary>
        /// The chart content. Analyze replaces it with a new collection on each run rather than
        /// editing the existing one.
        /// </summary>
        private SeriesCollection seriesCollection;

        /// <summary>
        /// Grid rows. Analyze clears and refills this same collection, so bindings to it stay
        /// valid; assigning DataList swaps the object and raises a change notification instead.
        /// </summary>
        private ObservableCollection<DataRow> dataList;

        private GridView grid;

        private string[] labels;

        /// <summary>
        /// Header text set by SelectOption for the chosen option. In the date branch it includes
        /// the current date.
        /// </summary>
        private string option;

        /// <summary>
        /// Range1 to Range5 are five label slots. SelectOption clears all five, then fills the
        /// slots its index walk lands on.
        /// </summary>
        private string range1;

        private string range2;

        private string range3;

        private string range4;

        private string range5;

        private string text;

        /// <summary>
        /// Holds one of two resource strings: the constructor and HidePanel set one, and
        /// SelectOption sets the other when an option's flag is on.
        /// </summary>
        private string isPanelVisible;

        /// <summary>
        /// The seven chart-mode flags below start from configured integers, where any nonzero value
        /// means true. SelectOption changes them together, and Analyze and ShowPointDetail branch
        /// on them.
        /// </summary>
        private bool isBuy;

        private bool isReview;

        private bool isAvgAmt;

        private bool isAvgBuy;

        private bool isVisit;

        private bool isPVisit;

        private bool isRegedit;

        /// <summary>
        /// Column header texts loaded once from resources. Several share one key: ProHeader,
        /// OpHeader and CoHeader use the same string, and IDHeader and ScHeader use another.
        /// </summary>
        private string proHeader;

        private string opHeader;

        private string idHeader;

        private string starHeader;

        private string scHeader;

        private string coHeader;

        private string dateHeader;

        /// <summary>
        /// The selected store name. Analyze sets it from the chosen keyword item and compares it to
        /// DataRow.StoreName. The export methods put it in the file name, so it starts as an empty
        /// string rather than null.
        /// </summary>
        private string keyword;

        /// <summary>
        /// The selected row. OpenLink takes the URL to open from here, not from its own argument.
        /// </summary>
        private DataRow sstore;

        /// <summary>
        /// Five-entry label lists that SelectOption copies into Range1 to Range5. buyFields,
        /// visitFields, reviewFields and regeditFields are built from the same five resource keys.
        /// </summary>
        public List<string> avgFields;

        public List<string> amountFields;

        public List<string> buyFields;

        public List<string> visitFields;

        public List<string> reviewFields;

        public List<string> regeditFields;

        /// <summary>
        /// Date labels computed once in the constructor, so they reflect the time the view model
        /// was created.
        /// </summary>
        public List<string> dateFields;

        /// <summary>
        /// Builds the SeriesCollection for each chart mode from chartPoints and a keyword.
        /// </summary>
        public SeriesBuilder chartBuilder;

        /// <summary>
        /// Receives clicked chart points in ShowPointDetail, one method per chart mode.
        /// </summary>
        public PointHighlighter excelExporter;

        /// <summary>
        /// Source rows for both charting and the grid. Analyze filters it by StoreName into
        /// DataList and passes it whole to chartBuilder and excelExporter.
        /// </summary>
        public List<DataRow> chartPoints;

        /// <summary>
        /// Sets every field to a usable default before any binding reads it: collections are
        /// created empty, the flags come from configured integers, and the labels come from
        /// resource lookups. dataSource is assigned before chartBuilder and excelExporter are
        /// created, because both are built from it.
        /// </summary>
        public AnalysisViewModel(DataSource d)
        {
            keywordList = new ObservableCollection<SearchFilterItem>();
            seriesCollection = new SeriesCollection();
            dataList = new ObservableCollection<DataRow>();
            grid = new GridView();
            isPanelVisible = ResourceStrings.Get(6204);
            isBuy = AppConfig.GetInt(4496) != 0;
            isReview = AppConfig.GetInt(4500) != 0;
            isAvgAmt = AppConfig.GetInt(4504) != 0;
            isAvgBuy = AppConfig.GetInt(4508) != 0;
            isVisit = AppConfig.GetInt(4512) != 0;
            isPVisit = AppConfig.GetInt(4516) != 0;
            isRegedit = AppConfig.GetInt(4520) != 0;
            // Header texts that share a resource key get identical values here, but each can be
            // reassigned on its own through its property.
            proHeader = ResourceStrings.Get(17361);
            opHeader = ResourceStrings.Get(17361);
            idHeader = ResourceStrings.Get(17368);
            starHeader = ResourceStrings.Get(17373);
            scHeader = ResourceStrings.Get(17368);
            coHeader = ResourceStrings.Get(17361);
            dateHeader = ResourceStrings.Get(14009);
            keyword = "";
            avgFields = new List<string>
            {
                ResourceStrings.Get(17378),
                ResourceStrings.Get(17391),
                ResourceStrings.Get(17404),
                ResourceStrings.Get(17417),
                ResourceStrings.Get(17430)
            };
            amountFields = new List<string>
            {
                ResourceStrings.Get(13835),
                ResourceStrings.Get(17443),
                ResourceStrings.Get(17450),
                ResourceStrings.Get(13754),
                ResourceStrings.Get(17457)
            };
            buyFields = new List<string>
            {
                ResourceStrings.Get(11748),
                ResourceStrings.Get(17373),
                ResourceStrings.Get(17368),
                ResourceStrings.Get(13835),
                ResourceStrings.Get(17443)
            };
            visitFields = new List<string>
            {
                ResourceStrings.Get(11748),
                ResourceStrings.Get(17373),
                ResourceStrings.Get(17368),
                ResourceStrings.Get(13835),
                ResourceStrings.Get(17443)
            };
            reviewFields = new List<string>
            {
                ResourceStrings.Get(11748),
                ResourceStrings.Get(17373),
                ResourceStrings.Get(17368),
                ResourceStrings.Get(13835),
                ResourceStrings.Get(17443)
            };
            regeditFields = new List<string>
            {
                ResourceStrings.Get(11748),
                ResourceStrings.Get(17373),
                ResourceStrings.Get(17368),
                ResourceStrings.Get(13835),
                ResourceStrings.Get(17443)
            };
            // Each entry is today shifted by a configured number of days and formatted with one
            // format string. For example, offsets of -30, -7, -3 and -1 would give dates 30, 7, 3
            // and 1 days back, and the fifth entry is always today.
            dateFields = new List<string>
            {
                DateTime.Now.AddDays(AppConfig.GetInt(4524)).ToString(ResourceStrings.Get(17466)),
                DateTime.Now.AddDays(AppConfig.GetInt(4528)).ToString(ResourceStrings.Get(17466)),
                DateTime.Now.AddDays(AppConfig.GetInt(4532)).ToString(ResourceStrings.Get(17466)),
                DateTime.Now.AddDays(AppConfig.GetInt(4536)).ToString(ResourceStrings.Get(17466)),
                DateTime.Now.ToString(ResourceStrings.Get(17466))
            };
            // Starts empty, so Analyze on a fresh instance yields no rows and charts built from an
            // empty list.
            chartPoints = new List<DataRow>();
            dataSource = d;
            chartBuilder = new SeriesBuilder(dataSource);
            excelExporter = new PointHighlighter(dataSource);
        }

        /// <summary>
        /// Assigning a new collection replaces the one Analyze restyles. Items are not copied over.
        /// </summary>
        public ObservableCollection<SearchFilterItem> KWList
        {
            get
            {
                return keywordList;
            }
            set
            {
                keywordList = value;
                OnPropertyChanged(ResourceStrings.Get(4574));
            }
        }

        /// <summary>
        /// Each command below is created on first read and cached in its backing field, so a
        /// binding that reads it repeatedly always gets the same RelayCommand instance.
        /// </summary>
        public ICommand AnaCommand
        {
            get
            {
                if (_AnaCommand == null)
                {
                    _AnaCommand = new RelayCommand(new Action<object>(AnaExecute));
                }

                return _AnaCommand;
            }
        }

        public ICommand ViewCommand
        {
            get
            {
                if (_ViewCommand == null)
                {
                    _ViewCommand = new RelayCommand(new Action<object>(ViewExecute));
                }

                return _ViewCommand;
            }
        }

        public ICommand IsBuyCommand
        {
            get
            {
                if (_IsBuyCommand == null)
                {
                    _IsBuyCommand = new RelayCommand(new Action<object>(IsBuyExecute));
                }

                return _IsBuyCommand;
            }
        }

        public ICommand IsReviewCommand
        {
            get
            {
                if (_IsReviewCommand == null)
                {
                    _IsReviewCommand = new RelayCommand(new Action<object>(IsReviewExecute));
                }

                return _IsReviewCommand;
            }
        }

        public ICommand IsAvgAmtCommand
        {
            get
            {
                if (_IsAvgAmtCommand == null)
                {
                    _IsAvgAmtCommand = new RelayCommand(new Action<object>(IsAvgAmtExecute));
                }

                return _IsAvgAmtCommand;
            }
        }

        public ICommand IsAvgBuyCommand
        {
            get
            {
                if (_IsAvgBuyCommand == null)
                {
                    _IsAvgBuyCommand = new RelayCommand(new Action<object>(IsAvgBuyExecute));
                }

                return _IsAvgBuyCommand;
            }
        }

        public ICommand IsVisitCommand
        {
            get
            {
                if (_IsVisitCommand == null)
                {
                    _IsVisitCommand = new RelayCommand(new Action<object>(IsVisitExecute));
                }

                return _IsVisitCommand;
            }
        }

        public ICommand IsPVisitCommand
        {
            get
            {
                if (_IsPVisitCommand == null)
                {
                    _IsPVisitCommand = new RelayCommand(new Action<object>(IsPVisitExecute));
                }

                return _IsPVisitCommand;
            }
        }

        public ICommand IsRegeditCommand
        {
            get
            {
                if (_IsRegeditCommand == null)
                {
                    _IsRegeditCommand = new RelayCommand(new Action<object>(IsRegeditExecute));
                }

                return _IsRegeditCommand;
            }
        }

        public ICommand SaveExcelCommand
        {
            get
            {
                if (_SaveExcelCommand == null)
                {
                    _SaveExcelCommand = new RelayCommand(new Action<object>(SaveExcelExecute));
                }

                return _SaveExcelCommand;
            }
        }

        public ICommand VisibleCommand
        {
            get
            {
                if (_VisibleCommand == null)
                {
                    _VisibleCommand = new RelayCommand(new Action<object>(VisibleExecute));
                }

                return _VisibleCommand;
            }
        }

        public ICommand FilterCommand
        {
            get
            {
                if (_FilterCommand == null)
                {
                    _FilterCommand = new RelayCommand(new Action<object>(FilterExecute));
                }

                return _FilterCommand;
            }
        }

        public ICommand DoubleClickCommand
        {
            get
            {
                if (_DoubleClickCommand == null)
                {
                    _DoubleClickCommand = new RelayCommand(new Action<object>(DoubleClickExecute));
                }

                return _DoubleClickCommand;
            }
        }

        /// <summary>
        /// The setter stores the value and then calls Set with a name looked up in ResourceStrings.
        /// Most properties below follow this pattern, while KWList, DataList and gridView call
        /// OnPropertyChanged instead.
        /// </summary>
        public SeriesCollection SeriesCollection
        {
            get
            {
                return seriesCollection;
            }
            set
            {
                seriesCollection = value;
                Set(ResourceStrings.Get(16025));
            }
        }

        /// <summary>
        /// Analyze adds into the existing collection, so replacing it here detaches it from later
        /// Analyze runs until the new one is in place.
        /// </summary>
        public ObservableCollection<DataRow> DataList
        {
            get
            {
                return dataList;
            }
            set
            {
                dataList = value;
                OnPropertyChanged(ResourceStrings.Get(16058));
            }
        }

        public GridView gridView
        {
            get
            {
                return grid;
            }
            set
            {
                grid = value;
                OnPropertyChanged(ResourceStrings.Get(16075));
            }
        }

        public string[] Labels
        {
            get
            {
                return labels;
            }
            set
            {
                labels = value;
                Set(ResourceStrings.Get(16092));
            }
        }

        public string Option
        {
            get
            {
                return option;
            }
            set
            {
                option = value;
                Set(ResourceStrings.Get(16105));
            }
        }

        /// <summary>
        /// Written only by SelectOption, which empties all five slots before filling them again.
        /// </summary>
        public string Range1
        {
            get
            {
                return range1;
            }
            set
            {
                range1 = value;
                Set(ResourceStrings.Get(16118));
            }
        }

        public string Range2
        {
            get
            {
                return range2;
            }
            set
            {
                range2 = value;
                Set(ResourceStrings.Get(16131));
            }
        }

        public string Range3
        {
            get
            {
                return range3;
            }
            set
            {
                range3 = value;
                Set(ResourceStrings.Get(16144));
            }
        }

        public string Range4
        {
            get
            {
                return range4;
            }
            set
            {
                range4 = value;
                Set(ResourceStrings.Get(16157));
            }
        }

        public string Range5
        {
            get
            {
                return range5;
            }
            set
            {
                range5 = value;
                Set(ResourceStrings.Get(16170));
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                Set(ResourceStrings.Get(16183));
            }
        }

        public string IsPanelVisible
        {
            get
            {
                return isPanelVisible;
            }
            set
            {
                isPanelVisible = value;
                Set(ResourceStrings.Get(16192));
            }
        }

        public bool IsBuy
        {
            get
            {
                return isBuy;
            }
            set
            {
                isBuy = value;
                Set(ResourceStrings.Get(16221));
            }
        }

        public bool IsReview
        {
            get
            {
                return isReview;
            }
            set
            {
                isReview = value;
                Set(ResourceStrings.Get(16232));
            }
        }

        public bool IsAvgAmt
        {
            get
            {
                return isAvgAmt;
            }
            set
            {
                isAvgAmt = value;
                Set(ResourceStrings.Get(16249));
            }
        }

        public bool IsAvgBuy
        {
            get
            {
                return isAvgBuy;
            }
            set
            {
                isAvgBuy = value;
                Set(ResourceStrings.Get(16266));
            }
        }

        public bool IsVisit
        {
            get
            {
                return isVisit;
            }
            set
            {
                isVisit = value;
                Set(ResourceStrings.Get(16283));
            }
        }

        public bool IsPVisit
        {
            get
            {
                return isPVisit;
            }
            set
            {
                isPVisit = value;
                Set(ResourceStrings.Get(16298));
            }
        }

        public bool IsRegedit
        {
            get
            {
                return isRegedit;
            }
            set
            {
                isRegedit = value;
                Set(ResourceStrings.Get(16315));
            }
        }

        public string ProHeader
        {
            get
            {
                return proHeader;
            }
            set
            {
                proHeader = value;
                Set(ResourceStrings.Get(16334));
            }
        }

        public string OpHeader
        {
            get
            {
                return opHeader;
            }
            set
            {
                opHeader = value;
                Set(ResourceStrings.Get(16353));
            }
        }

        public string IDHeader
        {
            get
            {
                return idHeader;
            }
            set
            {
                idHeader = value;
                Set(ResourceStrings.Get(16370));
            }
        }

        public string StarHeader
        {
            get
            {
                return starHeader;
            }
            set
            {
                starHeader = value;
                Set(ResourceStrings.Get(16387));
            }
        }

        public string ScHeader
        {
            get
            {
                return scHeader;
            }
            set
            {
                scHeader = value;
                Set(ResourceStrings.Get(16408));
            }
        }

        public string CoHeader
        {
            get
            {
                return coHeader;
            }
            set
            {
                coHeader = value;
                Set(ResourceStrings.Get(16425));
            }
        }

        public string DateHeader
        {
            get
            {
                return dateHeader;
            }
            set
            {
                dateHeader = value;
                Set(ResourceStrings.Get(16442));
            }
        }

        public string Keyword
        {
            get
            {
                return keyword;
            }
            set
            {
                keyword = value;
                Set(ResourceStrings.Get(16463));
            }
        }

        /// <summary>
        /// Read by OpenLink for its URL. OpenLink does nothing useful until this holds a row.
        /// </summary>
        public DataRow Sstore
        {
            get
            {
                return sstore;
            }
            set
            {
                sstore = value;
                Set(ResourceStrings.Get(9826));
            }
        }

        /// <summary>
        /// The page name required by IPageViewModel, taken from ResourceStrings.
        /// </summary>
        public string Name
        {
            get { return ResourceStrings.Get(16478); }
        }

        /// <summary>
        /// Dispatcher.Invoke runs LoadData on the application's UI thread and blocks the caller
        /// until it returns, so Reload can be called from a worker thread. An exception thrown
        /// inside LoadData comes back out of this call.
        /// </summary>
        public void Reload()
        {
            Application.Current.Dispatcher.Invoke(new Action(LoadData));
        }

        /// <summary>
        /// The argument is only checked for null. The address opened is Sstore.Url.
        /// </summary>
        private void OpenLink(object d)
        {
            if (d == null) return;
            try
            {
                // Process.Start hands the URL to the shell. Every exception is caught and dropped,
                // including a null Sstore or an empty URL, so a failed open is silent.
                Process.Start(Sstore.Url);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the same panel value the constructor assigns.
        /// </summary>
        private void HidePanel()
        {
            IsPanelVisible = ResourceStrings.Get(6204);
        }

        /// <summary>
        /// Applies one of seven chart options named by d. The option is recognised by comparing d
        /// to seven resource strings with independent if blocks, so a value matching none of them
        /// only clears the five range labels. In a matching block, if that option's flag is already
        /// on, the panel value changes, Option gets a header, the other six flags all take one
        /// configured value, and the option's field list is laid into the range slots. If the flag
        /// is off, all seven flags take another configured value and the panel value is reset.
        /// </summary>
        private void SelectOption(string d)
        {
            // Starting slot for the label walk, shared by every branch. Only one branch matches,
            // so it is consumed at most once per call.
            int index = AppConfig.GetInt(3792);
            bool flag;
            // Slots are cleared first, so any slot the walk below skips stays empty instead of
            // keeping a label from the previous option.
            Range5 = string.Empty;
            Range4 = string.Empty;
            Range3 = string.Empty;
            Range2 = string.Empty;
            Range1 = string.Empty;

            // The buy option. This branch and the six after it differ only in their resource keys,
            // config keys, which flag they test, which flag they leave untouched, and which field
            // list they use.
            if (d == ResourceStrings.Get(16523))
            {
                // In the on branch, the tested flag is not assigned, so it stays true while the
                // other six are forced to the configured value.
                if (IsBuy)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    Option = ResourceStrings.Get(16530);
                    flag = AppConfig.GetInt(3796) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    // Each field goes to the slot numbered by index, with 0 to 4 mapping to Range1
                    // to Range5, and index then advances by a configured step. With a start of 0
                    // and a step of 2, index runs 0, 2, 4, 6, 8: Range1, Range3 and Range5 get
                    // fields 0, 1 and 2, and fields 3 and 4 fall outside every case and are
                    // dropped.
                    foreach (var field in visitFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3800);
                    }
                }
                else
                {
                    // The off branch sets all seven flags, including IsBuy, to one configured
                    // value.
                    flag = AppConfig.GetInt(3804) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }

            // The review option uses amountFields as its labels.
            if (d == ResourceStrings.Get(16561))
            {
                if (IsReview)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    Option = ResourceStrings.Get(16566);
                    flag = AppConfig.GetInt(3808) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    foreach (var field in amountFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3812);
                    }
                }
                else
                {
                    flag = AppConfig.GetInt(3816) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }

            // The average-amount option uses buyFields, and the flag it leaves untouched is
            // IsAvgAmt.
            if (d == ResourceStrings.Get(16597))
            {
                if (IsAvgAmt)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    flag = AppConfig.GetInt(3820) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsReview = flag;
                    Option = ResourceStrings.Get(16604);
                    foreach (var field in buyFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3824);
                    }
                }
                else
                {
                    flag = AppConfig.GetInt(3828) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }

            // The average-buy option uses avgFields.
            if (d == ResourceStrings.Get(16637))
            {
                if (IsAvgBuy)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    flag = AppConfig.GetInt(3832) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    Option = ResourceStrings.Get(16646);
                    foreach (var field in avgFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3836);
                    }
                }
                else
                {
                    flag = AppConfig.GetInt(3840) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }

            // The visit option uses reviewFields, and the flag it leaves untouched is IsVisit.
            if (d == ResourceStrings.Get(16679))
            {
                if (IsVisit)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    flag = AppConfig.GetInt(3844) != 0;
                    IsPVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    Option = ResourceStrings.Get(16690);
                    foreach (var field in reviewFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3848);
                    }
                }
                else
                {
                    flag = AppConfig.GetInt(3852) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }

            // The PVisit option uses regeditFields.
            if (d == ResourceStrings.Get(16723))
            {
                if (IsPVisit)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    flag = AppConfig.GetInt(3856) != 0;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    Option = ResourceStrings.Get(16736);
                    foreach (var field in regeditFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3860);
                    }
                }
                else
                {
                    flag = AppConfig.GetInt(3864) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }

            // The regedit option uses dateFields, so its labels are the dates computed at
            // construction.
            if (d == ResourceStrings.Get(16769))
            {
                if (IsRegedit)
                {
                    IsPanelVisible = ResourceStrings.Get(6189);
                    flag = AppConfig.GetInt(3868) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    // The header is built from two resource strings with the current date,
                    // formatted with its own format string, placed between them.
                    Option = ResourceStrings.Get(16780) + DateTime.Now.ToString(ResourceStrings.Get(12233)) + ResourceStrings.Get(16813);
                    foreach (var field in dateFields)
                    {
                        switch (index)
                        {
                            case 0:
                                Range1 = field;
                                break;
                            case 1:
                                Range2 = field;
                                break;
                            case 2:
                                Range3 = field;
                                break;
                            case 3:
                                Range4 = field;
                                break;
                            case 4:
                                Range5 = field;
                                break;
                        }

                        index += AppConfig.GetInt(3872);
                    }
                }
                else
                {
                    flag = AppConfig.GetInt(3876) != 0;
                    IsPVisit = flag;
                    IsVisit = flag;
                    IsBuy = flag;
                    IsRegedit = flag;
                    IsAvgBuy = flag;
                    IsAvgAmt = flag;
                    IsReview = flag;
                    IsPanelVisible = ResourceStrings.Get(6204);
                }
            }
        }

        /// <summary>
        /// Runs when a keyword item is chosen. It marks that item in KWList, loads the rows whose
        /// StoreName equals the keyword into DataList, and rebuilds the chart for the active mode.
        /// A null argument returns before any state changes.
        /// </summary>
        private void Analyze(object d)
        {
            if (d == null) return;
            // The cast sits outside any try, so an argument that is not a SearchFilterItem throws
            // InvalidCastException to the caller.
            var customer = (SearchFilterItem)d;
            Text = ResourceStrings.Get(16940);
            Keyword = customer.KW;
            // Every item is restyled on each run. Items whose KW equals Keyword get one style set,
            // and all others get another, so more than one item is marked if several share a KW.
            foreach (var item in KWList)
            {
                if (item.KW == Keyword)
                {
                    item.Background = ResourceStrings.Get(9851);
                    item.Foreground = ResourceStrings.Get(13242);
                    item.FontWeight = ResourceStrings.Get(16945);
                }
                else
                {
                    item.Background = ResourceStrings.Get(3918);
                    item.Foreground = ResourceStrings.Get(3933);
                    item.FontWeight = ResourceStrings.Get(3948);
                }
            }

            // With an empty or null keyword, DataList is left as it was, keeping rows from the
            // previous selection.
            if (!string.IsNullOrEmpty(Keyword))
            {
                // Exact, case-sensitive match on StoreName. For example, rows named "A", "B" and
                // "A" with Keyword "A" give two rows, added in chartPoints order.
                var rows = chartPoints.Where(row => Keyword == row.StoreName).ToList();
                DataList.Clear();
                foreach (var row in rows)
                {
                    DataList.Add(row);
                }
            }

            // Clears the chart before the rebuild, so if building throws, the chart stays empty
            // instead of showing the previous store.
            SeriesCollection = new SeriesCollection();
            try
            {
                SeriesCollection result = new SeriesCollection();
                // Dispatcher.Invoke runs the block on the UI thread and waits for it. An exception
                // thrown inside reaches the surrounding catch, which discards it.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The checks are sequential and each later hit overwrites result, so the last
                    // true flag in this order wins. With IsReview and IsBuy both on, the chart is
                    // BuyGraph's. With no flag on, result stays an empty SeriesCollection.
                    if (IsReview) result = chartBuilder.ReviewGraph(chartPoints, customer.KW);
                    if (IsAvgAmt) result = chartBuilder.AvgSellGraph(chartPoints, customer.KW);
                    if (IsAvgBuy) result = chartBuilder.AvgSellCntGraph(chartPoints, customer.KW);
                    if (IsRegedit) result = chartBuilder.RegitGraph(chartPoints, customer.KW);
                    if (IsVisit) result = chartBuilder.VisitGraph(chartPoints, customer.KW);
                    if (IsPVisit) result = chartBuilder.PVisitGraph(chartPoints, customer.KW);
                    if (IsBuy) result = chartBuilder.BuyGraph(chartPoints, customer.KW);
                    SeriesCollection = result;
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles a click on a chart point. For each mode flag that is on, it sets Text to that
        /// mode's prefix plus the series title and passes the point, chartPoints and Keyword to the
        /// matching excelExporter method.
        /// </summary>
        private void ShowPointDetail(object d)
        {
            try
            {
                if (d == null) return;
                // ChartPoint is the LiveCharts point type, and SeriesView.Title is the title of
                // the series it belongs to. A wrong argument type throws here and is swallowed by
                // the catch below.
                ChartPoint point = (ChartPoint)d;
                string title = point.SeriesView.Title;
                // Unlike Analyze, every true flag runs its own call here, in order, and Text ends
                // up with the prefix of the last true flag.
                if (IsBuy)
                {
                    Text = ResourceStrings.Get(16994) + title;
                    excelExporter.HighlightBuyPoint(point, chartPoints, Keyword);
                }

                if (IsReview)
                {
                    Text = ResourceStrings.Get(17009) + title;
                    excelExporter.HighlightReviewPoint(point, chartPoints, Keyword);
                }

                if (IsAvgAmt)
                {
                    Text = ResourceStrings.Get(17020) + title;
                    excelExporter.HighlightAvgAmtPoint(point, chartPoints, Keyword);
                }

                if (IsAvgBuy)
                {
                    Text = ResourceStrings.Get(17033) + title;
                    excelExporter.HighlightAvgBuyPoint(point, chartPoints, Keyword);
                }

                if (IsVisit)
                {
                    Text = ResourceStrings.Get(17046) + title;
                    excelExporter.HighlightVisitPoint(point, chartPoints, Keyword);
                }

                if (IsPVisit)
                {
                    Text = ResourceStrings.Get(17061) + title;
                    excelExporter.HighlightPVisitPoint(point, chartPoints, Keyword);
                }

                if (IsRegedit)
                {
                    Text = ResourceStrings.Get(17076) + title;
                    // The regedit mode uses HighlightPoint rather than a mode-named method.
                    excelExporter.HighlightPoint(point, chartPoints, Keyword);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the grid rows to a delimited file. It returns at once when AppHost reports busy,
        /// and shows a message instead when DataList has fewer rows than a configured minimum.
        /// </summary>
        public void ExportToExcel()
        {
            if (AppHost.IsBusy(AppConfig.GetInt(4208))) return;
            if (DataList.Count < AppConfig.GetInt(4212))
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(9984), null, null, AppConfig.GetInt(4216));
                return;
            }

            try
            {
                var rows = DataList.ToList();
                // The file name is assembled in an array whose size and slot positions all come
                // from configuration. string.Concat treats a slot never assigned as empty, so an
                // unassigned slot just drops out of the name.
                var parts = new string[AppConfig.GetInt(4360)];
                parts[AppConfig.GetInt(4364)] = ResourceStrings.Get(17087);
                // Keyword with one resource substring removed and surrounding whitespace trimmed.
                // Keyword must not be null here, or this line throws into the catch below.
                parts[AppConfig.GetInt(4368)] = Keyword.Replace(ResourceStrings.Get(5918), string.Empty).Trim();
                parts[AppConfig.GetInt(4372)] = DateTime.Now.ToString(ResourceStrings.Get(10735));
                parts[AppConfig.GetInt(4376)] = ResourceStrings.Get(4716);
                parts[AppConfig.GetInt(4380)] = DataList.Count.ToString();
                parts[AppConfig.GetInt(4384)] = ResourceStrings.Get(10502);
                // The third argument becomes the first line of the file, written before any rows.
                WriteCsv(rows, string.Concat(parts), ResourceStrings.Get(10505));
            }
            catch (Exception ex)
            {
                // Any failure, from building the name through writing, is shown with its full
                // exception text.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Writes l as a first line, then one line per row of d, in list order. e is the base file
        /// name, which gets two resource substrings removed and a resource suffix appended. The
        /// file goes in a special folder, and its FileMode and FileAccess come from configuration,
        /// so whether an existing file is replaced or an error is raised depends on those values.
        /// </summary>
        public void WriteCsv(List<DataRow> d, string e, string l)
        {
            var fileName = e.Replace(ResourceStrings.Get(10622), "").Replace(ResourceStrings.Get(6370), "");
            // Path.Combine joins the folder and the cleaned name first, then the suffix is
            // appended to the whole path.
            var stream = new FileStream(
                Path.Combine(Environment.GetFolderPath((Environment.SpecialFolder)AppConfig.GetInt(4388)), fileName) + ResourceStrings.Get(10625),
                (FileMode)AppConfig.GetInt(4392),
                (FileAccess)AppConfig.GetInt(4396));
            // Encoding.UTF8 makes the writer emit a UTF-8 byte-order mark at the start of the
            // stream.
            var writer = new StreamWriter(stream, Encoding.UTF8);
            // The finally block releases the file handle even if a write throws.
            try
            {
                writer.WriteLine(l);
                var separator = ResourceStrings.Get(5933);
                // Each line is the sixteen values StoreName, Column02 to Column15 and Url, each
                // followed by the separator, then a closing resource string. A null value
                // concatenates as an empty string, so the column count stays fixed.
                foreach (var row in d)
                {
                    string line = string.Empty;
                    line = line + row.StoreName + separator;
                    line = line + row.Column02 + separator;
                    line = line + row.Column03 + separator;
                    line = line + row.Column04 + separator;
                    line = line + row.Column05 + separator;
                    line = line + row.Column06 + separator;
                    line = line + row.Column07 + separator;
                    line = line + row.Column08 + separator;
                    line = line + row.Column09 + separator;
                    line = line + row.Column10 + separator;
                    line = line + row.Column11 + separator;
                    line = line + row.Column12 + separator;
                    line = line + row.Column13 + separator;
                    line = line + row.Column14 + separator;
                    line = line + row.Column15 + separator;
                    line = line + row.Url + separator;
                    line = line + ResourceStrings.Get(5927);
                    writer.WriteLine(line);
                }
            }
            finally
            {
                writer.Close();
                stream.Close();
            }
        }

        /// <summary>
        /// Starts the text-file save on a new thread and stores that thread in AppHost.syncThread.
        /// Nothing happens while AppHost reports busy for the configured key.
        /// </summary>
        public void StartExportThread()
        {
            if (AppHost.IsBusy(AppConfig.GetInt(4400))) return;
            Thread thread = new Thread(new ThreadStart(SaveOnDispatcher));
            // Whether the thread is a background thread comes from configuration. A background
            // thread does not keep the process alive at exit.
            thread.IsBackground = AppConfig.GetInt(4404) != 0;
            AppHost.syncThread = thread;
            // The apartment state must be set before Start, because Thread.SetApartmentState
            // throws once the thread has started, so these two lines must keep this order.
            AppHost.syncThread.SetApartmentState((ApartmentState)AppConfig.GetInt(4408));
            AppHost.syncThread.Start();
        }

        /// <summary>
        /// The command handlers below only forward to the methods that do the work. The seven
        /// option handlers each pass the resource string that SelectOption compares against.
        /// </summary>
        private void AnaExecute(object d) => Analyze(d);

        private void ViewExecute(object d) => ShowPointDetail(d);

        private void IsBuyExecute(object d) => SelectOption(ResourceStrings.Get(16523));

        private void IsReviewExecute(object d) => SelectOption(ResourceStrings.Get(16561));

        private void IsAvgAmtExecute(object d) => SelectOption(ResourceStrings.Get(16597));

        private void IsAvgBuyExecute(object d) => SelectOption(ResourceStrings.Get(16637));

        private void IsVisitExecute(object d) => SelectOption(ResourceStrings.Get(16679));

        private void IsPVisitExecute(object d) => SelectOption(ResourceStrings.Get(16723));

        private void IsRegeditExecute(object d) => SelectOption(ResourceStrings.Get(16769));

        private void SaveExcelExecute(object d) => ExportToExcel();

        private void VisibleExecute(object d) => HidePanel();

        /// <summary>
        /// The filter is applied with a configured integer, not with the command parameter, which
        /// is ignored.
        /// </summary>
        private void FilterExecute(object d) => ApplyFilter(AppConfig.GetInt(4412));

        private void DoubleClickExecute(object d) => OpenLink(d);

        /// <summary>
        /// The same equality test Analyze uses to pick the highlighted keyword item.
        /// </summary>
        private bool MatchesKeyword(SearchFilterItem d) => d.KW == Keyword;

        private void SaveOnDispatcher()
        {
            // The work runs on the UI thread while this worker thread waits for it. A failure
            // there is rethrown here and shown with the full exception text.
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(SaveTextFile));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the UI thread by way of SaveOnDispatcher. When DataList's count equals a
        /// configured value, it shows a message and writes nothing. Otherwise it creates a file
        /// named from a prefix, the cleaned Keyword, a timestamp, the row count and a suffix,
        /// writes one fixed resource string into it, and then shows a completion message.
        /// </summary>
        private void SaveTextFile()
        {
            if (DataList.Count == AppConfig.GetInt(4436))
            {
                AppHost.ShowMessage("", ResourceStrings.Get(17110), null, null, AppConfig.GetInt(4440));
                return;
            }

            // Built the same way as the export name in ExportToExcel, but with a different prefix
            // and suffix, and with no extra extension appended afterwards.
            var parts = new string[AppConfig.GetInt(4444)];
            parts[AppConfig.GetInt(4448)] = ResourceStrings.Get(17139);
            parts[AppConfig.GetInt(4452)] = Keyword.Replace(ResourceStrings.Get(5918), string.Empty).Trim();
            parts[AppConfig.GetInt(4456)] = DateTime.Now.ToString(ResourceStrings.Get(10735));
            parts[AppConfig.GetInt(4460)] = ResourceStrings.Get(4716);
            parts[AppConfig.GetInt(4464)] = DataList.Count.ToString();
            parts[AppConfig.GetInt(4468)] = ResourceStrings.Get(4723);
            var fileName = string.Concat(parts);
            var stream = new FileStream(
                Path.Combine(Environment.GetFolderPath((Environment.SpecialFolder)AppConfig.GetInt(4472)), fileName),
                (FileMode)AppConfig.GetInt(4476),
                (FileAccess)AppConfig.GetInt(4480));
            // Encoding.Default is the system's active code page on .NET Framework, unlike the
            // UTF-8 used by WriteCsv.
            var writer = new StreamWriter(stream, Encoding.Default);
            try
            {
                // Only this resource text is written; the rows of DataList do not go into the
                // file, only their count into its name.
                writer.Write(ResourceStrings.Get(17164));
            }
            finally
            {
                writer.Close();
                stream.Close();
            }

            // Shown only after the file is closed without error. An exception skips it and
            // surfaces through SaveOnDispatcher.
            AppHost.ShowMessage("", ResourceStrings.Get(17320), null, null, AppConfig.GetInt(4492));
        }
    }
}
