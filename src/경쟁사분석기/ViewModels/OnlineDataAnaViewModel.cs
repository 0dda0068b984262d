using LiveCharts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using 경쟁사분석기.Model;
using 경쟁사분석기.Utils;

namespace 경쟁사분석기.ViewModels
{
    /// <summary>
    /// 분석 페이지입니다. 검색한 키워드 하나의 결과를 사용자가 정한 구간별로 MakeGraph로 그립니다.
    /// </summary>
    public class OnlineDataAnaViewModel : ObservableObject, IPageViewModel
    {
        private MainWindowViewModel _mainWindowModel;
        private MakeGraph makeGraph;

        public OnlineDataAnaViewModel(MainWindowViewModel mainWindowModel)
        {
            _mainWindowModel = mainWindowModel;
            // One MakeGraph is created per page and shared by all graph commands.
            makeGraph = new MakeGraph(mainWindowModel);
        }

        public String Name
        {
            get { return "OnlineDataAnaViewModel"; }
        }

        #region 구간 (그래프마다 다섯 칸)
        /// <summary>
        /// Each list has five fixed slots that start empty. The properties are get-only, so
        /// bindings always see the same list objects.
        /// </summary>
        public List<string> BuyList { get; } = new List<string> { "", "", "", "", "" };
        public List<string> AvgSellList { get; } = new List<string> { "", "", "", "", "" };
        public List<string> ReviewList { get; } = new List<string> { "", "", "", "", "" };
        public List<string> AvgSellCntList { get; } = new List<string> { "", "", "", "", "" };
        public List<string> VisitList { get; } = new List<string> { "", "", "", "", "" };
        public List<string> PVisitList { get; } = new List<string> { "", "", "", "", "" };
        public List<string> DateList { get; } = new List<string> { "", "", "", "", "" };
        #endregion

        public ObservableCollection<KeyWordData> KeyWordList
        {
            // This forwards to the search page's list, so the search page must exist before this
            // is read. Replacing that list does not notify this page.
            get { return _mainWindowModel.OnlineMainViewModel.KeyWordList; }
        }

        private string _SelectedKeyWord;
        public string SelectedKeyWord
        {
            get { return _SelectedKeyWord; }
            set { _SelectedKeyWord = value; OnPropertyChanged("SelectedKeyWord"); }
        }

        /// <summary>
        /// An empty array rather than null gives label bindings a value before the first graph.
        /// </summary>
        private string[] _Labels = new string[0];
        public string[] Labels
        {
            get { return _Labels; }
            set { _Labels = value; OnPropertyChanged("Labels"); }
        }

        private SeriesCollection _SeriesCollection = new SeriesCollection();
        public SeriesCollection SeriesCollection
        {
            get { return _SeriesCollection; }
            set { _SeriesCollection = value; OnPropertyChanged("SeriesCollection"); }
        }

        #region 그래프 명령
        ICommand _BuyGraphCommand;
        public ICommand BuyGraphCommand
        {
            // Each command is created once and cached, and it hands a MakeGraph method to Draw.
            get { if (_BuyGraphCommand == null) _BuyGraphCommand = new RelayCommand(p => Draw(makeGraph.BuyGraph)); return _BuyGraphCommand; }
        }

        ICommand _AvgSellGraphCommand;
        public ICommand AvgSellGraphCommand
        {
            get { if (_AvgSellGraphCommand == null) _AvgSellGraphCommand = new RelayCommand(p => Draw(makeGraph.AvgSellGraph)); return _AvgSellGraphCommand; }
        }

        ICommand _ReviewGraphCommand;
        public ICommand ReviewGraphCommand
        {
            get { if (_ReviewGraphCommand == null) _ReviewGraphCommand = new RelayCommand(p => Draw(makeGraph.ReviewGraph)); return _ReviewGraphCommand; }
        }

        ICommand _AvgSellCntGraphCommand;
        public ICommand AvgSellCntGraphCommand
        {
            get { if (_AvgSellCntGraphCommand == null) _AvgSellCntGraphCommand = new RelayCommand(p => Draw(makeGraph.AvgSellCntGraph)); return _AvgSellCntGraphCommand; }
        }

        ICommand _VisitGraphCommand;
        public ICommand VisitGraphCommand
        {
            get { if (_VisitGraphCommand == null) _VisitGraphCommand = new RelayCommand(p => Draw(makeGraph.VisitGraph)); return _VisitGraphCommand; }
        }

        ICommand _PVisitGraphCommand;
        public ICommand PVisitGraphCommand
        {
            get { if (_PVisitGraphCommand == null) _PVisitGraphCommand = new RelayCommand(p => Draw(makeGraph.PVisitGraph)); return _PVisitGraphCommand; }
        }

        ICommand _RegitGraphCommand;
        public ICommand RegitGraphCommand
        {
            get { if (_RegitGraphCommand == null) _RegitGraphCommand = new RelayCommand(p => Draw(makeGraph.RegitGraph)); return _RegitGraphCommand; }
        }
        #endregion

        /// <summary>
        /// 검색이 모은 모든 페이지의 결과로 그래프를 만듭니다. 결과가 없으면(MakeGraph가 사유를 보임) 차트를 비웁니다.
        /// </summary>
        void Draw(Func<List<StoreData>, string, SeriesCollection> graph)
        {
            // Rows are flattened in page order, so the graph sees every collected row, not only
            // the page on screen. Allstores is read at call time, so a new search's pages are
            // picked up.
            List<StoreData> rows = _mainWindowModel.OnlineMainViewModel.Allstores.SelectMany(page => page).ToList();
            // A null result becomes an empty collection, so the chart is cleared rather than bound
            // to null.
            SeriesCollection = graph(rows, SelectedKeyWord) ?? new SeriesCollection();
        }
    }
}
