/*
 * Backs a product dashboard page. Each property setter stores a value and raises a change
 * notification, and commands are created lazily over private handlers. StartInitialization runs a
 * background thread that calls ComputeStatistics, which reads the object returned by
 * InstanceHolder0702.Invoke(this) and pushes derived figures through holder calls. LoadStatistics
 * sends those same holder targets back to configured values. The Open...Url methods start a
 * process from a resource prefix plus a value of that object, and SaveExcelFile writes a header
 * and one delimited row per ProductDetail. StartInitialization and LoadStatistics share the
 * background thread through AppHost.watchThread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Input;
namespace App
{
	public sealed partial class ProductDashboardViewModel : ChartBuilderBase, IPageViewModel
	{
		/// <summary>
		/// The DataSource passed to the constructor. RestoreWindow is its only user here, through
		/// ToggleWindowState.
		/// </summary>
		private DataSource _mainMessageBox;
		/// <summary>
		/// Backing fields for the bound properties. The constructor gives each one its start value
		/// from AppConfig, and a flag is true when its configured integer is nonzero.
		/// </summary>
		private bool _isInitialize;
		private bool _isLoadVisible;
		private string _productImgPath;
		private ResultData _currentResultData;
		private int _mobileViewPer;
		private int _pcViewPer;
		private int _mobileViewPerValue;
		private int _pcViewPerValue;
		private int _salesProductCnt;
		private bool _isVisibleTop80Panel;
		private long _totalAvgClkAmt;
		private long _subtractSalesAmt;
		private long _subtractSalesCnt;
		private long _subtractAvgProductPrice;
		private long _recentSaleProductCount;
		private long _overSeaTpProductCount;
		private long _openDate1YearProductCount;
		private long _openDate6MonthProductCount;
		private long _openDate1MonthProductCount;
		private long _totalClkcnt;
		private long _nView1YearDocCount;
		private long _nView6MonthDocCount;
		private long _nView1MonthDocCount;
		/// <summary>
		/// Each command field stays null until its property getter first runs. From then on the
		/// same RelayCommand instance is returned for the life of this view model.
		/// </summary>
		private ICommand _gcCollectCommand;
		private ICommand _windowCloseCommand;
		private ICommand _windowMinimizeCommand;
		private ICommand _windowRestoreCommand;
		private ICommand _visibleTop80PanelCommand;
		private ICommand _gotoNaverCommand;
		private ICommand _gotoNaverShoppingCommand;
		private ICommand _gotoCoupangCommand;
		private ICommand _goto1688Command;
		private ICommand _gotoAlibabaCommand;
		private ICommand _gotoKaKaoShopCommand;
		private ICommand _gotoKaKaoGiftCommand;
		private ICommand _gotoProductLinkCommand;
		private ICommand _saveExcelCmd;
		/// <summary>
		/// All figures start from configuration, not from data. The long fields are filled from
		/// AppConfig.GetInt, so their start values stay within int range. _currentResultData starts
		/// as SiteHolder.Site, which is the value every Open...Url method compares against before
		/// opening anything.
		/// </summary>
		public ProductDashboardViewModel(DataSource d)
		{
			_isInitialize = AppConfig.GetInt(2052) != 0;
			_isLoadVisible = AppConfig.GetInt(2056) != 0;
			_productImgPath = string.Empty;
			_currentResultData = SiteHolder.Site;
			_mobileViewPer = AppConfig.GetInt(2060);
			_pcViewPer = AppConfig.GetInt(2064);
			_mobileViewPerValue = AppConfig.GetInt(2068);
			_pcViewPerValue = AppConfig.GetInt(2072);
			_salesProductCnt = AppConfig.GetInt(2076);
			_isVisibleTop80Panel = AppConfig.GetInt(2080) != 0;
			_totalAvgClkAmt = AppConfig.GetInt(2084);
			_subtractSalesAmt = AppConfig.GetInt(2088);
			_subtractSalesCnt = AppConfig.GetInt(2092);
			_subtractAvgProductPrice = AppConfig.GetInt(2096);
			_recentSaleProductCount = AppConfig.GetInt(2100);
			_overSeaTpProductCount = AppConfig.GetInt(2104);
			_openDate1YearProductCount = AppConfig.GetInt(2108);
			_openDate6MonthProductCount = AppConfig.GetInt(2112);
			_openDate1MonthProductCount = AppConfig.GetInt(2116);
			_totalClkcnt = AppConfig.GetInt(2120);
			_nView1YearDocCount = AppConfig.GetInt(2124);
			_nView6MonthDocCount = AppConfig.GetInt(2128);
			_nView1MonthDocCount = AppConfig.GetInt(2132);
			_mainMessageBox = d;
		}
		/// <summary>
		/// The page title comes straight from the resource table, with no state involved.
		/// </summary>
		public string Name
		{
			get
			{
				return ResourceStrings.GetString(6810);
			}
		}
		/// <summary>
		/// When AppHost reports busy, the user gets a message and no thread starts. Otherwise the
		/// steps run in order: the call shared with the garbage-collect command, an early-exit
		/// check, a call with a configured flag, and finally creation and start of the worker
		/// thread.
		/// </summary>
		public void StartInitialization()
		{
			if (AppHost.IsBusy(AppConfig.GetInt(1744)))
			{
				AppHost.ShowMessage(null, ResourceStrings.GetString(3889), null, null, AppConfig.GetInt(1748));
			}
			else
			{
				// CollectGarbage in DelegateCache makes this same call, so starting initialization
				// does what GCCollectCommand does first.
				InstanceHolder0813.Invoke();
				// A true result here ends the method before InstanceHolder0043 runs and before any
				// thread is created.
				if (InstanceHolder0233.Invoke(this))
				{
					return;
				}
				// InstanceHolder0043 is called again at the end of RunInitialization and of
				// LoadStatistics with other configured flags, so this call marks the state held
				// while the work is running.
				InstanceHolder0043.Invoke(this, AppConfig.GetInt(1752) != 0);
				// The thread runs RunInitialization, so ComputeStatistics and the two closing
				// calls run off the calling thread.
				Thread o = InstanceHolder006.Invoke(new ThreadStart(this.RunInitialization));
				InstanceHolder0623.Call(o, AppConfig.GetInt(1756) != 0);
				// The thread is stored in AppHost.watchThread before InstanceHolder082.Call
				// receives it, so LoadStatistics can reach the same thread later.
				AppHost.watchThread = o;
				InstanceHolder082.Call(AppHost.watchThread);
			}
		}
		/// <summary>
		/// Resets the dashboard. Every target that ComputeStatistics writes (InstanceHolder070
		/// through InstanceHolder1153) gets a configured value here instead. The image path becomes
		/// empty, and SelfHolder150 receives SiteHolder.Site. The method then ends with the same
		/// two calls as RunInitialization.
		/// </summary>
		public void LoadStatistics()
		{
			if (AppHost.IsBusy(AppConfig.GetInt(1760)))
			{
				// When AppHost is busy, the worker thread stored by StartInitialization goes to
				// InstanceHolder1053.Call before any value is reset.
				InstanceHolder1053.Call(AppHost.watchThread);
			}
			InstanceHolder070.Invoke(this, string.Empty);
			SelfHolder150.Invoke(this, SiteHolder.Site);
			InstanceHolder82.Invoke(this, AppConfig.GetInt(1764));
			SelfHolder091.Invoke(this, AppConfig.GetInt(1768));
			InstanceHolder1443.Invoke(this, AppConfig.GetInt(1772));
			StaticHolder065.Invoke(this, AppConfig.GetInt(1776));
			StaticHolder088.Invoke(this, AppConfig.GetInt(1780));
			SharedHolder007.Invoke(this, AppConfig.GetInt(1784));
			InstanceHolder1204.Invoke(this, AppConfig.GetInt(1788));
			SharedHolder065.Invoke(this, AppConfig.GetInt(1792));
			InstanceHolder1102.Invoke(this, AppConfig.GetInt(1796));
			InstanceHolder0993.Invoke(this, AppConfig.GetInt(1800));
			SelfHolder019.Invoke(this, AppConfig.GetInt(1804));
			SelfHolder100.Invoke(this, AppConfig.GetInt(1808));
			InstanceHolder0712.Invoke(this, AppConfig.GetInt(1812));
			SharedHolder090.Invoke(this, AppConfig.GetInt(1816));
			SharedHolder088.Invoke(this, AppConfig.GetInt(1820));
			InstanceHolder1153.Invoke(this, AppConfig.GetInt(1824));
			InstanceHolder0043.Invoke(this, AppConfig.GetInt(1828) != 0);
			InstanceHolder1352.Invoke(this, AppConfig.GetInt(1832) != 0);
		}
		/// <summary>
		/// Every setter below assigns without comparing to the old value, so each assignment raises
		/// OnPropertyChanged even when nothing changed. Each notification name is looked up in
		/// ResourceStrings.
		/// </summary>
		public bool IsInitialize
		{
			get
			{
				return _isInitialize;
			}
			set
			{
				_isInitialize = value;
				OnPropertyChanged(ResourceStrings.GetString(4013));
			}
		}
		public bool IsLoadVisible
		{
			get
			{
				return _isLoadVisible;
			}
			set
			{
				_isLoadVisible = value;
				OnPropertyChanged(ResourceStrings.GetString(4038));
			}
		}
		public string ProductImgPath
		{
			get
			{
				return _productImgPath;
			}
			set
			{
				_productImgPath = value;
				OnPropertyChanged(ResourceStrings.GetString(6867));
			}
		}
		public ResultData CurrentResultData
		{
			get
			{
				return _currentResultData;
			}
			set
			{
				_currentResultData = value;
				OnPropertyChanged(ResourceStrings.GetString(6896));
			}
		}
		public int MobileViewPer
		{
			get
			{
				return _mobileViewPer;
			}
			set
			{
				_mobileViewPer = value;
				OnPropertyChanged(ResourceStrings.GetString(6931));
			}
		}
		public int PCViewPer
		{
			get
			{
				return _pcViewPer;
			}
			set
			{
				_pcViewPer = value;
				OnPropertyChanged(ResourceStrings.GetString(6958));
			}
		}
		public int MobileViewPerValue
		{
			get
			{
				return _mobileViewPerValue;
			}
			set
			{
				_mobileViewPerValue = value;
				OnPropertyChanged(ResourceStrings.GetString(6977));
			}
		}
		public int PCViewPerValue
		{
			get
			{
				return _pcViewPerValue;
			}
			set
			{
				_pcViewPerValue = value;
				OnPropertyChanged(ResourceStrings.GetString(7014));
			}
		}
		public int SalesProductCnt
		{
			get
			{
				return _salesProductCnt;
			}
			set
			{
				_salesProductCnt = value;
				OnPropertyChanged(ResourceStrings.GetString(7043));
			}
		}
		public bool IsVisibleTop80Panel
		{
			get
			{
				return _isVisibleTop80Panel;
			}
			set
			{
				_isVisibleTop80Panel = value;
				OnPropertyChanged(ResourceStrings.GetString(7074));
			}
		}
		public long TotalAvgClkAmt
		{
			get
			{
				return _totalAvgClkAmt;
			}
			set
			{
				_totalAvgClkAmt = value;
				OnPropertyChanged(ResourceStrings.GetString(7113));
			}
		}
		public long SubtractSalesAmt
		{
			get
			{
				return _subtractSalesAmt;
			}
			set
			{
				_subtractSalesAmt = value;
				OnPropertyChanged(ResourceStrings.GetString(7142));
			}
		}
		public long SubtractSalesCnt
		{
			get
			{
				return _subtractSalesCnt;
			}
			set
			{
				_subtractSalesCnt = value;
				OnPropertyChanged(ResourceStrings.GetString(7175));
			}
		}
		public long SubtractAvgProductPrice
		{
			get
			{
				return _subtractAvgProductPrice;
			}
			set
			{
				_subtractAvgProductPrice = value;
				OnPropertyChanged(ResourceStrings.GetString(7208));
			}
		}
		public long RecentSaleProductCount
		{
			get
			{
				return _recentSaleProductCount;
			}
			set
			{
				_recentSaleProductCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7255));
			}
		}
		public long OverSeaTpProductCount
		{
			get
			{
				return _overSeaTpProductCount;
			}
			set
			{
				_overSeaTpProductCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7300));
			}
		}
		public long OpenDate1YearProductCount
		{
			get
			{
				return _openDate1YearProductCount;
			}
			set
			{
				_openDate1YearProductCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7343));
			}
		}
		public long OpenDate6MonthProductCount
		{
			get
			{
				return _openDate6MonthProductCount;
			}
			set
			{
				_openDate6MonthProductCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7394));
			}
		}
		public long OpenDate1MonthProductCount
		{
			get
			{
				return _openDate1MonthProductCount;
			}
			set
			{
				_openDate1MonthProductCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7447));
			}
		}
		public long TotalClkcnt
		{
			get
			{
				return _totalClkcnt;
			}
			set
			{
				_totalClkcnt = value;
				OnPropertyChanged(ResourceStrings.GetString(7500));
			}
		}
		public long NView1YearDocCount
		{
			get
			{
				return _nView1YearDocCount;
			}
			set
			{
				_nView1YearDocCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7523));
			}
		}
		public long NView6MonthDocCount
		{
			get
			{
				return _nView6MonthDocCount;
			}
			set
			{
				_nView6MonthDocCount = value;
				// This property is the only one that notifies with a literal name instead of a
				// resource lookup. Renaming the property means editing this string.
				OnPropertyChanged("NView6MonthDocCount");
			}
		}
		public long NView1MonthDocCount
		{
			get
			{
				return _nView1MonthDocCount;
			}
			set
			{
				_nView1MonthDocCount = value;
				OnPropertyChanged(ResourceStrings.GetString(7560));
			}
		}
		/// <summary>
		/// The handler delegate lives in a static DelegateCache field, so all view models share one
		/// delegate while each keeps its own command. WindowCloseCommand and WindowMinimizeCommand
		/// use the same pattern.
		/// </summary>
		public ICommand GCCollectCommand
		{
			get
			{
				if (_gcCollectCommand == null)
				{
					_gcCollectCommand = new RelayCommand(DelegateCache.gcCollectHandler ?? (DelegateCache.gcCollectHandler = new Action<object>(DelegateCache.Instance.CollectGarbage)));
				}
				return _gcCollectCommand;
			}
		}
		public ICommand WindowCloseCommand
		{
			get
			{
				if (_windowCloseCommand == null)
				{
					_windowCloseCommand = new RelayCommand(DelegateCache.closeWindowHandler ?? (DelegateCache.closeWindowHandler = new Action<object>(DelegateCache.Instance.CloseWindow)));
				}
				return _windowCloseCommand;
			}
		}
		public ICommand WindowMinimizeCommand
		{
			get
			{
				if (_windowMinimizeCommand == null)
				{
					_windowMinimizeCommand = new RelayCommand(DelegateCache.minimizeWindowHandler ?? (DelegateCache.minimizeWindowHandler = new Action<object>(DelegateCache.Instance.MinimizeWindow)));
				}
				return _windowMinimizeCommand;
			}
		}
		/// <summary>
		/// Unlike the three commands above, this one binds to an instance method, because
		/// RestoreWindow needs this view model's _mainMessageBox.
		/// </summary>
		public ICommand WindowRestoreCommand
		{
			get
			{
				if (_windowRestoreCommand == null)
				{
					_windowRestoreCommand = new RelayCommand(new Action<object>(this.RestoreWindow));
				}
				return _windowRestoreCommand;
			}
		}
		public ICommand VisibleTop80PanelCommand
		{
			get
			{
				if (_visibleTop80PanelCommand == null)
				{
					_visibleTop80PanelCommand = new RelayCommand(new Action<object>(this.ToggleTop80Panel));
				}
				return _visibleTop80PanelCommand;
			}
		}
		/// <summary>
		/// Each Goto... handler ignores the command parameter and calls the matching Open...Url
		/// method.
		/// </summary>
		public ICommand GotoNaverCommand
		{
			get
			{
				if (_gotoNaverCommand == null)
				{
					_gotoNaverCommand = new RelayCommand(new Action<object>(this.GotoNaver));
				}
				return _gotoNaverCommand;
			}
		}
		public ICommand GotoNaverShoppingCommand
		{
			get
			{
				if (_gotoNaverShoppingCommand == null)
				{
					_gotoNaverShoppingCommand = new RelayCommand(new Action<object>(this.GotoNaverShopping));
				}
				return _gotoNaverShoppingCommand;
			}
		}
		public ICommand GotoCoupangCommand
		{
			get
			{
				if (_gotoCoupangCommand == null)
				{
					_gotoCoupangCommand = new RelayCommand(new Action<object>(this.GotoCoupang));
				}
				return _gotoCoupangCommand;
			}
		}
		public ICommand Goto1688Command
		{
			get
			{
				if (_goto1688Command == null)
				{
					_goto1688Command = new RelayCommand(new Action<object>(this.Goto1688));
				}
				return _goto1688Command;
			}
		}
		public ICommand GotoAlibabaCommand
		{
			get
			{
				if (_gotoAlibabaCommand == null)
				{
					_gotoAlibabaCommand = new RelayCommand(new Action<object>(this.GotoAlibaba));
				}
				return _gotoAlibabaCommand;
			}
		}
		public ICommand GotoKaKaoShopCommand
		{
			get
			{
				if (_gotoKaKaoShopCommand == null)
				{
					_gotoKaKaoShopCommand = new RelayCommand(new Action<object>(this.GotoKaKaoShop));
				}
				return _gotoKaKaoShopCommand;
			}
		}
		public ICommand GotoKaKaoGiftCommand
		{
			get
			{
				if (_gotoKaKaoGiftCommand == null)
				{
					_gotoKaKaoGiftCommand = new RelayCommand(new Action<object>(this.GotoKaKaoGift));
				}
				return _gotoKaKaoGiftCommand;
			}
		}
		/// <summary>
		/// The only command whose parameter is used: GotoProductLink passes it on unchanged to
		/// OpenProductLink.
		/// </summary>
		public ICommand GotoProductLinkCommand
		{
			get
			{
				if (_gotoProductLinkCommand == null)
				{
					_gotoProductLinkCommand = new RelayCommand(new Action<object>(this.GotoProductLink));
				}
				return _gotoProductLinkCommand;
			}
		}
		public ICommand SaveExcelCommand
		{
			get
			{
				if (_saveExcelCmd == null)
				{
					_saveExcelCmd = new RelayCommand(new Action<object>(this.SaveExcel));
				}
				return _saveExcelCmd;
			}
		}
		/// <summary>
		/// Writes every dashboard figure in one pass, reading the source through
		/// InstanceHolder0702.Invoke(this) each time. Any exception is logged and a generic message
		/// is shown. Figures written before the failing step keep their new values, and later ones
		/// keep their old values.
		/// </summary>
		public void ComputeStatistics()
		{
			try
			{
				ProductDashboardViewModel p = this;
				string imagePath;
				// The && tests for null first, so InstanceHolder0232 is never called on a null
				// sequence. When the test fails, or the value is not above the configured
				// threshold, a resource string is used as the image path instead.
				if (SharedHolder147.Call(InstanceHolder0702.Invoke(this)) != null && InstanceHolder0232.Call(SharedHolder147.Call(InstanceHolder0702.Invoke(this))) > AppConfig.GetInt(1836))
				{
					imagePath = InstanceHolder1013.Call(SelfHolder066.Call(SharedHolder147.Call(InstanceHolder0702.Invoke(this)), AppConfig.GetInt(1840)));
				}
				else
				{
					imagePath = ResourceStrings.GetString(7599);
				}
				InstanceHolder070.Invoke(p, imagePath);
				StaticHolder098.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(7722), InstanceHolder1462.Invoke(this)));
				ProductDashboardViewModel ac = this;
				long m = StaticHolder124.Call(InstanceHolder0702.Invoke(this));
				// The long from StaticHolder124 is formatted by InstanceHolder0713 (the same
				// formatter used for the export's long columns) and then converted by
				// InstanceHolder138 before it is stored.
				SharedHolder037.Invoke(ac, InstanceHolder138.Invoke(InstanceHolder0713.Invoke(ref m)));
				// The two readings are added before the division, and the divisor comes from
				// configuration.
				SingletonHolder32.Invoke(this, (InstanceHolder0302.Call(InstanceHolder0702.Invoke(this)) + SharedHolder055.Call(InstanceHolder0702.Invoke(this))) / AppConfig.GetInt(1844));
				double d = InstanceHolder0433.Call(InstanceHolder0702.Invoke(this));
				double e = OptionR.Call(InstanceHolder0702.Invoke(this));
				// l is the sum of the two values read just above. If both are zero, both shares
				// are 0 rather than the NaN that the division would give.
				double l = InstanceHolder0433.Call(InstanceHolder0702.Invoke(this)) + OptionR.Call(InstanceHolder0702.Invoke(this));
				// Each reading becomes a share of the total l, scaled by its own configured
				// factor. For example, with readings 30 and 70 and both factors 100, l is 100 and
				// the shares are 30 and 70.
				d = InstanceHolder1042.Invoke(l == 0 ? 0 : d * AppConfig.GetDouble(1848) / l);
				e = InstanceHolder1042.Invoke(l == 0 ? 0 : e * AppConfig.GetDouble(1856) / l);
				InstanceHolder1443.Invoke(this, AppConfig.GetInt(1864));
				// StaticHolder065 receives a configured value minus the converted e share.
				// InstanceHolder82 gets the e share itself and SelfHolder091 gets the d share.
				StaticHolder065.Invoke(this, AppConfig.GetInt(1868) - InstanceHolder138.Invoke(InstanceHolder1422.Invoke(ref e)));
				SelfHolder091.Invoke(this, InstanceHolder138.Invoke(InstanceHolder1422.Invoke(ref d)));
				InstanceHolder82.Invoke(this, InstanceHolder138.Invoke(InstanceHolder1422.Invoke(ref e)));
				// A four-slot object array alternates two resource labels with two values read
				// from this view model. The slot indexes come from configuration, so each must be
				// below the configured array length.
				object[] bk = ObjectArrayFactory.CreateObjectArray(AppConfig.GetInt(1872));
				bk[AppConfig.GetInt(1876)] = ResourceStrings.GetString(7765);
				bk[AppConfig.GetInt(1880)] = SelfHolder009.Invoke(this);
				bk[AppConfig.GetInt(1884)] = ResourceStrings.GetString(7800);
				bk[AppConfig.GetInt(1888)] = StaticHolder108.Invoke(this);
				StaticHolder098.Invoke(SharedHolder054.Invoke(bk));
				// This line and the next two each store the difference between two readings of the
				// same source object.
				StaticHolder088.Invoke(this, SharedHolder044.Call(InstanceHolder0702.Invoke(this)) - SelfHolder028.Call(InstanceHolder0702.Invoke(this)));
				SharedHolder007.Invoke(this, SingletonHolder19.Call(InstanceHolder0702.Invoke(this)) - StaticHolder112.Call(InstanceHolder0702.Invoke(this)));
				InstanceHolder1204.Invoke(this, InstanceHolder1004.Call(InstanceHolder0702.Invoke(this)) - InstanceHolder0312.Call(InstanceHolder0702.Invoke(this)));
				// This line and the next four count the ProductDetail items that match each cached
				// predicate. The predicates are created on first use and shared by all instances.
				// Unlike the image-path step, these lines have no null check: a null sequence
				// makes Enumerable.Count throw ArgumentNullException, which ends in the catch
				// block.
				SharedHolder065.Invoke(this, System.Linq.Enumerable.Count<ProductDetail>(SharedHolder147.Call(InstanceHolder0702.Invoke(this)), DelegateCache.firstPredicate ?? (DelegateCache.firstPredicate = new Func<ProductDetail, bool>(DelegateCache.Instance.IsOpenedProduct))));
				InstanceHolder1102.Invoke(this, System.Linq.Enumerable.Count<ProductDetail>(SharedHolder147.Call(InstanceHolder0702.Invoke(this)), DelegateCache.secondPredicate ?? (DelegateCache.secondPredicate = new Func<ProductDetail, bool>(DelegateCache.Instance.MatchesSecondFilter))));
				InstanceHolder0993.Invoke(this, System.Linq.Enumerable.Count<ProductDetail>(SharedHolder147.Call(InstanceHolder0702.Invoke(this)), DelegateCache.thirdPredicate ?? (DelegateCache.thirdPredicate = new Func<ProductDetail, bool>(DelegateCache.Instance.MatchesThirdFilter))));
				SelfHolder019.Invoke(this, System.Linq.Enumerable.Count<ProductDetail>(SharedHolder147.Call(InstanceHolder0702.Invoke(this)), DelegateCache.fourthPredicate ?? (DelegateCache.fourthPredicate = new Func<ProductDetail, bool>(DelegateCache.Instance.MatchesFourthFilter))));
				SelfHolder100.Invoke(this, System.Linq.Enumerable.Count<ProductDetail>(SharedHolder147.Call(InstanceHolder0702.Invoke(this)), DelegateCache.fifthPredicate ?? (DelegateCache.fifthPredicate = new Func<ProductDetail, bool>(DelegateCache.Instance.MatchesFifthFilter))));
				ProductDashboardViewModel dm = this;
				// Two double readings are each converted by InstanceHolder1422 and StaticHolder049
				// before being added. The variable n is reused for the second reading.
				double n = SelfHolder093.Call(InstanceHolder0702.Invoke(this));
				long dq = StaticHolder049.Invoke(InstanceHolder1422.Invoke(ref n));
				n = StaticHolder029.Call(InstanceHolder0702.Invoke(this));
				InstanceHolder0712.Invoke(dm, dq + StaticHolder049.Invoke(InstanceHolder1422.Invoke(ref n)));
				// This line and the next two each store the sum of two readings of the source
				// object.
				SharedHolder090.Invoke(this, InstanceHolder1262.Call(InstanceHolder0702.Invoke(this)) + SingletonHolder34.Call(InstanceHolder0702.Invoke(this)));
				SharedHolder088.Invoke(this, InstanceHolder0582.Call(InstanceHolder0702.Invoke(this)) + InstanceHolder0642.Call(InstanceHolder0702.Invoke(this)));
				InstanceHolder1153.Invoke(this, InstanceHolder0633.Call(InstanceHolder0702.Invoke(this)) + InstanceHolder029.Call(InstanceHolder0702.Invoke(this)));
			}
			catch (Exception ex)
			{
				// Every catch block in this class shows the same resource message, 5955. Only the
				// configured final argument differs.
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1892));
			}
		}
		/// <summary>
		/// Does nothing when the source object equals SiteHolder.Site, which is the constructor's
		/// starting value. Otherwise a resource prefix is joined with the InstanceHolder0972 value
		/// and passed to SelfHolder089.Invoke. The returned Process is not used further. The other
		/// Open...Url methods follow the same steps with different prefixes.
		/// </summary>
		public void OpenNaverUrl()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					Process q = SelfHolder089.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(7807), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this))));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1896));
			}
		}
		public void OpenNaverShoppingUrl()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					Process q = SelfHolder089.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(7896), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this))));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1900));
			}
		}
		public void OpenCoupangUrl()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					Process q = SelfHolder089.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(8019), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this))));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1904));
			}
		}
		public void Open1688Url()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					Process q = SelfHolder089.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(8092), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this))));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1908));
			}
		}
		public void OpenAlibabaUrl()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					Process q = SelfHolder089.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(8203), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this))));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1912));
			}
		}
		public void OpenKaKaoShopUrl()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					Process q = SelfHolder089.Invoke(InstanceHolder0362.Invoke(ResourceStrings.GetString(8369), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this))));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1916));
			}
		}
		public void OpenKaKaoGiftUrl()
		{
			try
			{
				if (InstanceHolder0702.Invoke(this) == SiteHolder.Site)
				{
				}
				else
				{
					// Unlike the other Open...Url methods, this one wraps the value between a
					// prefix and a suffix using the three-argument SharedHolder059.
					Process r = SelfHolder089.Invoke(SharedHolder059.Invoke(ResourceStrings.GetString(8466), InstanceHolder0972.Call(InstanceHolder0702.Invoke(this)), ResourceStrings.GetString(8553)));
				}
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(1920));
			}
		}
		/// <summary>
		/// When the list from InstanceHolder59 holds fewer items than the configured minimum, only
		/// a message is shown and nothing is written. Otherwise the export writes a header and then
		/// one line per item.
		/// </summary>
		public void SaveExcelFile()
		{
			try
			{
				if (InstanceHolder0232.Call(InstanceHolder59.Call(InstanceHolder0702.Invoke(this))) < AppConfig.GetInt(1932))
				{
					AppHost.ShowMessage(null, ResourceStrings.GetString(4628), null, null, AppConfig.GetInt(1936));
				}
				else
				{
					// The path parts are placed by configured indexes. Each index must be below
					// the configured array size, or an IndexOutOfRangeException ends in the catch
					// block. StaticHolder048 later combines the parts in array order.
					string[] ac = StringArrayFactory.CreateStringArray(AppConfig.GetInt(1940));
					ac[AppConfig.GetInt(1944)] = InstanceHolder103.Invoke((Environment.SpecialFolder)AppConfig.GetInt(1948));
					ac[AppConfig.GetInt(1952)] = ResourceStrings.GetString(8606);
					string [] aj = ac;
					int ak = AppConfig.GetInt(1956);
					DateTime now = SelfHolder109.Invoke();
					// The DateTime from SelfHolder109 is formatted with resource pattern 712, and
					// the item count fills a later slot.
					aj[ak] = SharedHolder063.Invoke(ref now, ResourceStrings.GetString(712));
					ac[AppConfig.GetInt(1960)] = ResourceStrings.GetString(4716);
					string[] countSlot = ac;
					int countIndex = AppConfig.GetInt(1964);
					int m = InstanceHolder0232.Call(InstanceHolder59.Call(InstanceHolder0702.Invoke(this)));
					countSlot[countIndex] = SelfHolder145.Invoke(ref m);
					ac[AppConfig.GetInt(1968)] = ResourceStrings.GetString(4723);
					string d = StaticHolder048.Invoke(ac);
					// The header text is written to path d before any row, with the configured
					// flag passed through StaticHolder090.
					SelfHolder021.Invoke(d, ResourceStrings.GetString(8669), StaticHolder090.Invoke(AppConfig.GetInt(1972) != 0));
					// The list enumerator is a struct, so it is passed by ref. A copy would not
					// advance the one held in n. If the list changes while rows are being written,
					// the enumerator throws InvalidOperationException and the general catch
					// handles it.
					List<ProductDetail>.Enumerator n = SharedHolder140.Call(InstanceHolder59.Call(InstanceHolder0702.Invoke(this)));
					try
					{
						while (InstanceHolder058.Invoke(ref n))
						{
							ProductDetail o = StaticHolder101.Invoke(ref n);
							string p = string.Empty;
							// One row array is built per item from the configured column indexes.
							// m is reused here, so it holds the first column's value, not the
							// count. The four long columns share the formatter used by
							// ComputeStatistics.
							string[] bi = StringArrayFactory.CreateStringArray(AppConfig.GetInt(1976));
							string [] bj = bi;
							int bk = AppConfig.GetInt(1980);
							m = StaticHolder072.Call(o);
							bj[bk] = SelfHolder145.Invoke(ref m);
							bi[AppConfig.GetInt(1984)] = StaticHolder118.Call(o);
							bi[AppConfig.GetInt(1988)] = InstanceHolder039.Call(o);
							string[] bt = bi;
							int bu = AppConfig.GetInt(1992);
							long r = InstanceHolder90.Call(o);
							bt[bu] = InstanceHolder0713.Invoke(ref r);
							string[] bx = bi;
							int by = AppConfig.GetInt(1996);
							r = InstanceHolder1333.Call(o);
							bx[by] = InstanceHolder0713.Invoke(ref r);
							string[] cb = bi;
							int cc = AppConfig.GetInt(2000);
							r = SelfHolder081.Call(o);
							cb[cc] = InstanceHolder0713.Invoke(ref r);
							string[] cf = bi;
							int cg = AppConfig.GetInt(2004);
							r = InstanceHolder141.Call(o);
							cf[cg] = InstanceHolder0713.Invoke(ref r);
							bi[AppConfig.GetInt(2008)] = InstanceHolder0592.Call(o);
							string[] q = bi;
							string[] s = q;
							// Start, bound and step all come from configuration. The step must be
							// positive for the loop to end.
							for (int t = AppConfig.GetInt(2012); t < (int)LengthHolder.GetLength(s); t += AppConfig.GetInt(2020))
							{
								string u = s[t];
								// A value is added only when the test result equals the configured
								// flag. A skipped value still gets its separator, so later values
								// keep their columns.
								if ((InstanceHolder99.Invoke(SharedHolder072.Call(u)) ? 1 : 0) == AppConfig.GetInt(2016))
								{
									// Four resource strings are removed from each value. The last
									// one removed is the column separator that is appended right
									// after, and the second is the line end added at 820. So
									// neither can appear inside a value and shift the columns.
									p = SharedHolder059.Invoke(p, InstanceHolder1083.Call(InstanceHolder1083.Call(InstanceHolder1083.Call(InstanceHolder1083.Call(u, ResourceStrings.GetString(5924), ""), ResourceStrings.GetString(5927), ""), ResourceStrings.GetString(5930), ""), ResourceStrings.GetString(5933), ""), ResourceStrings.GetString(5933));
								}
								else
								{
									p += ResourceStrings.GetString(5933);
								}
							}
							// Appends the line end, the same string that was removed from every
							// value above.
							p = InstanceHolder0362.Invoke(p, ResourceStrings.GetString(5927));
							// The row is written only if the joined text passes the same test used
							// for each value.
							if ((InstanceHolder99.Invoke(SharedHolder072.Call(p)) ? 1 : 0) == AppConfig.GetInt(2024))
							{
								SelfHolder021.Invoke(d, p, StaticHolder090.Invoke(AppConfig.GetInt(2028) != 0));
							}
						}
					}
					finally
					{
						// The finally block disposes the enumerator even when a row fails partway.
						n.Dispose();
					}
					// The success message is shown only after every row has been tried.
					AppHost.ShowMessage(null, ResourceStrings.GetString(5936), null, null, AppConfig.GetInt(2032));
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				AppHost.LogError(SharedHolder110.Call(ex));
				AppHost.ShowMessage(null, ResourceStrings.GetString(5955), null, null, AppConfig.GetInt(2036));
			}
		}
		/// <summary>
		/// Runs on the thread created by StartInitialization. ComputeStatistics catches its own
		/// exceptions, so the two closing calls, which match the end of LoadStatistics, run even
		/// when the computation fails.
		/// </summary>
		private void RunInitialization()
		{
			this.ComputeStatistics();
			InstanceHolder0043.Invoke(this, AppConfig.GetInt(2040) != 0);
			InstanceHolder1352.Invoke(this, AppConfig.GetInt(2044) != 0);
		}
		/// <summary>
		/// Passes the same SharedHolder075 result that CloseWindow and MinimizeWindow hand to
		/// AppHost.
		/// </summary>
		private void RestoreWindow(object d)
		{
			_mainMessageBox.ToggleWindowState(SharedHolder075.Invoke());
		}
		/// <summary>
		/// Compares the current SharedHolder143 reading with a configured value and passes the
		/// result on. For example, if that value is 0, a true reading sends false and a false
		/// reading sends true, so each call flips the panel.
		/// </summary>
		private void ToggleTop80Panel(object d)
		{
			InstanceHolder0932.Invoke(this, (SharedHolder143.Invoke(this) ? 1 : 0) == AppConfig.GetInt(2048));
		}
		private void GotoNaver(object d)
		{
			OpenNaverUrl();
		}
		private void GotoNaverShopping(object d)
		{
			OpenNaverShoppingUrl();
		}
		private void GotoCoupang(object d)
		{
			OpenCoupangUrl();
		}
		private void Goto1688(object d)
		{
			Open1688Url();
		}
		private void GotoAlibaba(object d)
		{
			OpenAlibabaUrl();
		}
		private void GotoKaKaoShop(object d)
		{
			OpenKaKaoShopUrl();
		}
		private void GotoKaKaoGift(object d)
		{
			OpenKaKaoGiftUrl();
		}
		private void GotoProductLink(object d)
		{
			OpenProductLink(d);
		}
		private void SaveExcel(object d)
		{
			SaveExcelFile();
		}
		[Serializable]
		internal sealed partial class DelegateCache
		{
			public DelegateCache()
			{
			}
			/// <summary>
			/// Instance is the target of every cached delegate. The static fields start null and
			/// are filled on first use without locking. If two threads race, the later write wins,
			/// and both delegates point to the same method.
			/// </summary>
			public static readonly ProductDashboardViewModel.DelegateCache Instance = new ProductDashboardViewModel.DelegateCache();
			public static Action<object> gcCollectHandler;
			public static Action<object> closeWindowHandler;
			public static Action<object> minimizeWindowHandler;
			public static Func<ProductDetail, bool> firstPredicate;
			public static Func<ProductDetail, bool> secondPredicate;
			public static Func<ProductDetail, bool> thirdPredicate;
			public static Func<ProductDetail, bool> fourthPredicate;
			public static Func<ProductDetail, bool> fifthPredicate;
			/// <summary>
			/// These three handlers ignore the command parameter.
			/// </summary>
			internal void CollectGarbage(object d)
			{
				InstanceHolder0813.Invoke();
			}
			internal void CloseWindow(object d)
			{
				AppHost.ManageWindowLifetime(SharedHolder075.Invoke());
			}
			internal void MinimizeWindow(object d)
			{
				AppHost.SetWindowState(SharedHolder075.Invoke());
			}
			/// <summary>
			/// When InstanceHolder0352 differs from the configured value, the configured fallback
			/// decides the result. When it matches, the product counts only if its InstanceHolder90
			/// value, which is also exported as a column, is above the configured threshold.
			/// </summary>
			internal bool IsOpenedProduct(ProductDetail d)
			{
				return (InstanceHolder0352.Call(d) != AppConfig.GetInt(10188) ? AppConfig.GetInt(10196) : (InstanceHolder90.Call(d) > AppConfig.GetInt(10192) ? 1 : 0)) != 0;
			}
		}
	}
}
