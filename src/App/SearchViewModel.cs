/*
 * Backs a WPF search page: it holds keyword lists, filter inputs and paged results as bindable
 * properties, exposes actions through lazily created RelayCommands, and runs searches on a
 * background thread. StartSearch checks its guards, resets the result collections and keyword
 * states, copies the page range, sort key and enabled filters into a SearchRequestData, and starts
 * that object's RunSearch on AppHost.monitorThread. PageBuilderItemState.AddItem files each
 * incoming row into a page group in pageGroups, adds page buttons to PageList and points
 * SearchItem at the newest page. AppendLog builds the shared log text under a lock. SaveLog and
 * SaveToExcel write files to configured special folders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    public sealed partial class SearchViewModel : ChartBuilderBase, IPageViewModel
    {
        #region 변수
        private Dictionary<string, string> query = new Dictionary<string, string>();

        private string filterCompanyName = "";
        /// <summary>
        /// The filter texts start as the same resource string that DefaultIfBlank returns for blank
        /// input and that Height starts with. StartSearch parses them as integers only when their
        /// checkbox flag is set.
        /// </summary>
        private string filterSaleCount = ResourceStrings.Get(11474);
        private string filterReviewCount = ResourceStrings.Get(11474);
        private string filterAvgSales = ResourceStrings.Get(11474);
        private string filterAvgPrice = ResourceStrings.Get(11474);
        private string filterDayPeople = ResourceStrings.Get(11474);
        private string filterExpectedJoinCount = ResourceStrings.Get(11474);
        /// <summary>
        /// The registration-date filter starts as the current time, formatted with a resource
        /// format string. StartSearch parses it back with DateTime.Parse when RegDateChecked is
        /// set.
        /// </summary>
        private string filterRegDate = DateTime.Now.ToString(ResourceStrings.Get(12334));
        private Thread searchThread;
        /// <summary>
        /// Dedicated lock object for AppendLog, so that concurrent callers cannot lose each other's
        /// appended lines.
        /// </summary>
        private readonly object logLock = new object();
        private string visible2 = ResourceStrings.Get(6204);
        private string height = ResourceStrings.Get(11474);
        /// <summary>
        /// Each checkbox flag is read from configuration as an integer and treated as true when it
        /// is nonzero.
        /// </summary>
        private bool cnameChecked = AppConfig.ReadInt(3004) != 0;
        private string visible1 = ResourceStrings.Get(6204);
        private bool saleCountChecked = AppConfig.ReadInt(3008) != 0;
        private bool reviewCountChecked = AppConfig.ReadInt(3012) != 0;
        private bool avgSaleChecked = AppConfig.ReadInt(3016) != 0;
        private bool avgTotlaSaleCheked = AppConfig.ReadInt(3020) != 0;
        private bool dayVistChecked = AppConfig.ReadInt(3024) != 0;
        private bool extencelVistChecked = AppConfig.ReadInt(3028) != 0;
        private bool regDateChecked = AppConfig.ReadInt(3032) != 0;
        /// <summary>
        /// One collection of result rows per result page. StartSearch replaces the list with a new
        /// empty one. AddItem creates groups and fills them, and SaveToExcel counts rows across
        /// every group. It is a plain field, so replacing it raises no change notification.
        /// </summary>
        public List<ObservableCollection<DataRow>> pageGroups = new List<ObservableCollection<DataRow>>();
        /// <summary>
        /// Rows for the page-selector strip. StartSearch seeds four fixed rows, and page rows are
        /// later inserted at positions counted back from the end of the strip, so the trailing
        /// fixed rows stay last.
        /// </summary>
        private ObservableCollection<ResultRow> pageList = new ObservableCollection<ResultRow>();
        /// <summary>
        /// Rows currently shown in the result grid. AddItem switches this to the newest page group,
        /// and SaveToExcel exports only the rows held here.
        /// </summary>
        private ObservableCollection<DataRow> searchItem = new ObservableCollection<DataRow>();
        private ObservableCollection<SearchFilterItem> keyWordList = new ObservableCollection<SearchFilterItem>();
        private SearchFilterOption searchFilterData = new SearchFilterOption();
        private MultiOptionSelector searchMultiOptionData = new MultiOptionSelector();
        private PageRangeOptions searchPageData = new PageRangeOptions();
        private string logMessageText = string.Empty;
        /// <summary>
        /// Each colour channel is a configured integer cast to byte. The cast is unchecked by
        /// default, so only the low eight bits of each value are used.
        /// </summary>
        private Color itemTextColor = Color.FromRgb((byte)AppConfig.ReadInt(3036), (byte)AppConfig.ReadInt(3040), (byte)AppConfig.ReadInt(3044));
        /// <summary>
        /// AddItem updates this while results stream in, setting it to the item counter divided by
        /// a configured value.
        /// </summary>
        private int autoScrool = AppConfig.ReadInt(3048);
        /// <summary>
        /// RunStateCheck switches this between two resource strings on every tick. Its initial
        /// value matches the first of those strings.
        /// </summary>
        private string stateColor = ResourceStrings.Get(12277);
        private string searchStateText = ResourceStrings.Get(9967);
        private string startPage = ResourceStrings.Get(12349);
        private string endPage = ResourceStrings.Get(11748);
        /// <summary>
        /// RefreshPageState reads this flag to choose the panel height, visibility and button text.
        /// That method never changes the flag itself.
        /// </summary>
        private bool filterPanelOpenState = AppConfig.ReadInt(3052) != 0;
        /// <summary>
        /// Backing fields for the command properties. Each one is created on first access and
        /// reused after that.
        /// </summary>
        private ICommand _DoubleClickCommand;
        private ICommand _TextFileLoadCommand;
        private bool _IsCheckedAllTargetkeyword = AppConfig.ReadInt(3056) != 0;
        private ICommand _ExcelSaveCommand;
        private ICommand _LogSaveCommand;
        private ICommand _UpDownCommand;
        private ICommand _UpDownCommand2;
        private ICommand _UpDownCommand3;
        private ICommand _UpDownCommand4;
        private ICommand _UpDownCommand5;
        private ICommand _UpDownCommand6;
        private ICommand _UpDownCommand7;
        private ICommand _FilterOpenCommand;
        private ICommand _SearchStartCommand;
        private ICommand _SearchStopCommand;
        private ICommand _KeyWordAddCommand;
        private ICommand _ClipboardKeywordAddCommand;
        private ICommand _SelectKeywordDelCommand;
        private ICommand _AllKeyWordDelCommand;
        private ICommand _OpenURLCommand;
        private ICommand _ChangeCommand;
        /// <summary>
        /// AddItem sets this from the item counter each time a new page group is created.
        /// </summary>
        private int AutoTypeNumber = AppConfig.ReadInt(3060);
        private string keyWordText = string.Empty;
        /// <summary>
        /// The initial text matches the text that RefreshPageState sets in its closing branch.
        /// StartSearch applies the filter fields only while the button shows exactly this text.
        /// </summary>
        private string fileterButtonText = ResourceStrings.Get(11477);
        private double fromWidth = AppConfig.ReadDouble(3064);
        private double optionTab = AppConfig.ReadDouble(3072);
        /// <summary>
        /// These strings alternate between two resource strings. Each Toggle method flips one of
        /// them.
        /// </summary>
        private string saleCountUpDown = ResourceStrings.Get(10865);
        private string filterReviewCountUpDown = ResourceStrings.Get(10865);
        private string filterAvgSalesUpDown = ResourceStrings.Get(10865);
        private string filterAvgPriceUpDown = ResourceStrings.Get(10865);
        private string filterDayPeopleUpDown = ResourceStrings.Get(10865);
        private string filterExpectedJoinCountUpDown = ResourceStrings.Get(10865);
        private string filterRegDateUpDown = ResourceStrings.Get(10865);
        /// <summary>
        /// Holds the row most recently added by AddItem.
        /// </summary>
        private DataRow sstore;
        private DataSource dataSource;
        #endregion

        /// <summary>
        /// Only stores the data source. All other state comes from the field initializers, which
        /// read AppConfig and ResourceStrings when the object is constructed.
        /// </summary>
        public SearchViewModel(DataSource d)
        {
            dataSource = d;
        }

        #region 필터
        /// <summary>
        /// The Filter* text properties raise no change notification. A value assigned from code
        /// therefore does not reach bound controls, although StartSearch still reads and parses
        /// whatever value is stored.
        /// </summary>
        public string FilterCompanyName
        {
            get => filterCompanyName;
            set => filterCompanyName = value;
        }
        public string FilterSaleCount
        {
            get => filterSaleCount;
            set => filterSaleCount = value;
        }
        public string FilterReviewCount
        {
            get => filterReviewCount;
            set => filterReviewCount = value;
        }
        public string FilterAvgSales
        {
            get => filterAvgSales;
            set => filterAvgSales = value;
        }
        public string FilterAvgPrice
        {
            get => filterAvgPrice;
            set => filterAvgPrice = value;
        }
        public string FilterDayPeople
        {
            get => filterDayPeople;
            set => filterDayPeople = value;
        }
        public string FilterExpectedJoinCount
        {
            get => filterExpectedJoinCount;
            set => filterExpectedJoinCount = value;
        }
        public string FilterRegDate
        {
            get => filterRegDate;
            set => filterRegDate = value;
        }
        /// <summary>
        /// The notifying properties below pass a resource string as the property name. Each one is
        /// raised only after the new value is stored, so listeners read the updated value.
        /// </summary>
        public string Visible2
        {
            get { return visible2; }
            set { visible2 = value; OnPropertyChanged(ResourceStrings.Get(8754)); }
        }
        public string Height
        {
            get { return height; }
            set { height = value; OnPropertyChanged(ResourceStrings.Get(8771)); }
        }
        public bool CnameChecked
        {
            get { return cnameChecked; }
            set { cnameChecked = value; OnPropertyChanged(ResourceStrings.Get(8784)); }
        }
        public string Visible1
        {
            get { return visible1; }
            set { visible1 = value; OnPropertyChanged(ResourceStrings.Get(8809)); }
        }
        public bool SaleCountChecked
        {
            get { return saleCountChecked; }
            set { saleCountChecked = value; OnPropertyChanged(ResourceStrings.Get(8826)); }
        }
        public bool ReviewCountChecked
        {
            get { return reviewCountChecked; }
            set { reviewCountChecked = value; OnPropertyChanged(ResourceStrings.Get(8859)); }
        }
        public bool AvgSaleChecked
        {
            get { return avgSaleChecked; }
            set { avgSaleChecked = value; OnPropertyChanged(ResourceStrings.Get(8896)); }
        }
        public bool AvgTotlaSaleCheked
        {
            get { return avgTotlaSaleCheked; }
            set { avgTotlaSaleCheked = value; OnPropertyChanged(ResourceStrings.Get(8925)); }
        }
        public bool DayVistChecked
        {
            get { return dayVistChecked; }
            set { dayVistChecked = value; OnPropertyChanged(ResourceStrings.Get(8962)); }
        }
        public bool ExtencelVistChecked
        {
            get { return extencelVistChecked; }
            set { extencelVistChecked = value; OnPropertyChanged(ResourceStrings.Get(8991)); }
        }
        public bool RegDateChecked
        {
            get { return regDateChecked; }
            set { regDateChecked = value; OnPropertyChanged(ResourceStrings.Get(9030)); }
        }
        /// <summary>
        /// StartSearch replaces this collection with a new one at the start of each run. The
        /// setter's notification lets a bound control switch to the new instance.
        /// </summary>
        public ObservableCollection<ResultRow> PageList
        {
            get { return pageList; }
            set { pageList = value; OnPropertyChanged(ResourceStrings.Get(9059)); }
        }
        public ObservableCollection<DataRow> SearchItem
        {
            get { return searchItem; }
            set { searchItem = value; OnPropertyChanged(ResourceStrings.Get(9076)); }
        }
        public ObservableCollection<SearchFilterItem> KeyWordList
        {
            get { return keyWordList; }
            set { keyWordList = value; OnPropertyChanged(ResourceStrings.Get(9097)); }
        }
        public SearchFilterOption SearchFilterData
        {
            get { return searchFilterData; }
            set { searchFilterData = value; OnPropertyChanged(ResourceStrings.Get(9120)); }
        }
        public MultiOptionSelector SearchMultiOptionData
        {
            get { return searchMultiOptionData; }
            set { searchMultiOptionData = value; OnPropertyChanged(ResourceStrings.Get(9153)); }
        }
        public PageRangeOptions SearchPageData
        {
            get { return searchPageData; }
            set { searchPageData = value; OnPropertyChanged(ResourceStrings.Get(9196)); }
        }
        #endregion

        #region LogSentence
        /// <summary>
        /// AppendLog grows this text, and SaveLog writes it to disk. SaveLog treats an empty string
        /// as nothing to save.
        /// </summary>
        public string LogMessageText
        {
            get { return logMessageText; }
            set { logMessageText = value; OnPropertyChanged(ResourceStrings.Get(9225)); }
        }
        public Color ItemTextColor
        {
            get { return itemTextColor; }
            set { itemTextColor = value; OnPropertyChanged(ResourceStrings.Get(9254)); }
        }
        public int AutoScrool
        {
            get { return autoScrool; }
            set { autoScrool = value; OnPropertyChanged(ResourceStrings.Get(9281)); }
        }
        #endregion

        public string StateColor
        {
            get { return stateColor; }
            set { stateColor = value; OnPropertyChanged(ResourceStrings.Get(9302)); }
        }

        public string SearchStateText
        {
            get { return searchStateText; }
            set { searchStateText = value; OnPropertyChanged(ResourceStrings.Get(9323)); }
        }

        public string StartPage
        {
            get { return startPage; }
            set { startPage = value; OnPropertyChanged(ResourceStrings.Get(9354)); }
        }

        public string EndPage
        {
            get { return endPage; }
            set { endPage = value; OnPropertyChanged(ResourceStrings.Get(9373)); }
        }

        public bool FilterPanelOpenState
        {
            get { return filterPanelOpenState; }
            set { filterPanelOpenState = value; OnPropertyChanged(ResourceStrings.Get(9388)); }
        }

        #region covomand
        /// <summary>
        /// The command parameter is passed unchanged to OpenLink, which expects a DataRow or null.
        /// </summary>
        public ICommand DoubleClickCommand => _DoubleClickCommand ?? (_DoubleClickCommand = new RelayCommand
            ((object HW) => { OpenLink(HW); }));

        public ICommand TextFileLoadCommand => _TextFileLoadCommand ?? (_TextFileLoadCommand = new RelayCommand
            ((object HW) => { TextFileLoad(); }));
        #endregion

        #region show down
        /// <summary>
        /// Setting this copies the new value to every item in KeyWordList before raising change
        /// notification. Items added later are not updated by this setter.
        /// </summary>
        public bool IsCheckedAllTargetkeyword
        {
            get => _IsCheckedAllTargetkeyword;
            set
            {
                _IsCheckedAllTargetkeyword = value;
                foreach (SearchFilterItem item in KeyWordList)
                {
                    item.IsChecked = _IsCheckedAllTargetkeyword;
                }
                OnPropertyChanged(ResourceStrings.Get(4352));
            }
        }
        #endregion

        #region covomand
        public ICommand ExcelSaveCommand => _ExcelSaveCommand ?? (_ExcelSaveCommand = new RelayCommand
            ((object HW) => { SaveToExcel(); }));
        public ICommand LogSaveCommand => _LogSaveCommand ?? (_LogSaveCommand = new RelayCommand
            ((object HW) => { SaveLog(); }));
        /// <summary>
        /// The seven up/down commands each call one Toggle method. Per the bodies below,
        /// UpDownCommand flips SaleCountUpDown, and each later command flips the next filter's
        /// UpDown string in turn, ending with FilterRegDateUpDown.
        /// </summary>
        public ICommand UpDownCommand => _UpDownCommand ?? (_UpDownCommand = new RelayCommand
            ((object HW) => { ToggleCompanyNameChecked(); }));
        public ICommand UpDownCommand2 => _UpDownCommand2 ?? (_UpDownCommand2 = new RelayCommand
            ((object HW) => { ToggleSaleCountChecked(); }));
        public ICommand UpDownCommand3 => _UpDownCommand3 ?? (_UpDownCommand3 = new RelayCommand
            ((object HW) => { ToggleReviewCountChecked(); }));
        public ICommand UpDownCommand4 => _UpDownCommand4 ?? (_UpDownCommand4 = new RelayCommand
            ((object HW) => { ToggleAvgSaleChecked(); }));
        public ICommand UpDownCommand5 => _UpDownCommand5 ?? (_UpDownCommand5 = new RelayCommand
            ((object HW) => { ToggleAvgTotalSaleChecked(); }));
        public ICommand UpDownCommand6 => _UpDownCommand6 ?? (_UpDownCommand6 = new RelayCommand
            ((object HW) => { ToggleDayVisitChecked(); }));
        public ICommand UpDownCommand7 => _UpDownCommand7 ?? (_UpDownCommand7 = new RelayCommand
            ((object HW) => { ToggleExtensionVisitChecked(); }));
        /// <summary>
        /// RefreshPageState only reads FilterPanelOpenState. A bound toggle has to update that flag
        /// before this command runs, or the panel texts will not change.
        /// </summary>
        public ICommand FilterOpenCommand => _FilterOpenCommand ?? (_FilterOpenCommand = new RelayCommand
            ((object HW) => { RefreshPageState(); }));
        public ICommand SearchStartCommand => _SearchStartCommand ?? (_SearchStartCommand = new RelayCommand
            ((object HW) => { StartSearch(); }));
        public ICommand SearchStopCommand => _SearchStopCommand ?? (_SearchStopCommand = new RelayCommand
            ((object HW) => { StopSearch(); }));
        public ICommand KeyWordAddCommand => _KeyWordAddCommand ?? (_KeyWordAddCommand = new RelayCommand
            ((object HW) => { MKeyWordAdd(); }));
        public ICommand ClipboardKeywordAddCommand => _ClipboardKeywordAddCommand ?? (_ClipboardKeywordAddCommand = new RelayCommand
            ((object HW) => { AddClipboardKeywords(); }));
        public ICommand SelectKeywordDelCommand => _SelectKeywordDelCommand ?? (_SelectKeywordDelCommand = new RelayCommand
            ((object HW) => { DeleteSelectedKeywords(); }));
        /// <summary>
        /// Runs ClearFilterResults, which empties KeyWordList.
        /// </summary>
        public ICommand AllKeyWordDelCommand => _AllKeyWordDelCommand ?? (_AllKeyWordDelCommand = new RelayCommand
            ((object HW) => { ClearFilterResults(); }));
        public ICommand OpenURLCommand => _OpenURLCommand ?? (_OpenURLCommand = new RelayCommand
            ((object HW) => { OpenSelectedItemLink(HW); }));
        public ICommand ChangeCommand => _ChangeCommand ?? (_ChangeCommand = new RelayCommand
            ((object HW) => { N스토어변경(HW); }));
        #endregion

        #region 변수
        public string KeyWordText
        {
            get { return keyWordText; }
            set { keyWordText = value; OnPropertyChanged(ResourceStrings.Get(9429)); }
        }
        public string FileterButtonText
        {
            get { return fileterButtonText; }
            set { fileterButtonText = value; OnPropertyChanged(ResourceStrings.Get(9452)); }
        }
        public double FromWidth
        {
            get { return fromWidth; }
            set { fromWidth = value; OnPropertyChanged(ResourceStrings.Get(9487)); }
        }
        public double OptionTab
        {
            get { return optionTab; }
            set { optionTab = value; OnPropertyChanged(ResourceStrings.Get(9506)); }
        }
        public string SaleCountUpDown
        {
            get { return saleCountUpDown; }
            set { saleCountUpDown = value; OnPropertyChanged(ResourceStrings.Get(9525)); }
        }
        public string FilterReviewCountUpDown
        {
            get { return filterReviewCountUpDown; }
            set { filterReviewCountUpDown = value; OnPropertyChanged(ResourceStrings.Get(9556)); }
        }
        public string FilterAvgSalesUpDown
        {
            get { return filterAvgSalesUpDown; }
            set { filterAvgSalesUpDown = value; OnPropertyChanged(ResourceStrings.Get(9603)); }
        }
        public string FilterAvgPriceUpDown
        {
            get { return filterAvgPriceUpDown; }
            set { filterAvgPriceUpDown = value; OnPropertyChanged(ResourceStrings.Get(9644)); }
        }
        public string FilterDayPeopleUpDown
        {
            get { return filterDayPeopleUpDown; }
            set { filterDayPeopleUpDown = value; OnPropertyChanged(ResourceStrings.Get(9685)); }
        }
        public string FilterExpectedJoinCountUpDown
        {
            get { return filterExpectedJoinCountUpDown; }
            set { filterExpectedJoinCountUpDown = value; OnPropertyChanged(ResourceStrings.Get(9728)); }
        }
        public string FilterRegDateUpDown
        {
            get { return filterRegDateUpDown; }
            set { filterRegDateUpDown = value; OnPropertyChanged(ResourceStrings.Get(9787)); }
        }
        public DataRow Sstore
        {
            get { return sstore; }
            set { sstore = value; RaisePropertyChanged(ResourceStrings.Get(9826)); }
        }
        #endregion

        #region 로직
        /// <summary>
        /// A null parameter is ignored. The cast happens outside the try block, so a non-DataRow
        /// argument throws InvalidCastException. Any failure from Process.Start is swallowed
        /// without a message.
        /// </summary>
        private void OpenLink(object HW)
        {
            if (HW == null)
            {
            }
            else
            {
                DataRow temp = (DataRow)HW;
                try
                {
                    Process.Start(temp.Link);
                }
                catch { }
            }
        }

        /// <summary>
        /// Refuses to export when SearchItem holds fewer rows than a configured minimum. Only the
        /// rows of SearchItem are written, while the number placed in the file name is counted
        /// across all page groups.
        /// </summary>
        public void SaveToExcel()
        {
            if (SearchItem.Count < AppConfig.ReadInt(2488))
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(9984), null, null, AppConfig.ReadInt(2492));
            }
            else
            {
                try
                {
                    // The count starts at a configured base value and grows by a configured step
                    // for each row in every page group. A configured offset is then subtracted
                    // from it to give the total that appears in the file name.
                    int count = AppConfig.ReadInt(2496);
                    foreach (ObservableCollection<DataRow> page in pageGroups)
                    {
                        foreach (DataRow row in page)
                        {
                            count += AppConfig.ReadInt(2640);
                        }
                    }
                    List<DataRow> rows = SearchItem.ToList();
                    int total = count - AppConfig.ReadInt(2664);
                    // The name combines a prefix, the current time in a resource format, a
                    // separator, the total and a suffix. WriteCsvFile later strips two resource
                    // substrings from it and appends an extension.
                    string fileName = ResourceStrings.Get(10462)
                        + DateTime.Now.ToString(ResourceStrings.Get(712))
                        + ResourceStrings.Get(10491)
                        + total.ToString()
                        + ResourceStrings.Get(10502);
                    WriteCsvFile(rows, fileName, ResourceStrings.Get(10505));
                }
                catch (Exception ex)
                {
                    // Any failure while building the name or writing the file is reported in a
                    // WinForms message box that shows the full exception text.
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the header and then one line per row into a configured special folder. FileMode
        /// and FileAccess are configured integers cast to their enums. Encoding.Default is the
        /// system's default encoding, so the bytes written depend on that setting.
        /// </summary>
        public void WriteCsvFile(List<DataRow> rows, string fileName, string header)
        {
            string folder = Environment.GetFolderPath((Environment.SpecialFolder)AppConfig.ReadInt(2672));
            // Removes two resource substrings from the name before it is combined with the folder.
            // Characters that are not allowed in a path must be gone at this point, or the
            // FileStream constructor throws.
            string cleanName = fileName.Replace(ResourceStrings.Get(10622), "").Replace(ResourceStrings.Get(6370), "");
            FileStream stream = new FileStream(Path.Combine(folder, cleanName) + ResourceStrings.Get(10625), (FileMode)AppConfig.ReadInt(2676), (FileAccess)AppConfig.ReadInt(2680));
            StreamWriter writer = new StreamWriter(stream, Encoding.Default);
            writer.WriteLine(header);
            string separator = ResourceStrings.Get(5933);
            // Each line joins Column01 to Column15 and then Link, putting the separator after
            // every value, and ends with a fixed resource string. A row therefore always yields
            // sixteen separated fields.
            foreach (DataRow row in rows)
            {
                string line = string.Empty;
                line = line + row.Column01 + separator;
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
                line = line + row.Link + separator;
                line = line + ResourceStrings.Get(5927);
                writer.WriteLine(line);
            }
            // Closing the writer flushes its buffered text into the stream. Closing the stream
            // afterwards releases the file handle.
            writer.Close();
            stream.Close();
            // Records the export in the log only after both the writer and the stream are closed.
            AppendLog(ResourceStrings.Get(10634));
        }

        /// <summary>
        /// Writes the entire log text to a time-stamped file in a configured special folder. If
        /// LogMessageText is empty, it shows a message and writes nothing.
        /// </summary>
        public void SaveLog()
        {
            if (LogMessageText == string.Empty)
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(10673), null, null, AppConfig.ReadInt(2684));
            }
            else
            {
                try
                {
                    string fileName = ResourceStrings.Get(10704) + DateTime.Now.ToString(ResourceStrings.Get(10735)) + ResourceStrings.Get(10760);
                    string path = Path.Combine(Environment.GetFolderPath((Environment.SpecialFolder)AppConfig.ReadInt(2688)), fileName);
                    // The StreamWriter(string) constructor creates the file or overwrites an
                    // existing one, and writes UTF-8.
                    StreamWriter writer = new StreamWriter(path);
                    writer.Write(LogMessageText);
                    writer.Close();
                    AppendLog(ResourceStrings.Get(10783));
                }
                catch (Exception e)
                {
                    // A failure is written to the console and also shown as a message, and the log
                    // text is left unchanged.
                    Console.WriteLine(e);
                    AppHost.ShowMessage(null, ResourceStrings.Get(10824), null, null, AppConfig.ReadInt(2692));
                }
            }
        }

        #region low1
        /// <summary>
        /// Flips SaleCountUpDown between two resource strings. Any value other than the first
        /// string is replaced by the first string.
        /// </summary>
        public void ToggleCompanyNameChecked()
        {
            if (SaleCountUpDown == ResourceStrings.Get(10865))
            {
                SaleCountUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                SaleCountUpDown = ResourceStrings.Get(10865);
            }
        }

        public void ToggleSaleCountChecked()
        {
            if (FilterReviewCountUpDown == ResourceStrings.Get(10865))
            {
                FilterReviewCountUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                FilterReviewCountUpDown = ResourceStrings.Get(10865);
            }
        }

        public void ToggleReviewCountChecked()
        {
            if (FilterAvgSalesUpDown == ResourceStrings.Get(10865))
            {
                FilterAvgSalesUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                FilterAvgSalesUpDown = ResourceStrings.Get(10865);
            }
        }

        public void ToggleAvgSaleChecked()
        {
            if (FilterAvgPriceUpDown == ResourceStrings.Get(10865))
            {
                FilterAvgPriceUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                FilterAvgPriceUpDown = ResourceStrings.Get(10865);
            }
        }

        public void ToggleAvgTotalSaleChecked()
        {
            if (FilterDayPeopleUpDown == ResourceStrings.Get(10865))
            {
                FilterDayPeopleUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                FilterDayPeopleUpDown = ResourceStrings.Get(10865);
            }
        }

        public void ToggleDayVisitChecked()
        {
            if (FilterExpectedJoinCountUpDown == ResourceStrings.Get(10865))
            {
                FilterExpectedJoinCountUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                FilterExpectedJoinCountUpDown = ResourceStrings.Get(10865);
            }
        }

        public void ToggleExtensionVisitChecked()
        {
            if (FilterRegDateUpDown == ResourceStrings.Get(10865))
            {
                FilterRegDateUpDown = ResourceStrings.Get(10868);
            }
            else
            {
                FilterRegDateUpDown = ResourceStrings.Get(10865);
            }
        }
        #endregion

        /// <summary>
        /// Always returns the same resource string.
        /// </summary>
        public string Name
        {
            get
            {
                return ResourceStrings.Get(10871);
            }
        }

        /// <summary>
        /// Opens the row's link only when the empty-link test, taken as 0 or 1, equals a configured
        /// value. A null parameter passes the cast but throws when Link is read inside the try
        /// block, so the caller sees the error message instead.
        /// </summary>
        public void OpenSelectedItemLink(object HW)
        {
            DataRow row = (DataRow)HW;
            try
            {
                if ((row.Link == string.Empty ? 1 : 0) == AppConfig.ReadInt(2696))
                {
                    string link = row.Link.ToString();
                    Process.Start(link);
                }
            }
            catch
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(10926), null, null, AppConfig.ReadInt(2700));
            }
        }

        /// <summary>
        /// Empties the keyword list. When the count equals a configured value, the method shows a
        /// message and returns without clearing.
        /// </summary>
        public void ClearFilterResults()
        {
            try
            {
                if (KeyWordList.Count == AppConfig.ReadInt(2704))
                {
                    AppHost.ShowMessage(null, ResourceStrings.Get(10965), null, null, AppConfig.ReadInt(2708));
                    return;
                }
                KeyWordList.Clear();
            }
            catch
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(11006), null, null, AppConfig.ReadInt(2712));
            }
        }

        /// <summary>
        /// Appends one line made of a prefix, the current time in the configured format, a
        /// separator, the message and a terminator. The lock is taken on logLock, because the text
        /// itself is replaced on every call. Assigning through the property raises the change
        /// notification, so a bound log view refreshes on every call.
        /// </summary>
        public void AppendLog(string message)
        {
            // The new text is built from the old text and then assigned back. Without the lock,
            // two threads could both read the same old text, and one of the appended lines would
            // be lost.
            lock (logLock)
            {
                LogMessageText = LogMessageText
                    + ResourceStrings.Get(11045)
                    + DateTime.Now.ToString(ResourceStrings.Get(11050))
                    + ResourceStrings.Get(4716)
                    + message
                    + ResourceStrings.Get(5924);
            }
        }

        /// <summary>
        /// Removes checked keywords after a WinForms confirmation dialog, then numbers the
        /// remaining keywords again. The any-checked test and the dialog result are each compared
        /// against configured values.
        /// </summary>
        public void DeleteSelectedKeywords()
        {
            if ((KeyWordList.Any(item => item.IsChecked) ? 1 : 0) == AppConfig.ReadInt(2748))
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(11089), null, null, AppConfig.ReadInt(2752));
            }
            else if ((int)System.Windows.Forms.MessageBox.Show(null, ResourceStrings.Get(11122), ResourceStrings.Get(11151), (System.Windows.Forms.MessageBoxButtons)AppConfig.ReadInt(2756)) == AppConfig.ReadInt(2760))
            {
                try
                {
                    // ToList takes a snapshot before Clear runs. The Where query is lazy, so if it
                    // were enumerated after Clear it would read the emptied list and keep nothing.
                    List<SearchFilterItem> remaining = KeyWordList.Where(item => (item.IsChecked ? 1 : 0) == AppConfig.ReadInt(10244)).ToList();
                    KeyWordList.Clear();
                    // Numbering starts at a configured value and grows by a configured step for
                    // each kept item, so the remaining items get consecutive numbers again after
                    // the gaps left by deletion.
                    int number = AppConfig.ReadInt(2764);
                    foreach (SearchFilterItem item in remaining)
                    {
                        item.Number = number;
                        number = number + AppConfig.ReadInt(2768);
                        KeyWordList.Add(item);
                    }
                }
                catch
                {
                    AppHost.ShowMessage(null, ResourceStrings.Get(11156), null, null, AppConfig.ReadInt(2772));
                }
            }
        }

        /// <summary>
        /// Splits the clipboard text and adds each line that passes the blank test as a new
        /// keyword. The separator array has a configured length with one configured slot set. Any
        /// other slots keep the default character, which is also used as a split point.
        /// </summary>
        public void AddClipboardKeywords()
        {
            string text = System.Windows.Clipboard.GetText();
            char[] separators = new char[AppConfig.ReadInt(2776)];
            separators[AppConfig.ReadInt(2780)] = (char)AppConfig.ReadInt(2784);
            string[] lines = text.Split(separators);
            foreach (string line in lines)
            {
                if ((line.Trim() == string.Empty ? 1 : 0) == AppConfig.ReadInt(2792))
                {
                    SearchFilterItem item = new SearchFilterItem();
                    // The number is computed before the item is added. Dispatcher.Invoke runs
                    // synchronously, so each following item sees the larger count and gets the
                    // next number.
                    item.Number = KeyWordList.Count + AppConfig.ReadInt(2796);
                    item.TitleText = line.Trim();
                    Application.Current.Dispatcher.Invoke(new Action(() => KeyWordList.Add(item)));
                }
            }
            // Clears the keyword text box even though the keywords came from the clipboard. A
            // completion message is then shown, even when no line qualified.
            KeyWordText = string.Empty;
            AppHost.ShowMessage(null, ResourceStrings.Get(11203), null, null, AppConfig.ReadInt(2804));
        }

        /// <summary>
        /// The two checks are independent. The first runs when the panel is open. The second runs
        /// when the open flag, taken as 0 or 1, equals a configured value. If both match, the
        /// second branch runs last and its values remain.
        /// </summary>
        public void RefreshPageState()
        {
            if (FilterPanelOpenState)
            {
                FileterButtonText = ResourceStrings.Get(11460);
                Height = ResourceStrings.Get(11469);
                Visible2 = ResourceStrings.Get(6189);
            }
            if ((FilterPanelOpenState ? 1 : 0) == AppConfig.ReadInt(2888))
            {
                Height = ResourceStrings.Get(11474);
                Visible2 = ResourceStrings.Get(6204);
                // Sets the button text that StartSearch compares against, so the filters are
                // applied on the next search.
                FileterButtonText = ResourceStrings.Get(11477);
            }
        }
        #endregion

        #region 검색시작
        /// <summary>
        /// The guards run in order: a blocked state, a running search, then an empty keyword list.
        /// Each one stops the method before any state changes. The page range is parsed next, and a
        /// bad number also returns before the result collections are cleared.
        /// </summary>
        public void StartSearch()
        {
            SearchRequestData request = new SearchRequestData();
            request.Owner = this;
            if (AppHost.IsBlocked(AppConfig.ReadInt(2892)))
            {
            }
            else if ((IsSearchRunning() ? 1 : 0) == AppConfig.ReadInt(2896))
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(11486), null, null, AppConfig.ReadInt(2900));
            }
            else if (KeyWordList.Count == AppConfig.ReadInt(2904))
            {
                AppHost.ShowMessage(null, ResourceStrings.Get(11523), null, null, AppConfig.ReadInt(2908));
            }
            else
            {
                request.StartPage = AppConfig.ReadInt(2912);
                request.EndPage = AppConfig.ReadInt(2916);
                request.SortKey = string.Empty;
                try
                {
                    // The configured defaults are overwritten here. If either text is not an
                    // integer, the catch block shows a message and the method returns before any
                    // collection is reset.
                    request.StartPage = int.Parse(SearchPageData.StartPage.Trim());
                    request.EndPage = int.Parse(SearchPageData.EndPage.Trim());
                }
                catch
                {
                    AppHost.ShowMessage(null, ResourceStrings.Get(11560), null, null, AppConfig.ReadInt(2920));
                    return;
                }
                // From this point the previous results are discarded. pageGroups is replaced
                // without a notification, and PageList is replaced through its property.
                SearchItem.Clear();
                PageList = new ObservableCollection<ResultRow>();
                pageGroups = new List<ObservableCollection<DataRow>>();

                // Seeds the page strip with four fixed rows. Page rows are later inserted at
                // positions counted back from the end, so these rows stay in place around the
                // pages.
                ResultRow row = new ResultRow();
                row.IconVisibility = ResourceStrings.Get(6204);
                row.TextVisibility = ResourceStrings.Get(6189);
                row.Margin = ResourceStrings.Get(11474);
                row.Background = ResourceStrings.Get(11667);
                row.BorderBrush = ResourceStrings.Get(11667);
                row.ToolTip = ResourceStrings.Get(11676);
                row.PageText = ResourceStrings.Get(9846);
                PageList.Add(row);

                row = new ResultRow();
                row.PageText = ResourceStrings.Get(9912);
                row.IconVisibility = ResourceStrings.Get(6204);
                row.TextVisibility = ResourceStrings.Get(6189);
                row.Margin = ResourceStrings.Get(11474);
                row.Background = ResourceStrings.Get(11745);
                row.BorderBrush = ResourceStrings.Get(11748);
                row.ToolTip = ResourceStrings.Get(11753);
                PageList.Add(row);

                row = new ResultRow();
                row.PageText = ResourceStrings.Get(9936);
                row.IconVisibility = ResourceStrings.Get(6204);
                row.TextVisibility = ResourceStrings.Get(6189);
                row.Margin = ResourceStrings.Get(11474);
                row.Background = ResourceStrings.Get(11745);
                row.BorderBrush = ResourceStrings.Get(11748);
                row.ToolTip = ResourceStrings.Get(11814);
                PageList.Add(row);

                row = new ResultRow();
                row.PageText = ResourceStrings.Get(9939);
                row.IconVisibility = ResourceStrings.Get(6204);
                row.TextVisibility = ResourceStrings.Get(6189);
                row.Margin = ResourceStrings.Get(11474);
                row.Background = ResourceStrings.Get(11667);
                row.BorderBrush = ResourceStrings.Get(11667);
                row.ToolTip = ResourceStrings.Get(11879);
                // This row's PageText is assigned twice. The second value, the same text as the
                // first seed row, is the one that stays, and the row also gets a Tag.
                row.PageText = ResourceStrings.Get(9846);
                row.Tag = ResourceStrings.Get(11950);
                PageList.Add(row);

                // Five separate checks map the selected sort type to a sort key. If none matches,
                // SortKey stays the empty string set earlier.
                if (SearchFilterData.SortType == ResourceStrings.Get(11965)) request.SortKey = ResourceStrings.Get(11976);
                if (SearchFilterData.SortType == ResourceStrings.Get(11983)) request.SortKey = ResourceStrings.Get(11994);
                if (SearchFilterData.SortType == ResourceStrings.Get(12013)) request.SortKey = ResourceStrings.Get(12024);
                if (SearchFilterData.SortType == ResourceStrings.Get(12043)) request.SortKey = ResourceStrings.Get(12052);
                if (SearchFilterData.SortType == ResourceStrings.Get(12061)) request.SortKey = ResourceStrings.Get(12072);

                // Resets every keyword's loading and done visibility and its state.
                // OnSearchStopped uses the same state value for keywords that did not finish.
                foreach (SearchFilterItem item in KeyWordList)
                {
                    item.LoadingVisibility = ResourceStrings.Get(6189);
                    item.DoneVisibility = ResourceStrings.Get(6204);
                    item.State = ResourceStrings.Get(4005);
                }

                request.CompanyName = string.Empty;
                request.MinSaleCount = AppConfig.ReadInt(2924);
                request.MinReviewCount = AppConfig.ReadInt(2928);
                request.MinAvgSaleCount = AppConfig.ReadInt(2932);
                request.MinAvgPrice = AppConfig.ReadInt(2936);
                request.MinDayVisitors = AppConfig.ReadInt(2940);
                int expectedJoinCount = AppConfig.ReadInt(2944);
                // RegDate is passed by reference, so this call can assign the field directly
                // before the optional date filter replaces it.
                DateHelper.Initialize(ref request.RegDate);
                // Filters are read only when the button text matches the closed-panel text.
                // Otherwise the configured defaults are sent unchanged.
                if (FileterButtonText == ResourceStrings.Get(11477))
                {
                    try
                    {
                        // One failed parse aborts the whole start with a single message. By then
                        // the results and keyword states have already been reset.
                        if (CnameChecked) request.CompanyName = FilterCompanyName.Trim();
                        if (SaleCountChecked) request.MinSaleCount = int.Parse(FilterSaleCount.Trim());
                        if (ReviewCountChecked) request.MinReviewCount = int.Parse(FilterReviewCount.Trim());
                        if (AvgSaleChecked) request.MinAvgSaleCount = int.Parse(FilterAvgSales.Trim());
                        if (AvgTotlaSaleCheked) request.MinAvgPrice = int.Parse(FilterAvgPrice.Trim());
                        if (DayVistChecked) request.MinDayVisitors = int.Parse(FilterDayPeople.Trim());
                        if (ExtencelVistChecked) expectedJoinCount = int.Parse(FilterExpectedJoinCount.Trim());
                    }
                    catch (Exception)
                    {
                        AppHost.ShowMessage(null, ResourceStrings.Get(12135), null, null, AppConfig.ReadInt(2948));
                        return;
                    }
                    try
                    {
                        if (RegDateChecked)
                        {
                            request.RegDate = DateTime.Parse(FilterRegDate.Trim());
                        }
                    }
                    catch
                    {
                        // The message includes today's date in a resource format, giving the user
                        // an example of input that parses.
                        AppHost.ShowMessage(null, ResourceStrings.Get(12204) + DateTime.Now.ToString(ResourceStrings.Get(12233)) + ResourceStrings.Get(12248), null, null, AppConfig.ReadInt(2952));
                        return;
                    }
                }
                // The search runs on AppHost.monitorThread, which StopSearch later aborts and
                // joins. IsBackground comes from configuration. A background thread does not keep
                // the process alive after the foreground threads end.
                AppHost.monitorThread = new Thread(new ThreadStart(request.RunSearch));
                AppHost.monitorThread.IsBackground = AppConfig.ReadInt(2956) != 0;
                AppHost.monitorThread.Start();
            }
        }
        #endregion

        #region 검색중지
        /// <summary>
        /// Runs only when the running flag, taken as 0 or 1, equals a configured value. Join blocks
        /// the caller until the monitor thread has ended, and the dispatcher then applies
        /// OnSearchStopped synchronously.
        /// </summary>
        public void StopSearch()
        {
            if ((IsSearchRunning() ? 1 : 0) == AppConfig.ReadInt(2960))
            {
                searchThread.Abort();
                AppHost.monitorThread.Abort();
                AppHost.monitorThread.Join();
                Application.Current.Dispatcher.Invoke(new Action(OnSearchStopped));
            }
        }

        /// <summary>
        /// Marks the search as stopped and writes a log line. Every keyword then has its visibility
        /// reset. One resource state is turned into a second one, and any state other than that
        /// second one goes back to the value StartSearch sets.
        /// </summary>
        private void OnSearchStopped()
        {
            SearchStateText = ResourceStrings.Get(12301);
            AppendLog(ResourceStrings.Get(6615));
            foreach (SearchFilterItem item in KeyWordList)
            {
                item.LoadingVisibility = ResourceStrings.Get(6189);
                item.DoneVisibility = ResourceStrings.Get(6204);
                if (item.State == ResourceStrings.Get(6607))
                {
                    item.State = ResourceStrings.Get(6612);
                }
                if (item.State != ResourceStrings.Get(6612)) item.State = ResourceStrings.Get(4005);
            }
        }
        #endregion

        #region low1
        /// <summary>
        /// A blank or whitespace value becomes the same resource string used as the default filter
        /// text. Otherwise the value is returned unchanged. A null value throws at Trim.
        /// </summary>
        private string DefaultIfBlank(string value)
        {
            if (value.Trim() == string.Empty) return ResourceStrings.Get(11474); else return value;
        }

        /// <summary>
        /// Each argument parses on its own. One that fails keeps its configured default instead of
        /// aborting the call. The sum is then divided using integer division, so the remainder is
        /// dropped: a sum of 10 divided by 4 gives 2. A configured divisor of zero throws
        /// DivideByZeroException.
        /// </summary>
        private int AverageOfFour(string first, string second, string third, string fourth)
        {
            int a = AppConfig.ReadInt(2964);
            int b = AppConfig.ReadInt(2968);
            int c = AppConfig.ReadInt(2972);
            int d = AppConfig.ReadInt(2976);
            try
            {
                a = int.Parse(first);
            }
            catch { }
            try
            {
                b = int.Parse(second);
            }
            catch { }
            try
            {
                c = int.Parse(third);
            }
            catch { }
            try
            {
                d = int.Parse(fourth);
            }
            catch { }
            int average = (a + b + c + d) / AppConfig.ReadInt(2980);
            return average;
        }

        /// <summary>
        /// Never returns. It alternates StateColor according to the tick counter modulo a
        /// configured value and sleeps a configured number of milliseconds per tick. It therefore
        /// has to run on its own thread, because it would block any thread it runs on.
        /// </summary>
        public void RunStateCheck()
        {
            int tick = AppConfig.ReadInt(2984);
            while (true)
            {
                if (tick % AppConfig.ReadInt(2988) == AppConfig.ReadInt(2992))
                {
                    StateColor = ResourceStrings.Get(12277);
                }
                else
                {
                    StateColor = ResourceStrings.Get(12292);
                }
                tick++;
                Thread.Sleep(AppConfig.ReadInt(2996));
            }
        }
        #endregion

        private sealed partial class SearchRequestData
        {
            /// <summary>
            /// Carries the inputs of one search run. Owner links back to the view model so the page
            /// builders can reach its collections.
            /// </summary>
            public SearchViewModel Owner;
            public int StartPage;
            public int EndPage;
            public string SortKey;
            public string CompanyName;
            public int MinSaleCount;
            public int MinReviewCount;
            public int MinAvgPrice;
            public int MinAvgSaleCount;
            public int MinDayVisitors;
            public DateTime RegDate;
        }

        /// <summary>
        /// Counter is the number of results processed so far in a run. PageBuilderItemState shares
        /// one instance and divides Counter by configured values to find page numbers and group
        /// indexes.
        /// </summary>
        private sealed class PageBuilderState
        {
            public int Counter;
            public SearchRequestData Request;
            public Action AddPage;

            internal void AddPagePlaceholder()
            {
                SearchViewModel owner = Request.Owner;
                // Acts only when the test for a page row with the placeholder text, taken as 0 or
                // 1, equals a configured value. It adds one empty group and one page row together,
                // so PageList and pageGroups grow in step.
                if ((owner.PageList.Any(row => row.PageText == ResourceStrings.Get(12349)) ? 1 : 0) == AppConfig.ReadInt(10716))
                {
                    ResultRow page = new ResultRow();
                    page.State = ResourceStrings.Get(9851);
                    int pageNumber = Counter / AppConfig.ReadInt(10720) + AppConfig.ReadInt(10724);
                    page.PageText = pageNumber.ToString();
                    owner.pageGroups.Add(new ObservableCollection<DataRow>());
                    // Inserts at a position counted back from the end of PageList, which keeps the
                    // trailing fixed rows after the new page.
                    owner.PageList.Insert(owner.PageList.Count - AppConfig.ReadInt(10728), page);
                }
            }
        }

        private sealed class PageBuilderItemState
        {
            public DataRow Item;
            public PageBuilderState State;

            /// <summary>
            /// Adds one result. Items in the first band of Counter also go straight into
            /// SearchItem. When Counter's page index reaches the current number of groups, a new
            /// group and page row are created before the item is stored.
            /// </summary>
            internal void AddItem()
            {
                SearchViewModel owner = State.Request.Owner;
                if (State.Counter / AppConfig.ReadInt(10732) == AppConfig.ReadInt(10736)) owner.SearchItem.Add(Item);
                if ((State.Counter / AppConfig.ReadInt(10740) < owner.pageGroups.Count ? 1 : 0) == AppConfig.ReadInt(10744))
                {
                    owner.pageGroups.Add(new ObservableCollection<DataRow>());
                    ResultRow page = new ResultRow();
                    int pageNumber = State.Counter / AppConfig.ReadInt(10748) + AppConfig.ReadInt(10752);
                    page.PageText = pageNumber.ToString();
                    page.State = ResourceStrings.Get(9851);
                    owner.AutoTypeNumber = State.Counter / AppConfig.ReadInt(10756) + AppConfig.ReadInt(10760);
                    // Past a configured page number, the first PageList row is removed as each new
                    // page is inserted, so the strip does not keep growing. Both branches mark a
                    // row counted back from the end with a state, then point SearchItem at the
                    // newest group.
                    if ((State.Counter / AppConfig.ReadInt(10764) + AppConfig.ReadInt(10768) > AppConfig.ReadInt(10772) ? 1 : 0) == AppConfig.ReadInt(10776))
                    {
                        owner.PageList[owner.PageList.Count - AppConfig.ReadInt(10780)].State = ResourceStrings.Get(38827);
                        owner.PageList.Insert(owner.PageList.Count - AppConfig.ReadInt(10784), page);
                        owner.SearchItem = owner.pageGroups[owner.pageGroups.Count - AppConfig.ReadInt(10788)];
                    }
                    else
                    {
                        owner.PageList[owner.PageList.Count - AppConfig.ReadInt(10792)].State = ResourceStrings.Get(38827);
                        owner.PageList.RemoveAt(AppConfig.ReadInt(10796));
                        owner.PageList.Insert(owner.PageList.Count - AppConfig.ReadInt(10800), page);
                        owner.SearchItem = owner.pageGroups[owner.pageGroups.Count - AppConfig.ReadInt(10804)];
                    }
                }
                // Records the item and its scroll position for bound views.
                owner.Sstore = Item;
                owner.AutoScrool = State.Counter / AppConfig.ReadInt(10808);
                // Indexes pageGroups by Counter's page index. The group-creation step above has to
                // run first, or this index would be out of range.
                owner.pageGroups[State.Counter / AppConfig.ReadInt(10812)].Add(Item);
                // Counter grows by a configured step only after the item has been stored, so the
                // next call computes its page from the updated count.
                State.Counter = State.Counter + AppConfig.ReadInt(10816);
            }
        }
    }
}
