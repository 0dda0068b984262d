/*
 * Backs a WPF page that collects competitor store figures for search keywords. The user builds a
 * keyword list by typing, pasting or loading a text file, then picks a sort order, a page range
 * and optional filters. SearchStart starts one background thread that, for each keyword and result
 * page, downloads the mobile shopping search page, reads its embedded JSON product list, and
 * visits each product's store pages for price, delivery counts and visitor numbers. It then
 * filters each row and files it into pages of 50. Rows collect in Allstores, one collection per
 * page; PageList holds the pager buttons, and ChagePage points SearchItem, the grid source, at one
 * of those collections. SearchStop aborts the worker and its status blinker, and ExcelCommand and
 * LogSave write the shown page and the log to the desktop.
 */
using 경쟁사분석기.Helper;
using 경쟁사분석기.Model;
using 경쟁사분석기.Properties;
using 경쟁사분석기.Utils;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Color = System.Windows.Media.Color;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace 경쟁사분석기.ViewModels
{
    /// <summary>
    /// View model for one page of the main window; the UI commands and the single search thread
    /// kept in Module_Main.Tab1_thr share all of its instance state, and the worker changes bound
    /// collections only through the main window's dispatcher.
    /// </summary>
    public class OnlineMainViewModel : ObservableObject, IPageViewModel
    {
        #region Extract Library
        /// <summary>
        /// Background thread running BlinkStateColor, which blinks the status colour. SearchStop
        /// aborts it together with the search thread.
        /// </summary>
        Thread blinkThread;
        /// <summary>
        /// Lock for AddLog. LogMessageText itself is replaced on every append.
        /// </summary>
        readonly object LogLock = new object();
        /// <summary>
        /// Header set passed to the second store-page request and to the store-status and
        /// channel-view requests; nothing in this class adds entries to it, so those calls get an
        /// empty dictionary.
        /// </summary>
        Dictionary<string, string> DIC_HEADER = new Dictionary<string, string>();

        #endregion

        #region Property 

        #region Filter

        /// <summary>
        /// Company-name filter text; when CnameChecked is set, a row is kept only if its
        /// CompanyName contains this text after trimming, so an empty text keeps every row.
        /// </summary>
        public string FilterCompanyName
        {
            get;
            set;
        } = "";

        /// <summary>
        /// Numeric filter thresholds are kept as text for binding. SearchStart parses each with
        /// int.Parse only when its checkbox is set, and any non-number stops the start with a
        /// message before a thread is created.
        /// </summary>
        public string FilterSaleCount
        {
            get;
            set;
        } = "0";

        public string FilterReviewCount
        {
            get;
            set;
        } = "0";

        public string FilterAvgSales
        {
            get;
            set;
        } = "0";

        public string FilterAvgPrice
        {
            get;
            set;
        } = "0";

        public string FilterDayPeople
        {
            get;
            set;
        } = "0";

        /// <summary>
        /// Parsed when ExtencelVistChecked is set, so a non-number here also blocks the search
        /// start.
        /// </summary>
        public string FilterExpectedJoinCount
        {
            get;
            set;
        } = "0";

        /// <summary>
        /// Defaults to the current year and month; SearchStart reads it with DateTime.Parse, so a
        /// year-month value compares as the first day of that month.
        /// </summary>
        public string FilterRegDate
        {
            get;
            set;
        } = DateTime.Now.ToString("yyyy-MM");

        /// <summary>
        /// FilterOpen sets this to "Visible" together with Height "70" while the filter panel is
        /// open, and back to "Hidden" and "0" when it closes.
        /// </summary>
        private string _Visible2 = "Hidden";
        public string Visible2
        {
            get
            {
                return _Visible2;
            }
            set
            {
                _Visible2 = value;
                OnPropertyChanged("Visible2");
            }
        }

        private String _Height = "0";
        public String Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// Checkbox flags that turn on one filter each; each works with its Filter text value and
        /// its UpDown arrow, and the filters are read only while the filter button text is not
        /// "필터적용".
        /// </summary>
        private bool _CnameChecked = false;
        public bool CnameChecked
        {
            get
            {
                return _CnameChecked;
            }
            set
            {
                _CnameChecked = value;
                OnPropertyChanged("CnameChecked");
            }
        }

        private string _Visible1 = "Hidden";
        public string Visible1
        {
            get
            {
                return _Visible1;
            }
            set
            {
                _Visible1 = value;
                OnPropertyChanged("Visible1");
            }
        }

        /// <summary>
        /// Enables the purchase-count filter, which compares the raw purchase count text against
        /// FilterSaleCount in the direction given by SaleCountUpDown.
        /// </summary>
        private bool _SaleCountChecked = false;
        public bool SaleCountChecked
        {
            get
            {
                return _SaleCountChecked;
            }
            set
            {
                _SaleCountChecked = value;
                OnPropertyChanged("SaleCountChecked");
            }
        }

        private bool _ReviewCountChecked = false;
        public bool ReviewCountChecked
        {
            get
            {
                return _ReviewCountChecked;
            }
            set
            {
                _ReviewCountChecked = value;
                OnPropertyChanged("ReviewCountChecked");
            }
        }

        private bool _AvgSaleChecked = false;
        public bool AvgSaleChecked
        {
            get
            {
                return _AvgSaleChecked;
            }
            set
            {
                _AvgSaleChecked = value;
                OnPropertyChanged("AvgSaleChecked");
            }
        }

        /// <summary>
        /// Enables the filter on the estimated sales amount (unit price times average delivery
        /// count), compared against FilterAvgPrice using FilterAvgPriceUpDown.
        /// </summary>
        private bool _AvgTotlaSaleCheked = false;
        public bool AvgTotlaSaleCheked
        {
            get
            {
                return _AvgTotlaSaleCheked;
            }
            set
            {
                _AvgTotlaSaleCheked = value;
                OnPropertyChanged("AvgTotlaSaleCheked");
            }
        }

        /// <summary>
        /// Enables the filter on today's visitor count, compared against FilterDayPeople using
        /// FilterDayPeopleUpDown.
        /// </summary>
        private bool _DayVistChecked = false;
        public bool DayVistChecked
        {
            get
            {
                return _DayVistChecked;
            }
            set
            {
                _DayVistChecked = value;
                OnPropertyChanged("DayVistChecked");
            }
        }

        private bool _ExtencelVistChecked = false;
        public bool ExtencelVistChecked
        {
            get
            {
                return _ExtencelVistChecked;
            }
            set
            {
                _ExtencelVistChecked = value;
                OnPropertyChanged("ExtencelVistChecked");
            }
        }

        /// <summary>
        /// Enables the registration month filter, compared against FilterRegDate using
        /// FilterRegDateUpDown.
        /// </summary>
        private bool _RegDateChecked = false;
        public bool RegDateChecked
        {
            get
            {
                return _RegDateChecked;
            }
            set
            {
                _RegDateChecked = value;
                OnPropertyChanged("RegDateChecked");
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// One collection per result page of 50 rows, indexed by page number minus one. SearchStart
        /// replaces the list, and the worker appends to it only inside dispatcher calls, so the UI
        /// thread and worker never touch it at the same time.
        /// </summary>
        public List<ObservableCollection<StoreData>> Allstores = new List<ObservableCollection<StoreData>>();
        /// <summary>
        /// Pager buttons in a fixed layout: index 0 is "◀◀", index 1 is "◀", then up to five
        /// numbered pages, then "▶" and "▶▶" as the last two. The first number sits at index 2 and
        /// the last at Count-3, and the current page is the one whose BackColor is "#2ca052".
        /// </summary>
        ObservableCollection<Page> _PageList = new ObservableCollection<Page>();
        public ObservableCollection<Page> PageList
        {
            get { return _PageList; }
            set
            {
                _PageList = value;
                OnPropertyChanged("PageList");
            }
        }

        /// <summary>
        /// The rows the grid shows. ChagePage and the worker replace it with one of the Allstores
        /// collections, and ExcelCommand exports only its contents.
        /// </summary>
        private ObservableCollection<StoreData> _SearchItem = new ObservableCollection<StoreData>();
        public ObservableCollection<StoreData> SearchItem
        {
            get { return _SearchItem; }
            set
            {
                _SearchItem = value;
                OnPropertyChanged("SearchItem");
            }
        }

        /// <summary>
        /// Keywords to search, each with a running number, a check flag and a State text that the
        /// worker sets to "진행" while a keyword runs and "O" when it ends.
        /// </summary>
        ObservableCollection<KeyWordData> _KeyWordList = new ObservableCollection<KeyWordData>();
        public ObservableCollection<KeyWordData> KeyWordList
        {
            get { return _KeyWordList; }
            set
            {
                _KeyWordList = value;
                OnPropertyChanged("KeyWordList");
            }
        }

        #region Option

        /// <summary>
        /// SearchStart maps SelectedFilterOption to the sort parameter of the search request; an
        /// option text not in its list leaves the parameter empty.
        /// </summary>
        private SearchFilterOption _SearchFilterData = new SearchFilterOption();
        public SearchFilterOption SearchFilterData
        {
            get { return _SearchFilterData; }
            set
            {
                _SearchFilterData = value;
                OnPropertyChanged("SearchFilterData");
            }
        }

        private MultiOption _SearchMultiOptionData = new MultiOption();
        public MultiOption SearchMultiOptionData
        {
            get { return _SearchMultiOptionData; }
            set
            {
                _SearchMultiOptionData = value;
                OnPropertyChanged("SearchMultiOptionData");
            }
        }


        /// <summary>
        /// Start and end page texts; the end page is parsed once at start, and the start page is
        /// parsed again for each keyword, so each keyword covers the same range.
        /// </summary>
        private SearchPageOption _SearchPageData = new SearchPageOption();
        public SearchPageOption SearchPageData
        {
            get { return _SearchPageData; }
            set
            {
                _SearchPageData = value;
                OnPropertyChanged("SearchPageData");
            }
        }

        #endregion

        #region Log

        /// <summary>
        /// Whole log as one string; AddLog appends a timestamped entry ending in a carriage return,
        /// and LogSave writes it out unchanged.
        /// </summary>
        private string _LogMessageText = string.Empty;
        public string LogMessageText
        {
            get
            {
                return _LogMessageText;
            }
            set
            {
                _LogMessageText = value;
                OnPropertyChanged("LogMessageText");
            }
        }

        private System.Windows.Media.Color _ItemTextColor = Color.FromRgb(255, 255, 255);
        public System.Windows.Media.Color ItemTextColor
        {
            get
            {
                return _ItemTextColor;
            }
            set
            {
                _ItemTextColor = value;
                OnPropertyChanged("ItemTextColor");
            }
        }


        #endregion

        /// <summary>
        /// Scroll hint for the view; the worker first sets it to the current page index inside the
        /// dispatcher call and then to the new row's index in SearchItem.
        /// </summary>
        private int _AutoScrool = -1;
        public int AutoScrool
        {
            get
            {
                return _AutoScrool;
            }
            set
            {
                _AutoScrool = value;
                OnPropertyChanged("AutoScrool");
            }
        }

        /// <summary>
        /// Status colour toggled between two values every 800 ms by BlinkStateColor during a
        /// search; nothing in this class restores it when the search stops.
        /// </summary>
        private string _StateColor = "#83a8fb";
        public string StateColor
        {
            get
            {
                return _StateColor;
            }
            set
            {
                _StateColor = value;
                OnPropertyChanged("StateColor");
            }
        }

        /// <summary>
        /// Status text set to a searching message at the top of every page request and to a stopped
        /// message by SearchStop.
        /// </summary>
        private string _SearchStateText = "검색작업 시작전";
        public string SearchStateText
        {
            get { return _SearchStateText; }
            set
            {
                _SearchStateText = value;
                OnPropertyChanged("SearchStateText");
            }
        }

        private string _StartPage = "1";
        public string StartPage
        {
            get
            {
                return _StartPage;
            }
            set
            {
                _StartPage = value;
                OnPropertyChanged("StartPage");
            }
        }

        private string _EndPage = "10";
        public string EndPage
        {
            get
            {
                return _EndPage;
            }
            set
            {
                _EndPage = value;
                OnPropertyChanged("EndPage");
            }
        }


        /// <summary>
        /// Open/closed state of the filter panel toggle; FilterOpen reads it to choose which panel
        /// settings to apply.
        /// </summary>
        private bool _FilterPanelOpenState = false;
        public bool FilterPanelOpenState
        {
            get
            {
                return _FilterPanelOpenState;
            }
            set
            {
                _FilterPanelOpenState = value;
                OnPropertyChanged("FilterPanelOpenState");
            }
        }

        #endregion

        #region Call Commands

        ICommand _DoubleClickCommand;
        public ICommand DoubleClickCommand
        {
            get
            {
                // Double-click on a grid row opens the row's URL through GotoLink, which accepts
                // only absolute http or https addresses.
                if (_DoubleClickCommand == null) _DoubleClickCommand = new RelayCommand(p => GotoLink(p));
                return _DoubleClickCommand;
            }
        }

        ICommand _TextFileLoadCommand;
        public ICommand TextFileLoadCommand
        {
            get { if (_TextFileLoadCommand == null) _TextFileLoadCommand = new RelayCommand(param => FileLoad()); return _TextFileLoadCommand; }
        }

        private bool _IsCheckedAllTargetkeyword = false;
        /// <summary>
        /// Setting this checks or unchecks every keyword at once; keywords added later keep their
        /// own flag.
        /// </summary>
        public bool IsCheckedAllTargetkeyword
        {
            get
            {
                return _IsCheckedAllTargetkeyword;
            }
            set
            {
                _IsCheckedAllTargetkeyword = value;
                // Runs before the change notification, so every keyword's flag already matches
                // when the view reacts.
                foreach (KeyWordData lvi in KeyWordList) lvi.IsChecked = _IsCheckedAllTargetkeyword;
                OnPropertyChanged("IsCheckedAllTargetkeyword");
            }
        }

        ICommand _ExcelSaveCommand;
        public ICommand ExcelSaveCommand
        {
            get { if (_ExcelSaveCommand == null) _ExcelSaveCommand = new RelayCommand(param => ExcelCommand()); return _ExcelSaveCommand; }
        }

        ICommand _LogSaveCommand;
        public ICommand LogSaveCommand
        {
            get { if (_LogSaveCommand == null) _LogSaveCommand = new RelayCommand(param => LogSave()); return _LogSaveCommand; }
        }

        #region UpDonwCommands

        /// <summary>
        /// Each UpDown command flips one filter direction arrow between "▼" and "▲".
        /// </summary>
        ICommand _UpDownCommand;
        public ICommand UpDownCommand
        {
            get { if (_UpDownCommand == null) _UpDownCommand = new RelayCommand(param => BtnUpdown()); return _UpDownCommand; }
        }

        ICommand _UpDownCommand2;
        public ICommand UpDownCommand2
        {
            get { if (_UpDownCommand2 == null) _UpDownCommand2 = new RelayCommand(param => BtnUpdown2()); return _UpDownCommand2; }
        }

        ICommand _UpDownCommand3;
        public ICommand UpDownCommand3
        {
            get { if (_UpDownCommand3 == null) _UpDownCommand3 = new RelayCommand(param => BtnUpdown3()); return _UpDownCommand3; }
        }

        ICommand _UpDownCommand4;
        public ICommand UpDownCommand4
        {
            get { if (_UpDownCommand4 == null) _UpDownCommand4 = new RelayCommand(param => BtnUpdown4()); return _UpDownCommand4; }
        }

        ICommand _UpDownCommand5;
        public ICommand UpDownCommand5
        {
            get { if (_UpDownCommand5 == null) _UpDownCommand5 = new RelayCommand(param => BtnUpdown5()); return _UpDownCommand5; }
        }

        ICommand _UpDownCommand6;
        public ICommand UpDownCommand6
        {
            get { if (_UpDownCommand6 == null) _UpDownCommand6 = new RelayCommand(param => BtnUpdown6()); return _UpDownCommand6; }
        }

        ICommand _UpDownCommand7;
        public ICommand UpDownCommand7
        {
            get { if (_UpDownCommand7 == null) _UpDownCommand7 = new RelayCommand(param => BtnUpdown7()); return _UpDownCommand7; }
        }

        ICommand _FilterOpenCommand;
        public ICommand FilterOpenCommand
        {
            get { if (_FilterOpenCommand == null) _FilterOpenCommand = new RelayCommand(param => FilterOpen()); return _FilterOpenCommand; }
        }
        #endregion

        #region Extract Controls

        /// <summary>
        /// The start command returns right away; the search runs on the thread that SearchStart
        /// creates.
        /// </summary>
        ICommand _SearchStartCommand;
        public ICommand SearchStartCommand
        {
            get { if (_SearchStartCommand == null) _SearchStartCommand = new RelayCommand(param => SearchStart()); return _SearchStartCommand; }
        }

        ICommand _SearchStopCommand;
        public ICommand SearchStopCommand
        {
            get { if (_SearchStopCommand == null) _SearchStopCommand = new RelayCommand(param => SearchStop()); return _SearchStopCommand; }
        }
        #endregion

        #region Keyword Actions

        ICommand _KeyWordAddCommand;
        public ICommand KeyWordAddCommand
        {
            get { if (_KeyWordAddCommand == null) _KeyWordAddCommand = new RelayCommand(param => AddKeyWord()); return _KeyWordAddCommand; }
        }

        ICommand _ClipboardKeywordAddCommand;
        public ICommand ClipboardKeywordAddCommand
        {
            get { if (_ClipboardKeywordAddCommand == null) _ClipboardKeywordAddCommand = new RelayCommand(param => ClipboardKeywordAdd()); return _ClipboardKeywordAddCommand; }
        }


        ICommand _SelectKeywordDelCommand;
        public ICommand SelectKeywordDelCommand
        {
            get { if (_SelectKeywordDelCommand == null) _SelectKeywordDelCommand = new RelayCommand(param => SelectDelKeyWord()); return _SelectKeywordDelCommand; }
        }

        ICommand _AllKeyWordDelCommand;
        public ICommand AllKeyWordDelCommand
        {
            get { if (_AllKeyWordDelCommand == null) _AllKeyWordDelCommand = new RelayCommand(param => AllDelKeyWord()); return _AllKeyWordDelCommand; }
        }

        #endregion

        ICommand _OpenURLCommand;
        public ICommand OpenURLCommand
        {
            // Runs OpenURL on the row given as the parameter.
            get { if (_OpenURLCommand == null) _OpenURLCommand = new RelayCommand(param => OpenURL(param)); return _OpenURLCommand; }
        }

        /// <summary>
        /// Pager button clicks pass the clicked Page to ChagePage.
        /// </summary>
        ICommand _ChangeCommand;
        public ICommand ChangeCommand
        {
            get
            {
                if (_ChangeCommand == null) _ChangeCommand = new RelayCommand(p => ChagePage(p));
                return _ChangeCommand;
            }
        }
        #endregion
        #region MyRegion

        /// <summary>
        /// Text box content for one new keyword; AddKeyWord trims it and ClipboardKeywordAdd clears
        /// it after a paste.
        /// </summary>
        private string _KeyWordText = string.Empty;
        public string KeyWordText
        {
            get
            {
                return _KeyWordText;
            }
            set
            {
                _KeyWordText = value;
                OnPropertyChanged("KeyWordText");
            }
        }

        /// <summary>
        /// The button text also acts as the filter mode flag. While it reads anything other than
        /// "필터적용" (panel open), SearchStart parses the thresholds and the per-row filters run.
        /// </summary>
        private string _FileterButtonText = "필터적용";
        public string FileterButtonText
        {
            get
            {
                return _FileterButtonText;
            }
            set
            {
                _FileterButtonText = value;
                OnPropertyChanged("FileterButtonText");
            }
        }

        private double _fromWidth = 0;
        public double fromWidth
        {
            get { return _fromWidth; }
            set
            {
                _fromWidth = value;
                OnPropertyChanged("fromWidth");
            }
        }

        private double _OptionTab = 0;
        public double OptionTab
        {
            get { return _OptionTab; }
            set
            {
                _OptionTab = value;
                OnPropertyChanged("OptionTab");
            }
        }

        /// <summary>
        /// Filter direction arrows. With "▼" a row is dropped when its value is below the
        /// threshold, and rows with no value are kept. With "▲" a row is dropped when its value is
        /// above the threshold, and rows with no value are dropped too. For example, a threshold of
        /// 100 with "▼" drops a row with 80 purchases.
        /// </summary>
        private string _SaleCountUpDown = "▼";
        public string SaleCountUpDown
        {
            get { return _SaleCountUpDown; }
            set
            {
                _SaleCountUpDown = value;
                OnPropertyChanged("SaleCountUpDown");
            }
        }

        private string _FilterReviewCountUpDown = "▼";
        public string FilterReviewCountUpDown
        {
            get { return _FilterReviewCountUpDown; }
            set
            {
                _FilterReviewCountUpDown = value;
                OnPropertyChanged("FilterReviewCountUpDown");
            }
        }

        private string _FilterAvgSalesUpDown = "▼";
        public string FilterAvgSalesUpDown
        {
            get { return _FilterAvgSalesUpDown; }
            set
            {
                _FilterAvgSalesUpDown = value;
                OnPropertyChanged("FilterAvgSalesUpDown");
            }
        }

        private string _FilterAvgPriceUpDown = "▼";
        public string FilterAvgPriceUpDown
        {
            get { return _FilterAvgPriceUpDown; }
            set
            {
                _FilterAvgPriceUpDown = value;
                OnPropertyChanged("FilterAvgPriceUpDown");
            }
        }


        private string _FilterDayPeopleUpDown = "▼";
        public string FilterDayPeopleUpDown
        {
            get { return _FilterDayPeopleUpDown; }
            set
            {
                _FilterDayPeopleUpDown = value;
                OnPropertyChanged("FilterDayPeopleUpDown");
            }
        }

        private string _FilterExpectedJoinCountUpDown = "▼";
        public string FilterExpectedJoinCountUpDown
        {
            get { return _FilterExpectedJoinCountUpDown; }
            set
            {
                _FilterExpectedJoinCountUpDown = value;
                OnPropertyChanged("FilterExpectedJoinCountUpDown");
            }
        }

        private string _FilterRegDateUpDown = "▼";
        public string FilterRegDateUpDown
        {
            get { return _FilterRegDateUpDown; }
            set
            {
                _FilterRegDateUpDown = value;
                OnPropertyChanged("FilterRegDateUpDown");
            }
        }

        #endregion

        #region StoreData
        /// <summary>
        /// Last row added by the worker, set inside the dispatcher call for each new row.
        /// </summary>
        private StoreData _Sstore;
        public StoreData Sstore
        {
            get { return _Sstore; }
            set { _Sstore = value; RaisePropertyChanged("Sstore"); }
        }
        #endregion

        #endregion

        #region Command Action
        private MainWindowViewModel _mainWindowModel;

        /// <summary>
        /// Keeps the owning window's view model; nothing else is set up here, and the collections
        /// start empty from their field initialisers.
        /// </summary>
        public OnlineMainViewModel(MainWindowViewModel mainWindowModel)
        {
            _mainWindowModel = mainWindowModel;
        }

        /// <summary>
        /// Opens a row's URL in the default browser. A null parameter returns at once, and any
        /// exception from the launch is swallowed without a message.
        /// </summary>
        void GotoLink(object p)
        {
            if (p == null) return;
            StoreData d = p as StoreData;
            try
            {
                Uri uri;
                // Rows whose URL was stored as "-" fail the absolute-URI check and open nothing.
                if (Uri.TryCreate(d.URL, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    Process.Start(d.URL);
            }
            catch
            {

            }
        }

        #region
        /// <summary>
        /// Handles a pager click. Number buttons switch pages directly; "◀" and "▶" move one page,
        /// shifting the five-button window when the current page is at its edge; "◀◀" and "▶▶"
        /// rebuild the window at the first or last page. After any move the chosen page's button is
        /// the only one with "#2ca052", and SearchItem points at Allstores at that page number
        /// minus one.
        /// </summary>
        void ChagePage(object p)
        {
            if (p == null) return;
            Page d = p as Page;
            // The "..." button is a separator and does nothing when clicked.
            if (d.IDX == "...") return;

            // While Module_Main.IsWorking(1) returns true the pager ignores clicks.
            if (Module_Main.IsWorking(1)) return;

            // Jump to the first page: the pager is rebuilt with pages 1 up to min(5, LastPage),
            // with page 1 current.
            if (d.IDX == "◀◀")
            {
                // Already at the start when the first numbered button shows 1 and is the current
                // one, so only a message is shown.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                    return;
                }

                // Clears the highlight on every button before removing them, so nothing else that
                // still holds these Page objects shows them as current.
                for (int i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                PageList.Clear();

                Page nPage = new Page();
                nPage.IDX = "◀◀";
                PageList.Add(nPage);

                nPage = new Page();
                nPage.IDX = "◀";
                PageList.Add(nPage);

                // Page 1 is always added; later numbers stop after 5. For example, LastPage 8
                // gives buttons 1 to 5, and LastPage -1 (only one page of results, since LastPage
                // is set only when a second page is created) adds none.
                for (int i = 1; i <= LastPage; i++)
                {
                    nPage = new Page();
                    if (i == 1) nPage.BackColor = "#2ca052"; else
                    {
                        if (i > 5)
                        { break; }
                        nPage.BackColor = "Trasparent";
                    }
                    nPage.IDX = i.ToString();
                    PageList.Add(nPage);
                }

                nPage = new Page();
                nPage.IDX = "▶";
                PageList.Add(nPage);

                nPage = new Page();
                nPage.IDX = "▶▶";
                PageList.Add(nPage);

                // Page 1 always lives in Allstores[0].
                SearchItem = Allstores[0];
                return;
            }
            else if (d.IDX == "▶▶")
            {
                // Already at the end when the last numbered button shows LastPage or more and is
                // the current one.
                if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage && PageList[PageList.Count() - 3].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                    return;
                }

                for (int i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                PageList.Clear();

                Page nPage = new Page();
                nPage.IDX = "◀◀";
                PageList.Add(nPage);

                nPage = new Page();
                nPage.IDX = "◀";
                PageList.Add(nPage);

                // Jump to the last page: numbers run from LastPage-4 to LastPage, skipping any
                // below 1, and the last is made current. For example, LastPage 8 gives buttons 4
                // to 8, with 8 showing Allstores[7]; LastPage 3 gives 1 to 3.
                for (int i = LastPage - 4; i <= LastPage; i++)
                {
                    nPage = new Page();
                    if (i == LastPage) nPage.BackColor = "#2ca052"; else
                    {
                        if (i < 1)
                        { continue; }
                        nPage.BackColor = "Trasparent";
                    }
                    nPage.IDX = i.ToString();
                    PageList.Add(nPage);
                }

                nPage = new Page();
                nPage.IDX = "▶";
                PageList.Add(nPage);

                nPage = new Page();
                nPage.IDX = "▶▶";
                PageList.Add(nPage);

                SearchItem = Allstores[LastPage - 1];
                return;
            }
            else if (d.IDX == "◀")
            {
                // Step back. There are three cases: at page 1 and current, show a message; page 1
                // is visible but not current, move the highlight one button to the left; page 1 is
                // not visible, slide the window left by one.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                    return;
                }
                else if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor != "#2ca052")
                {
                    // Walks from the last numbered button (Count-3) down to index 3. When it meets
                    // the current button it clears it and sets num to 1, and the next lower button
                    // becomes current with num 2. For example, with buttons 1 to 5 and 3 current,
                    // button 3 is cleared and button 2 shows Allstores[1].
                    int num = 0;
                    for (int i = PageList.Count() - 3; i >= 3; i--)
                    {
                        if (PageList[i].BackColor == "#2ca052")
                        {
                            PageList[i].BackColor = "Transparent";
                            num = 1;
                        }
                        else
                        {
                            if (num == 1)
                            {
                                num = 2;
                                PageList[i].BackColor = "#2ca052";
                                SearchItem = Allstores[int.Parse(PageList[i].IDX) - 1];
                            }
                            else
                            {
                                PageList[i].BackColor = "Transparent";
                            }
                        }
                    }

                    // If the current button was at index 3, the walk ends before it can mark one
                    // lower, so the first numbered button (page 1) becomes current here.
                    if (num != 2)
                    {
                        PageList[2].BackColor = "#2ca052";
                        SearchItem = Allstores[0];
                    }

                }
                else
                {
                    // Slides the window left by removing the last numbered button and inserting
                    // the number before the first one at index 2, highlighted. For example,
                    // buttons 3 to 7 become 2 to 6, with 2 current and showing Allstores[1].
                    for (int i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                    PageList.RemoveAt(PageList.Count - 3);

                    Page nPage = new Page();
                    nPage.IDX = (int.Parse(PageList[2].IDX) - 1).ToString();
                    nPage.BackColor = "#2ca052";
                    PageList.Insert(2, nPage);
                    SearchItem = Allstores[int.Parse(nPage.IDX) - 1];
                }
                return;
            }
            else if (d.IDX == "▶")
            {
                // Step forward, the mirror of "◀": at the last page and current, show a message;
                // last page visible but not current, move the highlight right; otherwise slide the
                // window right by one.
                if (int.Parse(PageList[PageList.Count - 3].IDX) >= LastPage && PageList[PageList.Count - 3].BackColor == "#2ca052")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                    return;
                }
                else if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage && PageList[PageList.Count() - 3].BackColor != "#2ca052")
                {
                    // Walks from the first numbered button up to Count-4, which is one short of
                    // the last number. The first plain button after the current one becomes
                    // current. For example, with 4 to 8 showing and 5 current, button 6 shows
                    // Allstores[5].
                    int num = 0;
                    for (int i = 2; i <= PageList.Count() - 4; i++)
                    {
                        if (PageList[i].BackColor == "#2ca052")
                        {
                            num = 1;
                            PageList[i].BackColor = "Transparent";
                        }
                        else
                        {
                            if (num == 1)
                            {
                                num = 2;
                                PageList[i].BackColor = "#2ca052";
                                SearchItem = Allstores[int.Parse(PageList[i].IDX) - 1];
                            }
                            else
                            {
                                PageList[i].BackColor = "Transparent";
                            }
                        }
                    }

                    // When the current button was the second-to-last number, the walk stops before
                    // the last one, so the last numbered button becomes current here.
                    if (num != 2)
                    {
                        PageList[PageList.Count() - 3].BackColor = "#2ca052";
                        SearchItem = Allstores[int.Parse(PageList[PageList.Count() - 3].IDX) - 1];
                    }
                }
                else
                {
                    // Slides the window right by removing the first numbered button and adding the
                    // last number plus one just before "▶". For example, buttons 1 to 5 become 2
                    // to 6, with 6 current and showing Allstores[5].
                    for (int i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                    PageList.RemoveAt(2);

                    Page nPage = new Page();
                    nPage.IDX = (int.Parse(PageList[PageList.Count() - 3].IDX) + 1).ToString();
                    nPage.BackColor = "#2ca052";
                    PageList.Insert(PageList.Count() - 2, nPage);
                    SearchItem = Allstores[int.Parse(nPage.IDX) - 1];
                }
                return;
            }
            else
            {
                // A number button: clear every highlight, mark the clicked one and show its page's
                // rows; the number is parsed with int.Parse, so the text must be a page number.
                for (int i = 0; i < PageList.Count(); i++) PageList[i].BackColor = "Transparent";
                d.BackColor = "#2ca052";
                SearchItem = Allstores[int.Parse(d.IDX) - 1];
            }

            return;
        }
        #endregion

        /// <summary>
        /// Resets the page for a logout. It aborts Module_Main.thr_Work inside a try that ignores
        /// any failure, then empties the keyword list and the shown rows and clears the text fields
        /// and status. Module_Main.Tab1_thr is not aborted here.
        /// </summary>
        public void LogOut()
        {
            try
            {
                Module_Main.thr_Work.Abort();
            }
            catch { }
            if (KeyWordList != null)
                KeyWordList.Clear();

            if (SearchItem != null)
                SearchItem.Clear();


            KeyWordText = string.Empty;
            LogMessageText = string.Empty;
            IsCheckedAllTargetkeyword = false;
            SearchStateText = "검색작업 시작전";
        }

        /// <summary>
        /// Exports to a file only when the shown page has at least one row; any exception while
        /// building the export is written to the console and no message is shown.
        /// </summary>
        public void ExcelCommand()
        {
            if (SearchItem.Count < 1)
            {
                Module_Main.ShowMessageBox(null, "저장할 항목이 없습니다.");
                return;
            }

            try
            {
                // num counts every row in every page of Allstores. The file name then uses num
                // minus one, so 120 collected rows give a name ending "119개", while the file
                // itself holds only the rows of SearchItem.
                int num = 0;
                string str = "[";

                foreach (ObservableCollection<StoreData> _all in Allstores)
                {
                    foreach (StoreData item in _all)
                    {
                        if (str != "[")
                        {
                            str+=",";
                        }
                        str += "{\"name\":\"" + item.KeyWord.ToString() + "\",\"addr\":\"" + item.Rank.ToString()+"\",\"tel\":\"" + item.CompanyName.ToString() + "\",\"hp\":\"" + item.Other.ToString() + "\",\"class\":\"" + item.SaleCount.ToString() + "\",\"reviewcount\":\"" + item.ReviewCount.ToString() + "\",\"avgsales\":\"" + item.AvgSales.ToString() + "\",\"avgpeoplecount\":\"" + item.AvgPepoleCount.ToString() + "\",\"dayjoincount\":\"" + item.DayJoinCount.ToString() + "\",\"expectedjoincount\":\"" + item.ExpectedJoinCount.ToString() + "\",\"oneday\":\"" + item.OneDay.ToString() + "\",\"twoday\":\"" + item.TwoDay.ToString() + "\",\"threeday\":\"" + item.ThreeDay.ToString() + "\",\"fourday\":\"" + item.FourDay.ToString() + "\",\"regdata\":\"" + item.RegData.ToString() + "\",\"url\":\"" + item.URL.ToString() + "\"}";
                        num++;
                    }
                }

                str += "]";
                // The header has 16 columns, while each data row in Excel ends with an extra
                // trailing comma after URL.
                Excel(SearchItem.ToList<StoreData>(), "[N사스토어 경쟁사분석기_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "]추출목록" + (num - 1) + "개", "키워드,순위,상호,비고,구매건수,리뷰수,평균매출,평균판매량,일방문자,예상방문,1일,2일,3일,4일,등록일,URL\n");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }


        }

        /// <summary>
        /// Writes rows as comma-joined text with each value in double quotes, so a "1,234" count
        /// stays one column, using Encoding.Default, which is the system ANSI code page on .NET
        /// Framework. FileMode.Create overwrites a file of the same name.
        /// </summary>
        public void Excel(List<StoreData> infoList, string filename, string columNames)
        {
            // The file goes to the current user's desktop as name plus ".csv". Every "*" and "."
            // is removed from the name first, so the added extension is the only dot.
            FileStream fileStream = new FileStream(System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), filename.Replace("*", "").Replace(".", "")) + ".csv", FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);

            // The header text passed in already ends with a newline, so the first data row starts
            // on its own line.
            streamWriter.Write(columNames);
            foreach (StoreData list in infoList)
            {
                string str = string.Empty;
                str += "\"" + list.KeyWord + "\",";
                str += "\"" + list.Rank + "\",";
                str += "\"" + list.CompanyName + "\",";
                str += "\"" + list.Other + "\",";
                str += "\"" + list.SaleCount + "\",";
                str += "\"" + list.ReviewCount + "\",";
                str += "\"" + list.AvgSales + "\",";
                str += "\"" + list.AvgPepoleCount + "\",";
                str += "\"" + list.DayJoinCount + "\",";
                str += "\"" + list.ExpectedJoinCount + "\",";
                str += "\"" + list.OneDay + "\",";
                str += "\"" + list.TwoDay + "\",";
                str += "\"" + list.ThreeDay + "\",";
                str += "\"" + list.FourDay + "\",";
                str += "\"" + list.RegData + "\",";
                str += "\"" + list.URL + "\",";
                // Every field, the last included, is followed by a comma, so each data row has one
                // more separator than the header has columns.
                str += "\n";

                streamWriter.Write(str);
            }
            streamWriter.Close();
            fileStream.Close();

            AddLog("추출내용을 바탕화면에 저장하였습니다");
        }

        /// <summary>
        /// Writes the whole log to a text file on the desktop; an empty log shows a message and
        /// writes nothing, and a write failure is logged to the debugger and reported in a message
        /// box.
        /// </summary>
        public void LogSave()
        {
            if (LogMessageText == string.Empty)
            {
                Module_Main.ShowMessageBox(null, "저장할 로그내용이 없습니다.");
                return;
            }

            try
            {
                // Uses the 12-hour "hh" format with minutes, so two saves in the same minute, or
                // twelve hours apart, get the same name.
                string fileName = "[ N사스토어 경쟁사분석기_" + DateTime.Now.ToString("yyyyMMddhhmm") + " ] 로그내역.txt";
                string filePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName);
                // AppendText adds to an existing file of that name instead of replacing it, so a
                // second save in the same minute follows the first.
                StreamWriter streamWriter = File.AppendText(filePath);
                streamWriter.WriteLine(LogMessageText);
                streamWriter.Close();
                AddLog("로그파일을 바탕화면에 저장하였습니다.");
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                Module_Main.ShowMessageBox(null, "로그파일을 저장하는데 실패하였습니다.");
            }
        }

        #region Btn Updown Setting
        /// <summary>
        /// Each BtnUpdown method flips one filter's arrow: "▼" becomes "▲" and any other value
        /// becomes "▼". The search reads the arrows for every row, so a flip during a search
        /// changes the filtering of rows that follow.
        /// </summary>
        public void BtnUpdown()
        {
            if (SaleCountUpDown.Equals("▼"))
            {
                SaleCountUpDown = "▲";
            }
            else
            {
                SaleCountUpDown = "▼";
            }
        }

        public void BtnUpdown2()
        {
            if (FilterReviewCountUpDown.Equals("▼"))
            {
                FilterReviewCountUpDown = "▲";
            }
            else
            {
                FilterReviewCountUpDown = "▼";
            }
        }

        public void BtnUpdown3()
        {
            if (FilterAvgSalesUpDown.Equals("▼"))
            {
                FilterAvgSalesUpDown = "▲";
            }
            else
            {
                FilterAvgSalesUpDown = "▼";
            }
        }      
        
        public void BtnUpdown4()
        {
            if (FilterAvgPriceUpDown.Equals("▼"))
            {
                FilterAvgPriceUpDown = "▲";
            }
            else
            {
                FilterAvgPriceUpDown = "▼";
            }
        }      
        
        public void BtnUpdown5()
        {
            if (FilterDayPeopleUpDown.Equals("▼"))
            {
                FilterDayPeopleUpDown = "▲";
            }
            else
            {
                FilterDayPeopleUpDown = "▼";
            }
        }

        public void BtnUpdown6()
        {
            if (FilterExpectedJoinCountUpDown.Equals("▼"))
            {
                FilterExpectedJoinCountUpDown = "▲";
            }
            else
            {
                FilterExpectedJoinCountUpDown = "▼";
            }
        }

        public void BtnUpdown7()
        {
            if (FilterRegDateUpDown.Equals("▼"))
            {
                FilterRegDateUpDown = "▲";
            }
            else
            {
                FilterRegDateUpDown = "▼";
            }
        }

        #endregion

        #endregion

        #region 내부 클레스

        /// <summary>
        /// Fixed name string for IPageViewModel; it does not change with state.
        /// </summary>
        public String Name
        {
            get { return "ExtractPlacePortalViewModel"; }
        }

        #endregion

        #region Common Function including ListView Processing Functions

        /// <summary>
        /// 재판매 메소드 페이지 이동 상세보기
        /// </summary>
        public void OpenURL(object param)
        {
            // Unlike GotoLink, this passes any non-empty URL to Process.Start without a scheme
            // check. A non-StoreData parameter or a launch failure ends in the catch, which shows
            // the failure message.
            StoreData storeData = param as StoreData;

            try
            {
                if (!storeData.URL.Equals(string.Empty))
                {
                    Process.Start(storeData.URL);
                }
            }
            catch
            {
                Module_Main.ShowMessageBox(null, "상세페이지를 여는데 실패하였습니다.");
            }

        }

        /// <summary>
        /// Removes every keyword at once, without a confirmation; an empty list only shows a
        /// message.
        /// </summary>
        public void AllDelKeyWord()
        {
            try
            {
                if (KeyWordList.Count == 0)
                {
                    Module_Main.ShowMessageBox(null, "키워드가 리스트에 존재하지 않습니다.");
                    return;
                }
                KeyWordList.Clear();
            }
            catch
            {
                Module_Main.ShowMessageBox(null, "키워드를 삭제하는데 실패하였습니다.");
            }
        }

        /// <summary>
        /// Several threads can call this, since the worker logs progress. The lock keeps two
        /// appends from reading the same old text, which would drop one entry.
        /// </summary>
        public void AddLog(string Text)
        {
            lock (LogLock)
            {
                // The timestamp uses the 24-hour clock, and entries are separated by a carriage
                // return alone.
                LogMessageText += "[ " + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + " ] " + Text + "\r";
            }
        }

        /// <summary>
        /// Deletes the checked keywords after a Yes/No confirmation; with none checked it shows a
        /// message and changes nothing.
        /// </summary>
        public void SelectDelKeyWord()
        {
            if (!KeyWordList.Any(x => x.IsChecked))
            {
                Module_Main.ShowMessageBox(null, "삭제할 키워드를 선택해주세요.");
            }
            else if (MessageBox.Show(null, "정말로 삭제 하시겠습니까?", "알림", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    // The unchecked keywords are kept and renumbered from 1 in their old order.
                    // For example, keywords numbered 1 to 4 with 2 checked leave three keywords
                    // numbered 1, 2 and 3.
                    var _SelectItem = KeyWordList.Where(s => !s.IsChecked).ToList();
                    KeyWordList.Clear();
                    int num = 1;
                    foreach (KeyWordData item in _SelectItem)
                    {
                        item.Num = num++;
                        KeyWordList.Add(item);
                    }
                }
                catch
                {
                    Module_Main.ShowMessageBox(null, "선택한 키워드를 삭제하는데 실패하였습니다.");
                }
            }

        }




        /// <summary>
        /// Adds one keyword per non-blank clipboard line, without checking for duplicates. It then
        /// clears the text box and always shows a completion message, even when nothing was added.
        /// </summary>
        public void ClipboardKeywordAdd()
        {
            // Splitting on '\r' alone leaves the '\n' of a "\r\n" line break at the start of the
            // next piece; the Trim below removes it.
            string[] keywordList = Clipboard.GetText().Split('\r');

            for (int i = 0; i < keywordList.Length; i++)
            {
                if (!keywordList[i].Trim().Equals(string.Empty))
                {

                    KeyWordData lvi = new KeyWordData();
                    // Dispatcher.Invoke runs synchronously, so each added item is in the list
                    // before the next number is taken from Count. Three pasted lines added to an
                    // empty list get 1, 2 and 3.
                    lvi.Num = KeyWordList.Count + 1;
                    lvi.KeyWord = keywordList[i].Trim();

                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(delegate
                    {
                        KeyWordList.Add(lvi);
                    }));
                }
            }
            KeyWordText = string.Empty;
            Module_Main.ShowMessageBox(null, "붙혀넣기가 완료 되었습니다.");
        }

        /// <summary>
        /// Adds the typed keyword. Blank text and the placeholder "키워드 입력" are rejected with a
        /// message, and a successful add clears the box.
        /// </summary>
        public void AddKeyWord()
        {
            // Both checks use the trimmed text, so spaces around the placeholder still count as no
            // input.
            if (KeyWordText.Trim().Equals(string.Empty) || KeyWordText.Trim().Equals("키워드 입력"))
            {
                Module_Main.ShowMessageBox(null, "키워드를 입력해 주세요.");
            }
            else
            {
                KeyWordData lvi = new KeyWordData();
                lvi.Num = KeyWordList.Count + 1;
                lvi.KeyWord = KeyWordText.Trim();

                Module_Main._MainWindow.Dispatcher.Invoke(new Action(delegate
                {
                    KeyWordList.Add(lvi);
                }));


                KeyWordText = string.Empty;
            }
        }

        /// <summary>
        /// Loads keywords from a .txt or .csv file chosen by the user, reading it as UTF-8. Any
        /// exception while opening or reading shows a message about the file being open or in the
        /// wrong format.
        /// </summary>
        public void FileLoad()
        {
            try
            {
                OpenFileDialog _openFile = new OpenFileDialog();
                // The second pattern in the label has no dot, but the filter part after the bar
                // uses "*.txt;*.csv", which is what the dialog applies.
                _openFile.Filter = "허용파일 (*.txt, *csv)|*.txt;*.csv";
                if (_openFile.ShowDialog() == DialogResult.OK)
                {
                    FileStream fileStream = new FileStream(_openFile.FileName, FileMode.Open, FileAccess.Read);
                    StreamReader streamReader = new StreamReader(fileStream, Encoding.UTF8);
                    string temp = "";
                    ArrayList arrayList = new ArrayList();

                    // Reads every line into memory first and closes the reader before the keyword
                    // list is touched.
                    while (temp != null)
                    {
                        temp = streamReader.ReadLine();
                        if (temp != null) arrayList.Add(temp);
                    }
                    streamReader.Close();

                    foreach (string st1 in arrayList)
                    {
                        // Each non-blank line, trimmed, becomes one keyword as a whole. A CSV line
                        // with several columns keeps its commas inside the keyword text.
                        if (!st1.Split('\n')[0].Trim().Equals(string.Empty))
                        {
                            KeyWordData lvi = new KeyWordData();
                            lvi.Num = KeyWordList.Count + 1;
                            lvi.KeyWord = st1.Split('\n')[0].Trim();

                            Module_Main._MainWindow.Dispatcher.Invoke(new Action(delegate
                            {
                                KeyWordList.Add(lvi);
                            }));
                        }
                    }
                }
            }
            catch
            {
                Module_Main.ShowMessageBox(null, "추가할 키워드 파일이 열려있거나 파일내의 형식이 맞는지 확인해주세요.\r\n\r\n형식은 엑셀기준 A열이 키워드입니다.");
            }
        }

        /// <summary>
        /// Returns false while the search thread exists and is alive, and true when no search is
        /// running.
        /// </summary>
        public bool IsCurrentWorkerIdle()
        {
            if (Module_Main.Tab1_thr != null && Module_Main.Tab1_thr.IsAlive)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Opens or closes the filter panel from FilterPanelOpenState. Opening also sets the button
        /// text to "필터해제", and SearchStart and the worker treat any text other than "필터적용" as
        /// "filters active".
        /// </summary>
        public void FilterOpen()
        {
            if (FilterPanelOpenState)
            {
                FileterButtonText = "필터해제";
                Height = "70";
                Visible2 = "Visible";
            }
            if (!FilterPanelOpenState)
            {
                Height = "0";
                Visible2 = "Hidden";
                FileterButtonText = "필터적용";
            }
        }

        /// <summary>
        /// Highest page number created by the current search. It is assigned only when a page
        /// beyond the first is created, so after a one-page search it stays at its previous value
        /// (-1 on a fresh view model).
        /// </summary>
        int LastPage = -1;
        #endregion

        /// <summary>
        /// Checks preconditions, resets the results and pager, reads sort and filter settings, then
        /// starts the search thread and returns. Every check that fails shows a message and returns
        /// before the thread exists, so a failed start leaves the previous results in place.
        /// </summary>
        public void SearchStart()
        {
            // While Module_Main.IsWorking(1) returns true, the start is ignored without a message.
            if (Module_Main.IsWorking(1)) return;

            if (!IsCurrentWorkerIdle())
            {
                Module_Main.ShowMessageBox(null, "이미 추출 작업이 진행 중입니다.");
                return;
            }

            if (KeyWordList.Count == 0)
            {
                Module_Main.ShowMessageBox(null, "키워드를 추가 후 시작해주세요..");
                return;
            }

            int startpage = 0;
            int lastpage = 0;

            try
            {
                // Both pages are parsed here only for validation; the worker parses the start page
                // again for every keyword.
                startpage = int.Parse(SearchPageData.SelectedStartPageOption.Trim());
                lastpage = int.Parse(SearchPageData.SelectedEndPageOption.Trim());
            }
            catch
            {
                Module_Main.ShowMessageBox(null, "시작페이지나 마지막페이지 설정 부분에 숫자가 아닌 다른 문자가 있습니다. 다시한번 확인해주세요.");
                return;
            }

            // The old rows are cleared in place and the pager and page store are replaced by new
            // collections. The worker later fills page 1 into both the cleared SearchItem and
            // Allstores[0].
            SearchItem.Clear();
            PageList = new ObservableCollection<Page>();
            Allstores = new List<ObservableCollection<StoreData>>();

            // Builds the four navigation buttons first, "◀◀", "◀", "▶", "▶▶"; the worker inserts
            // numbered pages before the last two, which keeps the index-2 and Count-3 layout that
            // ChagePage relies on.
            Page page = new Page();
            page.Visible1 = "Hidden";
            page.Visible2 = "Visible";
            page.Width = "0";
            page.Width1 = "Auto";
            page.Height1 = "Auto";
            page.Path = "/Resources/Ico_fast_arrow_left.png";
            page.IDX = "◀◀";
            PageList.Add(page);

            page = new Page();
            page.IDX = "◀";
            page.Visible1 = "Hidden";
            page.Visible2 = "Visible";
            page.Width = "0";
            page.Width1 = "5";
            page.Height1 = "10";
            page.Path = "/Resources/pager_left_left.png";
            PageList.Add(page);

            page = new Page();
            page.IDX = "▶";
            page.Visible1 = "Hidden";
            page.Visible2 = "Visible";
            page.Width = "0";
            page.Width1 = "5";
            page.Height1 = "10";
            page.Path = "/Resources/pager_left_lright.png";
            PageList.Add(page);

            page = new Page();
            page.IDX = "▶▶";
            page.Visible1 = "Hidden";
            page.Visible2 = "Visible";
            page.Width = "0";
            page.Width1 = "Auto";
            page.Height1 = "Auto";
            page.Path = "/Resources/Ico_fast_arrow_right.png";
            page.border = "1,1,1,1";
            PageList.Add(page);

            // Maps the selected sort label to the request's sort value; labels are compared
            // exactly, so an unlisted label sends an empty sort.
            string SortString = string.Empty;
            if(SearchFilterData.SelectedFilterOption.Equals("N사랭킹순"))
            {
                SortString = "rel";
            }
            if (SearchFilterData.SelectedFilterOption.Equals("낮은가격순"))
            {
                SortString = "price_asc";
            }
            if (SearchFilterData.SelectedFilterOption.Equals("높은가격순"))
            {
                SortString = "price_dsc";
            }
            if (SearchFilterData.SelectedFilterOption.Equals("등록일순"))
            {
                SortString = "date";
            }
            if (SearchFilterData.SelectedFilterOption.Equals("리뷰많은순"))
            {
                SortString = "review";
            }

            string MultiOptionSort = string.Empty;
            if (SearchMultiOptionData.SelectedMultiOption.Equals("인기순"))
            {
                MultiOptionSort = "POPULAR";
            }
            if (SearchMultiOptionData.SelectedMultiOption.Equals("최저가순"))
            {
                MultiOptionSort = "LOW_PRICE";
            }

            // Every keyword is reset to waiting before the thread starts, so keywords finished in
            // an earlier run are searched again.
            foreach (KeyWordData _keyword in KeyWordList)
            {
                _keyword.Visible1 = "Visible";
                _keyword.Visible2 = "Hidden";
                _keyword.State = "대기";
            }



            // Filter thresholds default to 0 and a default DateTime. They are filled only for
            // checked filters, and the worker compares only checked filters, so the defaults are
            // never used.
            string chk_Company = string.Empty;
            int chk_ALL_Sellcnt = 0;
            int chk_Reviewcnt = 0;
            int chk_Averagecnt = 0;
            int chk_one_price = 0;
            int chk_Visitor = 0;
            int chk_Peoplecnt = 0;
            DateTime chk_Regdate = new DateTime();

            // The filter text is read only in filter mode. A non-number in any checked numeric
            // field, or a date that DateTime.Parse rejects, stops the start with a message.
            if (FileterButtonText != "필터적용")
            {
                try
                {
                    if (CnameChecked) chk_Company = FilterCompanyName.Trim();
                    if (SaleCountChecked) chk_ALL_Sellcnt = int.Parse(FilterSaleCount.Trim());
                    if (ReviewCountChecked) chk_Reviewcnt = int.Parse(FilterReviewCount.Trim());
                    if (AvgSaleChecked) chk_Averagecnt = int.Parse(FilterAvgSales.Trim());
                    if (AvgTotlaSaleCheked) chk_one_price = int.Parse(FilterAvgPrice.Trim());
                    if (DayVistChecked) chk_Visitor = int.Parse(FilterDayPeople.Trim());
                    if (ExtencelVistChecked)  chk_Peoplecnt = int.Parse(FilterExpectedJoinCount.Trim());
                }
                catch (Exception)
                {
                     Module_Main.ShowMessageBox(null, "필터 구간중 상호,날짜명을 제외한 항목은 숫자만 입력해주세요.");
                    return;
                }
                try
                {
                    if (RegDateChecked)
                    {
                        chk_Regdate = DateTime.Parse(FilterRegDate.Trim());
                    }
                }
                catch
                {
                    Module_Main.ShowMessageBox(null, "필터 구간중 날짜형식은 [" + DateTime.Now.ToString("yyyy.MM") + "] 형식으로 입력해주세요.");
                    return;
                }
            }

            // The worker thread captures startpage, lastpage, the sort value and the thresholds by
            // reference. It keeps one row counter _cnt across all keywords, so pages fill in order
            // of arrival.
            Module_Main.Tab1_thr = new Thread(() =>
               {
                   int _cnt = 0;
                   // The blinker is started from inside the worker, so Module_Main.Tab1_thr
                   // already holds this thread when BlinkStateColor reads it and the blinker stops
                   // when the worker ends.
                   blinkThread = new Thread(BlinkStateColor);
                   blinkThread.IsBackground = true;
                   blinkThread.Start();

                   // KeyWordList is read by index from this thread, so adding or removing keywords
                   // during a search changes which items are visited.
                   for (int i = 0; i < KeyWordList.Count; i++)
                   {
                       KeyWordList[i].State = "진행";
                       KeyWordList[i].Visible1 = "Hidden";
                       KeyWordList[i].Visible2 = "Visible";
                       // Each keyword restarts at the configured start page, while lastpage keeps
                       // the value parsed before the thread started.
                       startpage = int.Parse(SearchPageData.SelectedStartPageOption.Trim());

                       // Before any row exists, creates page button "1" and its collection on the
                       // UI thread. The check for an existing "1" stops a second copy when a later
                       // keyword also starts with zero rows.
                       if (_cnt == 0)
                       {
                           Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                           {
                               if (!PageList.Any(x => x.IDX == "1"))
                               {
                                   Page nPage = new Page();
                                   nPage.BackColor = "#2ca052";
                                   nPage.IDX = ((_cnt / 50) + 1).ToString();

                                   Allstores.Add(new ObservableCollection<StoreData>());

                                   PageList.Insert(PageList.Count - 2, nPage);
                               }
                           }));
                       }

                       // first counts every product seen for this keyword across its pages, and
                       // NumAD counts ads among them. Both reset for each keyword, so ranks
                       // restart at 1 per keyword and continue across pages.
                       int first = 0;
                       int NumAD = 0;
                       // One pass per result page. The loop ends when startpage passes lastpage,
                       // when the JSON marker is missing, or on an abort. An empty download
                       // repeats the same page.
                       while (true)
                       {
                           try
                           {
                               SearchStateText = "현재 위의 조건에 따라 검색결과를 도출하고 있습니다.";
                               AddLog("[ " + KeyWordList[i].KeyWord + " ] 키워드 " + startpage + "페이지 부터 " + lastpage + "페이지까지 검색을 시작합니다.");

                               // A start page already above the end page ends this keyword at
                               // once, and it is marked "O" after the loop.
                               if (startpage > lastpage)
                               {
                                   break;
                               }

                               // 년후에 2021-09-0808:21 부터 네이버 쇼핑에 대한 스펙이 변경되엇음 따라서 파싱하는 부분을 json에서 html로 변경하여 추출후 다시 json으로 변경하여 파싱하여 코드를 재작성함.

                               // 기본 연결문 https://msearch.shopping.naver.com/search/all?query=인강&sort=rel&viewType=lst&productSet=total&pagingIndex=1

                               Dictionary<string, string> temp_header = new Dictionary<string, string>();
                               temp_header.Add("Accept", "application/json, text/plain, *");
                               temp_header.Add("urlPrefix", "v1");
                               temp_header.Add("logic", "PART");

                               // The keyword is URL-encoded and the page number goes in
                               // pagingIndex. With Accept, urlPrefix and logic as extra headers,
                               // the mobile search page comes back as HTML with the data embedded
                               // in a script.
                               var potalPage_html = WebController.GET("https://msearch.shopping.naver.com/search/all?query=" + HttpUtility.UrlEncode(KeyWordList[i].KeyWord) + "&sort=" + SortString + "&viewType=lst&productSet=total&pagingIndex=" + startpage, Encoding.UTF8, null, temp_header);

                               // N사 실검 변경 보다 확실히 빠르지만... dom객체가 일정하지 않기 때문에 json으로 다시 변환해야됨..

                               if (potalPage_html.Trim().Equals(string.Empty))
                               #region MyRegion
                               {
                                   // An empty response waits 5 seconds and repeats the same page,
                                   // since continue skips the page increment. The progress log at
                                   // the top of the loop is written again on each retry.
                                   Thread.Sleep(5000);
                                   continue;
                               }
                               #endregion
                               else
                               {
                                   #region MyRegion
                                   try
                                   {
                                       // The product data sits in the script tagged __NEXT_DATA__;
                                       // the text between that tag and the next closing script tag
                                       // is kept as JSON.
                                       if (potalPage_html.Contains("<script id=\"__NEXT_DATA__\" type=\"application/json\">"))
                                       {
                                           potalPage_html = potalPage_html.strSplit("<script id=\"__NEXT_DATA__\" type=\"application/json\">")[1].strSplit("</script>")[0];
                                       }
                                       else
                                       {
                                           // If the marker is missing, this keyword ends here.
                                           MessageBox.Show("KEWORD JSON SEARCH  ERROR :: 조회 실패하였습니다.");
                                           break;
                                       }
                                   }
                                   catch
                                   {
                                       MessageBox.Show("KEWORD JSON SPLIT ERROR :: 조회 실패하였습니다.");
                                       // A failure while cutting out the JSON ends the whole
                                       // worker, not just this keyword. The remaining keywords are
                                       // not searched, and the current one stays in "진행".
                                       return;
                                   }
                                   #endregion

                                   // A parse failure here is caught by the outer handler of the
                                   // page loop, which shows it and then tries the same page again.
                                   var newJsonPotalPage_html = JObject.Parse(potalPage_html);

                                   // The search state lives under props.pageProps.initialState; if
                                   // any level is missing, _Root stays an empty object and the
                                   // page yields no products.
                                   JObject _Root = new JObject();
                                   try
                                   {
                                       if (newJsonPotalPage_html["props"] != null)
                                       {
                                           if (newJsonPotalPage_html["props"]["pageProps"] != null)
                                           {
                                               if (newJsonPotalPage_html["props"]["pageProps"]["initialState"] != null)
                                               {
                                                   _Root = JObject.Parse(newJsonPotalPage_html["props"]["pageProps"]["initialState"].ToString());
                                               }
                                           }
                                       }
                                   }
                                   catch (Exception ex)
                                   {
                                       MessageBox.Show(ex.ToString());
                                   }


                                   if (_Root == null)
                                   {
                                       MessageBox.Show("해당 키워드에 대한 스토어를 불러오는데 실패하였습니다.");
                                       return;
                                   }

                                   // The product list is compositeProducts.list inside that state.
                                   // Any failure leaves an empty array, so the page adds no rows
                                   // and the loop moves to the next page.
                                   JArray PotalPage_Class = new JArray();

                                   try
                                   {
                                       if (_Root["compositeProducts"] != null || !_Root["compositeProducts"].ToString().Equals(string.Empty))
                                       {
                                           if (_Root["compositeProducts"]["list"] != null)
                                           {
                                               PotalPage_Class = JArray.Parse(_Root["compositeProducts"]["list"].ToString());
                                           }
                                       }
                                   }
                                   catch
                                   {

                                   }

                                   // Each product entry is handled on its own. An exception while
                                   // processing one is logged and only that product is skipped; an
                                   // abort ends the worker.
                                   for (int Number = 0; Number < PotalPage_Class.Count; Number++)
                                   {
                                       try
                                       {
                                           // Counted before any checks, so products later skipped
                                           // for a missing link or dropped by a filter still take
                                           // up a rank number.
                                           first++;

                                           #region 초기 셋팅

                                           int PeopleCount = 0;
                                           string CompanyName = string.Empty;
                                           string chk_Count = string.Empty;
                                           string chk_Comment = string.Empty;
                                           int AveragePrice = 0;
                                           string Visitor = string.Empty;
                                           string OneDay = string.Empty;
                                           string TwoDay = string.Empty;
                                           string ThreeDay = string.Empty;
                                           string FourDay = string.Empty;
                                           string chk_Goods_type = string.Empty;
                                           string chk_Website = string.Empty;
                                           string EventText = string.Empty;
                                           int chk_onPrice = 0;
                                           StoreData lvi = new StoreData();
                                           #endregion

                                           #region MyRegion
                                           // Entries with mallInfoCache are single-mall products;
                                           // entries without it are bundles offered by several
                                           // sellers.
                                           if (PotalPage_Class[Number]["item"]["mallInfoCache"] != null)
                                           {

                                               // adsrType "SHOPN" marks a store product, whose own
                                               // page is fetched for price, delivery counts and
                                               // visitors. Any other mall gets only a label, name,
                                               // purchase count and review count from the list
                                               // entry.
                                               if (PotalPage_Class[Number]["item"]["mallInfoCache"]["adsrType"].ToString().Equals("SHOPN"))
                                               {
                                                   string Link = string.Empty;

                                                   // The link source decides the label: mallProdMblUrl
                                                   // means a plain store listing, adcrUrl an ad and
                                                   // productMobileUrl a hot deal. With none present the
                                                   // link stays empty and the page requests below use
                                                   // an empty URL.
                                                   if (PotalPage_Class[Number]["item"]["mallProdMblUrl"] != null)
                                                   {
                                                       EventText = "스토어";
                                                       Link = PotalPage_Class[Number]["item"]["mallProdMblUrl"].ToString();
                                                   }
                                                   else if (PotalPage_Class[Number]["item"]["adcrUrl"] != null)
                                                   {
                                                       EventText = "광고(스토어)";
                                                       Link = PotalPage_Class[Number]["item"]["adcrUrl"].ToString();
                                                   }
                                                   else if (PotalPage_Class[Number]["item"]["productMobileUrl"] != null)
                                                   {
                                                       EventText = "핫딜(스토어)";
                                                       Link = PotalPage_Class[Number]["item"]["productMobileUrl"].ToString();
                                                   }

                                                   chk_Website = Link;

                                                   // Drops the membership badge text that can be
                                                   // attached to the mall name.
                                                   CompanyName = PotalPage_Class[Number]["item"]["mallName"].ToString();
                                                   CompanyName = CompanyName.Replace("네이버플러스멤버십", "");

                                                   // purchasingQty overrides purchaseCnt when both are
                                                   // present.
                                                   if (PotalPage_Class[Number]["item"]["purchaseCnt"] != null) chk_Count = PotalPage_Class[Number]["item"]["purchaseCnt"].ToString();
                                                   if (PotalPage_Class[Number]["item"]["purchasingQty"] != null) chk_Count = PotalPage_Class[Number]["item"]["purchasingQty"].ToString();
                                                   if (PotalPage_Class[Number]["item"]["reviewCount"] != null) chk_Comment = PotalPage_Class[Number]["item"]["reviewCount"].ToString();

                                                   //Main
                                                   #region MyRegion

                                                   Dictionary<string, string> temp_header2 = new Dictionary<string, string>();
                                                   // The product page is requested with a mobile
                                                   // browser User-Agent so the mobile page with the
                                                   // embedded state is returned.
                                                   temp_header2.Add("User-Agent", "Mozilla/5.0 (Linux; Android 6.0; Nexus 5 Build/MRA58N) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/74.0.3729.157 Mobile Safari/537.36");

                                                   string get_html = WebController.GET(Link, Encoding.UTF8, "", temp_header2);

                                                   HtmlDocument doc_main = new HtmlDocument();
                                                   doc_main.LoadHtml(get_html);

                                                   JObject productJson = new JObject();
                                                   // When the page has an ld+json block, its offers.url
                                                   // replaces the search link as the row's URL.
                                                   if (doc_main.DocumentNode.SelectSingleNode("//script[@type='application/ld+json']") != null)
                                                   {
                                                       productJson = JObject.Parse(doc_main.DocumentNode.SelectSingleNode("//script[@type='application/ld+json']").InnerHtml);
                                                       chk_Website = productJson["offers"]["url"].ToString();
                                                   }

                                                   // Looks for the script that assigns
                                                   // window.__PRELOADED_STATE__. The first one that
                                                   // parses supplies the price and delivery counts, and
                                                   // the loop then stops. A page with no script nodes
                                                   // makes SelectNodes return null, and the foreach
                                                   // throws into the product's catch.
                                                   foreach (HtmlNode ptr in doc_main.DocumentNode.SelectNodes("//script"))
                                                   {
                                                       if (ptr.InnerText.Contains("window.__PRELOADED_STATE__="))
                                                       {
                                                           try
                                                           {
                                                               productJson = JObject.Parse(ptr.InnerText.Replace("window.__PRELOADED_STATE__=", ""));
                                                               JArray deliverTime = new JArray();

                                                               // productDeliveryLeadTimes is preferred over
                                                               // sellerDeliveryLeadTimes; with neither, the array
                                                               // stays empty and the four day counts stay empty.
                                                               if (productJson["product"]["A"]["productDeliveryLeadTimes"] != null)
                                                               {
                                                                   deliverTime = productJson["product"]["A"]["productDeliveryLeadTimes"] as JArray;
                                                               }
                                                               else if (productJson["product"]["A"]["sellerDeliveryLeadTimes"] != null)
                                                               {
                                                                   deliverTime = productJson["product"]["A"]["sellerDeliveryLeadTimes"] as JArray;
                                                               }

                                                               // discountedSalePrice becomes the unit price used
                                                               // for the sales estimate.
                                                               chk_onPrice = int.Parse(productJson["product"]["A"]["benefitsView"]["discountedSalePrice"].ToString());
                                                               // Each lead-time entry has a range number from "1"
                                                               // to "4" and a count for it. The average is
                                                               // recomputed after every entry, so the value kept is
                                                               // the one for the full set.
                                                               foreach (JToken item in deliverTime)
                                                               {
                                                                   if (item["rangeNumberText"].ToString().Equals("1"))
                                                                   {
                                                                       OneDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   if (item["rangeNumberText"].ToString().Equals("2"))
                                                                   {
                                                                       TwoDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   if (item["rangeNumberText"].ToString().Equals("3"))
                                                                   {
                                                                       ThreeDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   if (item["rangeNumberText"].ToString().Equals("4"))
                                                                   {
                                                                       FourDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   AveragePrice = Data_Averagecnt_calc(OneDay, TwoDay, ThreeDay, FourDay);
                                                               }
                                                               // Leaves the script loop once one preloaded state
                                                               // was read. On an exception the loop continues with
                                                               // the next script instead.
                                                               break;
                                                           }
                                                           catch (ThreadAbortException)
                                                           {
                                                               return;
                                                           }
                                                           catch (Exception)
                                                           {
                                                               // Saves the partial state as an exception file for
                                                               // inspection.
                                                               Module_Main.SaveExceptionMessage(productJson.ToString());
                                                           }
                                                       }
                                                   }


                                                   // The same link is fetched again with the shared
                                                   // header set, and the seller shop number is read
                                                   // from that response.
                                                   string Visit_Cnt = WebController.GET(Link, Encoding.UTF8, "", DIC_HEADER);
                                                   string ourSeller = string.Empty;
                                                   try
                                                   {
                                                       // The number is the text after the "nSellerShopNo"
                                                       // marker up to the next comma. The store status
                                                       // request returns JSON whose htReturnValue.today is
                                                       // today's visitor count.
                                                       ourSeller = Visit_Cnt.strSplit("\"nSellerShopNo\" : ")[1].Split(',')[0].Trim();
                                                       Visit_Cnt = WebController.GET("https://smartstore.naver.com/main/ajax/status?sellerShopNo=" + ourSeller, Encoding.UTF8, null, DIC_HEADER);

                                                       JObject visitJson = JObject.Parse(Visit_Cnt);

                                                       Visitor = visitJson["htReturnValue"]["today"].ToString();
                                                   }
                                                   catch (ThreadAbortException)
                                                   {
                                                       return;
                                                   }
                                                   catch (IndexOutOfRangeException)
                                                   {
                                                       // Falls back to the channel view endpoint, using
                                                       // channelNo from the preloaded state read above; its
                                                       // viewCount becomes the visitor figure. If that
                                                       // fails as well, the log notes that the store needs
                                                       // login or is age-restricted, and Visitor stays
                                                       // empty.
                                                       try
                                                       {
                                                           Visit_Cnt = WebController.GET("https://shopping.naver.com/v1/channels/"+ productJson["product"]["A"]["channel"]["channelNo"].ToString() +"/view", Encoding.UTF8, null, DIC_HEADER);

                                                           JObject visitJson = JObject.Parse(Visit_Cnt);
                                                           Visitor = visitJson["viewCount"].ToString();
                                                       }
                                                       catch
                                                       {
                                                           AddLog(CompanyName + "은(는) 19세 제한 이거나 로그인이 필요한서비스 이므로 정확한 데이터를 불러올 수 없습니다.");
                                                       }
                                                   }
                                                   catch (Exception)
                                                   {
                                                       // Any other failure saves the product page HTML as
                                                       // an exception file, and Visitor stays empty.
                                                       Module_Main.SaveExceptionMessage(get_html.ToString());
                                                   }
                                                   #endregion

                                                   // openDate becomes the registration date text,
                                                   // reformatted below to year and month.
                                                   if (PotalPage_Class[Number]["item"]["openDate"] != null)
                                                   {
                                                       chk_Goods_type = PotalPage_Class[Number]["item"]["openDate"].ToString();
                                                   }
                                               }
                                               else
                                               {
                                                   // Other malls are labelled as an ad when adcrUrl is
                                                   // present, as a hot deal when the collection is
                                                   // "hotdeal", and as other otherwise; no further
                                                   // pages are fetched for them.
                                                   if(PotalPage_Class[Number]["item"]["adcrUrl"] != null)
                                                   {
                                                       EventText = "광고(기타)";
                                                   }
                                                   else if (PotalPage_Class[Number]["item"]["collection"].ToString().Equals("hotdeal"))
                                                   {
                                                       EventText = "핫딜(기타)";
                                                   }
                                                   else
                                                   {
                                                       EventText = "기타";
                                                   }
                                                   CompanyName = PotalPage_Class[Number]["item"]["mallName"].ToString();

                                                   if(PotalPage_Class[Number]["item"]["purchaseCnt"] != null) chk_Count = PotalPage_Class[Number]["item"]["purchaseCnt"].ToString();
                                                   if (PotalPage_Class[Number]["item"]["reviewCount"] != null) chk_Comment = PotalPage_Class[Number]["item"]["reviewCount"].ToString();
                                               }
                                           }
                                           else
                                           {
                                               // Bundle product: the label starts as a bundle and
                                               // is changed below depending on the seller found.
                                               EventText = "묶음(스토어)";

                                               // 여러 내부 사이트 "PotalPage_Class["+Number+"]["item"]["lowMallList"]"
                                               string Link = string.Empty;

                                               if (PotalPage_Class[Number]["item"]["crUrl"] != null)
                                               {
                                                   Link = PotalPage_Class[Number]["item"]["crUrl"].ToString();
                                                   chk_Website = Link;
                                               }

                                               // Without a catalogue link the product is skipped;
                                               // it has already taken a rank number.
                                               if (Link.Equals(string.Empty)) continue;

                                               // The catalogue page is loaded twice. One copy is
                                               // narrowed to the price section to find the first
                                               // seller link; the full copy serves the fallback
                                               // seller-name lookup.
                                               string data_raw = WebController.GET(Link, Encoding.UTF8);
                                               HtmlDocument data = new HtmlDocument();
                                               HtmlDocument nd_mask = new HtmlDocument();

                                               //페이지내 개별 상세보기 ID값을 불러옴
                                               data.LoadHtml(data_raw);
                                               nd_mask.LoadHtml(data_raw);

                                               // A page without a section-price div makes
                                               // SelectSingleNode return null and throws here, so
                                               // the product is logged and skipped.
                                               data.LoadHtml(data.DocumentNode.SelectSingleNode("//div[@id='section-price']").InnerHtml);

                                               // The first anchor whose data-nclick contains "list"
                                               // gives the seller's link and the text used as the
                                               // seller name.
                                               string nd_link = data.DocumentNode.SelectSingleNode("//a[contains(@data-nclick,'list')]").Attributes["href"].Value;
                                               string nd_comp = data.DocumentNode.SelectSingleNode("//a[contains(@data-nclick,'list')]").InnerText.Trim();

                                               // The anchor text can carry a payment badge or a
                                               // shipping-fee note after the name; both are cut off
                                               // so only the name remains.
                                               if (nd_comp.Contains("N사페이")) nd_comp = nd_comp.strSplit("N사페이")[0].Trim();
                                               if (nd_comp.Contains("배송비")) nd_comp = nd_comp.strSplit("배송비")[0].Trim();

                                               // When the anchor shows only the generic "go to
                                               // seller" label, the name is taken from the first
                                               // price-list entry of the full page instead.
                                               if(nd_comp.Equals("판매처 바로가기"))
                                               {
                                                   nd_comp = nd_mask.DocumentNode.SelectSingleNode("//*[@id='section-price']/ul/li[1]/div[1]/div/div[1]/span[1]").InnerText;
                                               }

                                               Dictionary<string, string> temp_header2 = new Dictionary<string, string>();
                                               temp_header2.Add("User-Agent", "Mozilla/5.0 (Linux; Android 6.0; Nexus 5 Build/MRA58N) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/74.0.3729.157 Mobile Safari/537.36");

                                               // The seller page is fetched with the mobile
                                               // User-Agent for the product state and again with
                                               // the shared header set to find a store id.
                                               data_raw = WebController.GET(nd_link, Encoding.UTF8, null,temp_header2, true);
                                               HtmlDocument nd = new HtmlDocument();
                                               nd.LoadHtml(data_raw);
                                               string store_raw = WebController.GET(nd_link, Encoding.UTF8, "", DIC_HEADER, true);

                                               string storeID = string.Empty;
                                               bool goExcept = false;

                                               // A seller shop number gives today's visitors from
                                               // the store status endpoint. goExcept then marks the
                                               // seller as a store whose product state is read
                                               // below.
                                               if (store_raw.Contains("\"nSellerShopNo\" : "))
                                               {
                                                   storeID = store_raw.strSplit("\"nSellerShopNo\" : ")[1].Split(',')[0].Trim();
                                                   store_raw = WebController.GET("https://smartstore.naver.com/main/ajax/status?sellerShopNo=" + storeID, Encoding.UTF8, null, DIC_HEADER);
                                                   JObject visitJson = JObject.Parse(store_raw);
                                                   Visitor = visitJson["htReturnValue"]["today"].ToString();
                                                   goExcept = true; 
                                               }
                                               else if(store_raw.Contains(":{\"storeId\":\""))
                                               {
                                                   // Without a shop number, a "storeId" value is used
                                                   // with the channel view endpoint, and its viewCount
                                                   // becomes the visitor figure.
                                                   storeID = store_raw.strSplit(":{\"storeId\":\"")[1].Split('"')[0].Trim();
                                                   store_raw = WebController.GET("https://shopping.naver.com/v1/channels/"+storeID+"/view", Encoding.UTF8, null, DIC_HEADER);
                                                   JObject visitJson = JObject.Parse(store_raw);
                                                   Visitor = visitJson["viewCount"].ToString();
                                                   goExcept = true;
                                               }
                                               else
                                               {
                                                   // No store id in either form: the seller is treated
                                                   // as an outside mall and its name comes from the
                                                   // catalogue page.
                                                   EventText = "묶음(기타)";
                                                   CompanyName = nd_comp;
                                               }

                                               // This checks adcrUrl on the list entry itself, not
                                               // on its item, and the label becomes a multi-seller
                                               // ad.
                                               if (PotalPage_Class[Number]["adcrUrl"] != null)
                                               {
                                                   EventText = "광고(다중)";
                                               }
                                               // For outside sellers, the lowMallList entries are
                                               // checked for a store channel that can still provide
                                               // a visitor count.
                                               if (!goExcept)
                                               {
                                                   if (PotalPage_Class[Number]["item"]["lowMallList"] != null)
                                                   {
                                                       // Only the first entry that has a chnlType is looked
                                                       // at. The inner break leaves just the switch, and
                                                       // the outer break then ends the loop.
                                                       foreach (JToken item in PotalPage_Class[Number]["item"]["lowMallList"])
                                                       {
                                                           if (item["chnlType"] != null)
                                                           {
                                                               System.Diagnostics.Debug.WriteLine("chnlType::" + item["chnlType"].ToString());
                                                               // For "WINDOW" and "STOREFARM" the label keeps its
                                                               // ad, bundle or hot-deal kind but becomes the store
                                                               // variant. The visitor count comes from the channel
                                                               // view of mallSeq, and CompanyName is not set on
                                                               // this path.
                                                               switch (item["chnlType"].ToString())
                                                               {
                                                                   case "WINDOW":
                                                                   case "STOREFARM":
                                                                       if (EventText.Contains("광고")) EventText = "광고(스토어)";
                                                                       if (EventText.Contains("묶음")) EventText = "묶음(스토어)";
                                                                       if (EventText.Contains("핫딜")) EventText = "핫딜(스토어)";
                                                                       
                                                                       store_raw = WebController.GET("https://shopping.naver.com/v1/channels/" + item["mallSeq"].ToString() + "/view", Encoding.UTF8, null, DIC_HEADER);
                                                                       JObject visitJson = JObject.Parse(store_raw);
                                                                       Visitor = visitJson["viewCount"].ToString();

                                                                       // The status endpoint is also requested for mallSeq,
                                                                       // but its response is not read.
                                                                       WebController.GET("https://smartstore.naver.com/main/ajax/status?sellerShopNo="+ item["mallSeq"].ToString(), Encoding.UTF8, null, DIC_HEADER);
                                                                       
                                                                       break;
                                                               }
                                                               break;
                                                           }
                                                       }

                                                   }
                                               }

                                               // Store sellers: the URL comes from the ld+json
                                               // offers block, and the name, sales, reviews, price,
                                               // registration date and delivery counts come from
                                               // the preloaded state of the seller page.
                                               if (goExcept)
                                               {
                                                   JObject productJson = new JObject();
                                                   // A page without ld+json throws here and the product
                                                   // is logged and skipped.
                                                   productJson = JObject.Parse(nd.DocumentNode.SelectSingleNode("//script[@type='application/ld+json']").InnerHtml);
                                                   chk_Website = productJson["offers"]["url"].ToString();

                                                   foreach (HtmlNode ptr in nd.DocumentNode.SelectNodes("//script"))
                                                   {
                                                       if (ptr.InnerText.Contains("window.__PRELOADED_STATE__="))
                                                       {
                                                           try
                                                           {
                                                               productJson = JObject.Parse(ptr.InnerText.Replace("window.__PRELOADED_STATE__=", ""));
                                                               JArray deliverTime = new JArray();

                                                               // Unlike single-mall products, a bundle's name,
                                                               // cumulative sale count and total review count come
                                                               // from the product state and not from the list
                                                               // entry.
                                                               CompanyName = productJson["product"]["A"]["channel"]["channelName"].ToString();
                                                               chk_Count = productJson["product"]["A"]["saleAmount"]["cumulationSaleCount"].ToString();
                                                               chk_Comment = productJson["product"]["A"]["reviewAmount"]["totalReviewCount"].ToString();

                                                               chk_onPrice = int.Parse(productJson["product"]["A"]["benefitsView"]["discountedSalePrice"].ToString());
                                                               // The display date is preferred, and the product's
                                                               // registration date is used when the display date is
                                                               // absent.
                                                               if (productJson["product"]["A"]["epInfo"]["dispalyDate"] != null) chk_Goods_type = productJson["product"]["A"]["epInfo"]["dispalyDate"].ToString();
                                                               else chk_Goods_type = productJson["product"]["A"]["regDate"].ToString();

                                                               if (productJson["product"]["A"]["productDeliveryLeadTimes"] != null)
                                                               {
                                                                   deliverTime = productJson["product"]["A"]["productDeliveryLeadTimes"] as JArray;
                                                               }
                                                               else if (productJson["product"]["A"]["sellerDeliveryLeadTimes"] != null)
                                                               {
                                                                   deliverTime = productJson["product"]["A"]["sellerDeliveryLeadTimes"] as JArray;
                                                               }

                                                               foreach (JToken item in deliverTime)
                                                               {
                                                                   if (item["rangeNumberText"].ToString().Equals("1"))
                                                                   {
                                                                       OneDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   if (item["rangeNumberText"].ToString().Equals("2"))
                                                                   {
                                                                       TwoDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   if (item["rangeNumberText"].ToString().Equals("3"))
                                                                   {
                                                                       ThreeDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   if (item["rangeNumberText"].ToString().Equals("4"))
                                                                   {
                                                                       FourDay = item["leadTimeCount"].ToString();
                                                                   }
                                                                   AveragePrice = Data_Averagecnt_calc(OneDay, TwoDay, ThreeDay, FourDay);
                                                               }
                                                               break;
                                                           }
                                                           catch (ThreadAbortException)
                                                           {
                                                               return;
                                                           }
                                                           catch (Exception e)
                                                           {
                                                               Module_Main.SaveExceptionMessage(productJson.ToString());
                                                               // A parse failure saves the state as an exception
                                                               // file and also shows the exception in a message
                                                               // box, then tries the next script.
                                                               Module_Main.ShowMessageBox(null, e.ToString());
                                                           }
                                                       }
                                                   }
                                               }
                                           }
                                           #endregion

                                           #region MyRegion
                                           // Non-ad rows get a rank that skips ads. For example,
                                           // after 7 products of which 2 were ads, the next non-ad
                                           // gets rank 5; on a second page the count continues, so
                                           // 40 products with 3 ads on page 1 make the next non-ad
                                           // rank 38. Ranks are formatted with group separators.
                                           if (!EventText.Contains("광고"))
                                           {
                                               for (int j = 0; j < KeyWordList.Count; j++)
                                               {
                                                   // The loop body does not use j, so the rank is the
                                                   // same however many keywords there are.
                                                   lvi.Rank = (first - NumAD).ToString("n0");
                                               }
                                           }
                                           else
                                           {
                                               // Ads count in first but also in NumAD, so they do
                                               // not shift later organic ranks.
                                               NumAD++;
                                               lvi.Rank = "광고";
                                           }
                                           #endregion


                                           #region MyRegion

                                           lvi.CompanyName = CompanyName.Replace("네이버플러스멤버십", string.Empty);
                                           lvi.Other = EventText;

                                           // Counts are parsed with int.Parse and shown with group
                                           // separators, so 1234 shows as "1,234". Text that
                                           // int.Parse rejects throws, and the product is logged
                                           // and skipped. A missing count shows "-".
                                           if (!chk_Count.Equals(string.Empty))
                                           {
                                               lvi.SaleCount = int.Parse(chk_Count).ToString("n0");
                                           }
                                           else
                                           {
                                               lvi.SaleCount = "-";
                                           }

                                           if (!chk_Comment.Equals(string.Empty))
                                           {
                                               lvi.ReviewCount = int.Parse(chk_Comment).ToString("n0");
                                           }
                                           else
                                           {
                                               lvi.ReviewCount = "-";
                                           }

                                           // Sales estimate = unit price × average delivery count.
                                           // For example, price 12000 with average 10 gives
                                           // 120000, stored without separators. AvgSales is set
                                           // only when both are non-zero.
                                           int AvergeMent = 0;

                                           if (chk_onPrice != 0 && AveragePrice != 0)
                                           {
                                               AvergeMent = chk_onPrice * AveragePrice;
                                               lvi.AvgSales = AvergeMent.ToString();
                                           }
                                           if (AveragePrice != 0)
                                           {
                                               lvi.AvgPepoleCount = AveragePrice.ToString("n0");
                                           }
                                           else
                                           {
                                               lvi.AvgPepoleCount = "-";
                                           }


                                           if (!Visitor.Equals(string.Empty))
                                           {
                                               lvi.DayJoinCount = Visitor;
                                           }
                                           else
                                           {
                                               lvi.DayJoinCount = "-";
                                           }

                                           // Expected visitors for the day extend today's count at
                                           // its hourly rate: today + today × (24 − hour) ÷ hour.
                                           // For example, 300 visitors at 15:00 gives 300 + 300 ×
                                           // 9 ÷ 15 = 480. At midnight the divisor is held at 1,
                                           // and text that does not parse counts as 0.
                                           if (!Visitor.Equals(string.Empty))
                                           {
                                               int chk_day = 0;
                                               int hour;
                                               try
                                               {
                                                   chk_day = int.Parse(Visitor.Trim());
                                               }
                                               catch(Exception)
                                               {

                                               }

                                               hour = 24 - DateTime.Now.Hour;
                                               PeopleCount = chk_day + ((chk_day * hour) / Math.Max(DateTime.Now.Hour, 1));
                                           }

                                           // The row keeps the keyword it was found for, so rows
                                           // from several keywords can share a page.
                                           lvi.KeyWord = KeyWordList[i].KeyWord.ToString();
                                           lvi.ExpectedJoinCount = PeopleCount.ToString();

                                           // An empty day count becomes "0", so these columns show
                                           // 0 rather than "-" when the delivery data is missing.
                                           lvi.OneDay = changed_price(OneDay);
                                           lvi.TwoDay = changed_price(TwoDay);
                                           lvi.ThreeDay = changed_price(ThreeDay);
                                           lvi.FourDay = changed_price(FourDay);

                                           // A registration value without a dash is taken as
                                           // digits beginning with a four-digit year and two-digit
                                           // month, rebuilt as "yyyy-MM" before parsing. The row
                                           // shows it as "yyyy.MM". The rebuilt text is also what
                                           // the date filter parses.
                                           if (!chk_Goods_type.Equals(string.Empty))
                                           {
                                               if (!chk_Goods_type.Contains("-"))
                                               {
                                                   chk_Goods_type = chk_Goods_type.Substring(0, 4) + "-" + chk_Goods_type.Substring(4, 2);
                                               }
                                               lvi.RegData = DateTime.Parse(chk_Goods_type).ToString("yyyy.MM");
                                           }
                                           else
                                           {
                                               lvi.RegData = "-";
                                           }

                                           #region NullErrorCatch
                                           // Any text field still empty becomes "-" so the grid
                                           // and export show a placeholder. An empty rank becomes
                                           // the ad label.
                                           if (lvi.KeyWord.Equals(string.Empty))
                                           {
                                               lvi.KeyWord = "-";
                                           }

                                           if (lvi.Rank.Equals(string.Empty))
                                           {
                                               lvi.Rank = "광고";
                                           }

                                           if (lvi.CompanyName.Equals(string.Empty))
                                           {
                                               lvi.CompanyName = "-";
                                           }

                                           if (lvi.Other.Equals(string.Empty))
                                           {
                                               lvi.Other = "-";
                                           }

                                           if (lvi.SaleCount.Equals(string.Empty))
                                           {
                                               lvi.SaleCount = "-";
                                           }

                                           if (lvi.ReviewCount.Equals(string.Empty))
                                           {
                                               lvi.ReviewCount = "-";
                                           }

                                           if (lvi.AvgSales.Equals(string.Empty))
                                           {
                                               lvi.AvgSales = "-";
                                           }

                                           if (lvi.AvgPepoleCount.Equals(string.Empty))
                                           {
                                               lvi.AvgPepoleCount = "-";
                                           }

                                           if (lvi.DayJoinCount.Equals(string.Empty))
                                           {
                                               lvi.DayJoinCount = "-";
                                           }

                                           if (lvi.ExpectedJoinCount.Equals(string.Empty))
                                           {
                                               lvi.ExpectedJoinCount = "-";
                                           }

                                           if (lvi.OneDay.Equals(string.Empty))
                                           {
                                               lvi.OneDay = "-";
                                           }

                                           if (lvi.TwoDay.Equals(string.Empty))
                                           {
                                               lvi.TwoDay = "-";
                                           }

                                           if (lvi.ThreeDay.Equals(string.Empty))
                                           {
                                               lvi.ThreeDay = "-";
                                           }

                                           if (lvi.FourDay.Equals(string.Empty))
                                           {
                                               lvi.FourDay = "-";
                                           }

                                           if (lvi.RegData.Equals(string.Empty))
                                           {
                                               lvi.RegData = "-";
                                           }

                                           // The URL is assigned only after the filters below, so
                                           // this check sees the value the row was created with.
                                           if (lvi.URL.Equals(string.Empty))
                                           {
                                               lvi.URL = "-";
                                           }
                                           #endregion

                                           // The filters run only when the filter button text is
                                           // not "필터적용", the same test SearchStart used to parse
                                           // the thresholds. A dropped row skips the dispatcher
                                           // call, so it is not stored and does not advance the
                                           // page counter.
                                           if (FileterButtonText != "필터적용")
                                           {
                                               if (CnameChecked)
                                               {
                                                   // With the company filter checked, a row whose
                                                   // name does not contain the filter text is dropped.
                                                   if (!lvi.CompanyName.Contains(chk_Company))
                                                       continue;
                                               }

                                               // Compares the raw purchase count. With "▲" a row
                                               // above the threshold is dropped; otherwise a row
                                               // below it is dropped. A row with no count is
                                               // dropped only under "▲". Threshold 50 with "▲"
                                               // drops 60 and keeps 50.
                                               if (SaleCountChecked)
                                               {
                                                   if (!chk_Count.Equals(string.Empty))
                                                   {
                                                       if (SaleCountUpDown.Equals("▲"))
                                                       {
                                                           if (int.Parse(chk_Count) > chk_ALL_Sellcnt)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (chk_ALL_Sellcnt > int.Parse(chk_Count))
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                   }
                                                   else
                                                   {
                                                       if (SaleCountUpDown.Equals("▲"))
                                                       {
                                                           continue;
                                                       }
                                                   }
                                               }

                                               if (ReviewCountChecked)
                                               {
                                                   if (!chk_Comment.Equals(string.Empty))
                                                   {
                                                       if (FilterReviewCountUpDown.Equals("▲"))
                                                       {
                                                           if (int.Parse(chk_Comment) > chk_Reviewcnt)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (chk_Reviewcnt > int.Parse(chk_Comment))
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                   }
                                                   else
                                                   {
                                                       if (FilterReviewCountUpDown.Equals("▲"))
                                                       {
                                                           continue;
                                                       }
                                                   }
                                               }

                                               // The sales filter uses the estimate from above,
                                               // where 0 means "not known". With "▲" an unknown
                                               // estimate drops the row; with "▼" it is kept.
                                               if (AvgTotlaSaleCheked)
                                               {
                                                   if (AvergeMent != 0)
                                                   {
                                                       if (FilterAvgPriceUpDown.Equals("▲"))
                                                       {
                                                           if (AvergeMent > chk_one_price)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (chk_one_price > AvergeMent)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                   }
                                                   else
                                                   {
                                                       if (FilterAvgPriceUpDown.Equals("▲"))
                                                       {
                                                           continue;
                                                       }
                                                   }
                                               }

                                               // The average-delivery filter works the same way on
                                               // AveragePrice against FilterAvgSales.
                                               if (AvgSaleChecked)
                                               {
                                                   if (AveragePrice != 0)
                                                   {
                                                       if (FilterAvgSalesUpDown.Equals("▲"))
                                                       {
                                                           if (AveragePrice > chk_Averagecnt)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (chk_Averagecnt > AveragePrice)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                   }
                                                   else
                                                   {
                                                       if (FilterAvgSalesUpDown.Equals("▲"))
                                                       {
                                                           continue;
                                                       }
                                                   }
                                               }

                                               // Today's visitor text is parsed again here, so a
                                               // non-numeric visitor value throws and the product
                                               // is logged and skipped.
                                               if (DayVistChecked)
                                               {
                                                   if (!Visitor.Equals(string.Empty))
                                                   {
                                                       if (FilterDayPeopleUpDown.Equals("▲"))
                                                       {
                                                           if (int.Parse(Visitor) > chk_Visitor)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (chk_Visitor > int.Parse(Visitor))
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                   }
                                                   else
                                                   {
                                                       if (FilterDayPeopleUpDown.Equals("▲"))
                                                       {
                                                           continue;
                                                       }
                                                   }
                                               }

                                               // Compares the registration date with the month
                                               // start from FilterRegDate. With "▼" and a threshold
                                               // month, any product registered before that month is
                                               // dropped.
                                               if (RegDateChecked)
                                               {
                                                   if (!chk_Goods_type.Equals(string.Empty))
                                                   {
                                                       if (FilterRegDateUpDown.Equals("▲"))
                                                       {
                                                           if (DateTime.Parse(chk_Goods_type) > chk_Regdate)
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (chk_Regdate > DateTime.Parse(chk_Goods_type))
                                                           {
                                                               continue;
                                                           }
                                                       }
                                                   }
                                                   else
                                                   {
                                                       if (FilterRegDateUpDown.Equals("▲"))
                                                       {
                                                           continue;
                                                       }
                                                   }
                                               }
                                           }

                                           //필터

                                           if (chk_Website.Equals(string.Empty))
                                           {
                                               // A product with no URL from any source gets "-",
                                               // which GotoLink then declines to open.
                                               lvi.URL = "-";
                                           }
                                           else
                                           {
                                               lvi.URL = chk_Website.ToString();
                                           }
                                           #endregion

                                           // Row storage runs on the UI thread so the bound
                                           // collections change there. _cnt decides the page: rows
                                           // 0 to 49 go to page 1, 50 to 99 to page 2, and so on.
                                           Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                                           {
                                               // Page 1 rows are added to the shown list as well,
                                               // since at that point SearchItem is the collection
                                               // cleared at start and not Allstores[0].
                                               if (_cnt / 50 == 0) SearchItem.Add(lvi);

                                               // The first row of a new page creates its collection
                                               // and a highlighted button, records the page number
                                               // in LastPage, and switches the display to that
                                               // page. For example, row 50 (the 51st) creates page
                                               // 2.
                                               if (_cnt / 50 >= Allstores.Count)
                                               {
                                                   Allstores.Add(new ObservableCollection<StoreData>());
                                                   Page nPage = new Page();
                                                   nPage.IDX = ((_cnt / 50) + 1).ToString();
                                                   nPage.BackColor = "#2ca052";
                                                   LastPage = (_cnt / 50) + 1;
                                                   // Up to five numbered buttons are simply added
                                                   // before "▶". From page 6 on, the leftmost number is
                                                   // removed first, so the window shifts: buttons 1 to
                                                   // 5 become 2 to 6 when row 250 arrives.
                                                   if ((_cnt / 50) + 1 <= 5)
                                                   {
                                                       PageList[PageList.Count - 3].BackColor = "TranParent";
                                                       PageList.Insert(PageList.Count - 2, nPage);
                                                       SearchItem = Allstores[Allstores.Count - 1];
                                                   }
                                                   else
                                                   {
                                                       PageList[PageList.Count - 3].BackColor = "TranParent";
                                                       PageList.RemoveAt(2);
                                                       PageList.Insert(PageList.Count - 2, nPage);
                                                       SearchItem = Allstores[Allstores.Count - 1];
                                                   }

                                               }

                                               // Records the row, stores it in its page collection
                                               // and only then advances _cnt, so the next call sees
                                               // the updated count.
                                               Sstore = lvi;
                                               AutoScrool = _cnt / 50;
                                               Allstores[_cnt / 50].Add(lvi);

                                               _cnt++;
                                           }));



                                           // Runs on the worker thread after the synchronous
                                           // Invoke; the row's index is -1 when SearchItem does
                                           // not hold it.
                                           AutoScrool = SearchItem.IndexOf(lvi);
                                       }
                                       catch (ThreadAbortException)
                                       {
                                           return;
                                       }

                                       catch (Exception e)
                                       {
                                           // Other errors for one product are written to the log,
                                           // and the loop moves on to the next product.
                                           AddLog(e.ToString());
                                       }
                                   }

                                   // Reached after every product of the page has been handled; the
                                   // page number then advances. Passing the end page marks the
                                   // keyword done ("O") and leaves the page loop.
                                   AddLog("[ " + KeyWordList[i].KeyWord + " ] 키워드 " + startpage + "페이지 검색을 완료하였습니다.");
                                   startpage++;
                                   if (startpage > lastpage)
                                   {
                                       KeyWordList[i].State = "O";
                                       KeyWordList[i].Visible1 = "Visible";
                                       KeyWordList[i].Visible2 = "Hidden";
                                       break;
                                   }
                               }
                           }
                           catch (ThreadAbortException)
                           {
                               // An abort from SearchStop lands here or in the inner handlers.
                               // Each returns, which ends the worker without touching keyword
                               // states; SearchStop resets those itself.
                               return;
                           }
                           catch (Exception xe)
                           {
                               // Any other page-level exception is shown, and the loop runs again
                               // for the same page because startpage was not advanced.
                               Module_Main.ShowMessageBox(null, xe.ToString());
                           }
                       }
                       // Also marks keywords done when the loop ended through the missing-marker
                       // break or a start page above the end page.
                       KeyWordList[i].State = "O";
                       KeyWordList[i].Visible1 = "Visible";
                       KeyWordList[i].Visible2 = "Hidden";
                   }
               });
            // As a background thread the search does not keep the process alive after the window
            // closes.
            Module_Main.Tab1_thr.IsBackground = true;
            Module_Main.Tab1_thr.Start();
        }

        /// <summary>
        /// Stops a running search: it aborts the blinker and the worker, waits for the worker to
        /// end, then resets the keyword states on the UI thread. It does nothing when no search
        /// thread is alive.
        /// </summary>
        public void SearchStop()
        {
            if (!IsCurrentWorkerIdle())
            {

                blinkThread.Abort();
                Module_Main.Tab1_thr.Abort();
                // Join waits until the worker has handled the abort, so no row is added after the
                // states below are set.
                Module_Main.Tab1_thr.Join();

                Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    SearchStateText = "검색 작업이 정지 되었습니다.";
                    AddLog("작업을 정지 하였습니다.");

                    foreach (KeyWordData keyword in KeyWordList)
                    {
                        keyword.Visible1 = "Visible";
                        keyword.Visible2 = "Hidden";
                        // A keyword caught mid-search counts as done and any other unfinished one
                        // goes back to waiting. For example, states O, 진행, 대기 become O, O, 대기.
                        if (keyword.State == "진행") keyword.State = "O";
                        if (keyword.State != "O") keyword.State = "대기";
                    }
                }));

            }
        }

        #region Regex for pattern matching
        /// <summary>
        /// Turns an empty or all-blank day count into "0"; any other text is returned unchanged,
        /// spaces included.
        /// </summary>
        private string changed_price(string str)
        {
            if (str.Trim().Equals(string.Empty)) return "0";
            else return str;
        }

        /// <summary>
        /// Combines the four delivery-day counts. Each is parsed on its own, and empty or
        /// non-numeric text counts as 0.
        /// </summary>
        private int Data_Averagecnt_calc(string Data_1Day_Sellcnt, string Data_2Day_Sellcnt, string Data_3Day_Sellcnt, string Data_4Day_Sellcnt)
        {
            int cnt1 = 0;
            int cnt2 = 0;
            int cnt3 = 0;
            int cnt4 = 0;

            try
            {
                cnt1 = int.Parse(Data_1Day_Sellcnt);
            }
            catch
            {

            }
            try
            {
                cnt2 = int.Parse(Data_2Day_Sellcnt);
            }
            catch
            {

            }
            try
            {
                cnt3 = int.Parse(Data_3Day_Sellcnt);
            }
            catch
            {

            }
            try
            {
                cnt4 = int.Parse(Data_4Day_Sellcnt);
            }
            catch
            {

            }

            // The four-value sum is divided by 6 with integer division. For example, 10, 20, 30
            // and empty give 60 ÷ 6 = 10, and a sum below 6 gives 0, which the caller treats as
            // "no average".
            return (cnt1 + cnt2 + cnt3 + cnt4) / 6;
        }




        #endregion

        #region BlinkStateColor
        /// <summary>
        /// Status blinker. It alternates StateColor every 800 ms while the search thread that
        /// started it runs, or until it is aborted.
        /// </summary>
        public void BlinkStateColor()
        {
            // Takes the worker reference once at start, so a later search that replaces Tab1_thr
            // does not keep this loop running; the loop ends within 800 ms of the worker ending.
            Thread worker = Module_Main.Tab1_thr;
            int i = 0;
            while (worker.IsAlive)
            {
                if (i % 2 == 0)
                {
                    StateColor = "#83a8fb";
                }
                else
                {
                    StateColor = "#333";
                }

                i++;
                Thread.Sleep(800);
            }
        }
        #endregion

    }
}
