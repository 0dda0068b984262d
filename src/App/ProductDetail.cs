/*
 * Holds one product's display data as a bindable object built on ChartBuilderBase: image path,
 * mall and product names, link, sales figures, price, review and star counts, page, index and open
 * date. Each property setter stores the value in its backing field and then passes the property's
 * own name to OnPropertyChanged. There is no equality check, so assigning an unchanged value still
 * raises a notification. The constructor fills text fields with empty strings and most numeric
 * fields from AppConfig.GetInt, so callers normally overwrite them after construction.
 */
using Hardcodet.Wpf.TaskbarNotification;
using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace App
{
    public sealed class ProductDetail : ChartBuilderBase
    {
        private string imgpath;
        private string mallname;
        private string productname;
        private string productLink;
        private bool isOverSeaTp;
        private int index;
        private int page;
        private long totalSaleAmt;
        private long cumulationSaleAmt;
        private long recentSaleCount_;
        private long price;
        private DateTime openDate;
        /// <summary>
        /// _reviewcnt and _starcnt are not set in the constructor, so they start at 0 and 0.0 until
        /// ReviewCnt or StarCnt is assigned.
        /// </summary>
        private long _reviewcnt;
        private double _starcnt;

        public ProductDetail()
        {
            // Text fields start as empty strings rather than null, so bindings and string
            // operations on an unfilled product see empty text.
            this.imgpath = string.Empty;
            this.mallname = string.Empty;
            this.productname = string.Empty;
            this.productLink = string.Empty;
            // The flag is true for any nonzero configured value and false only for zero.
            this.isOverSeaTp = AppConfig.GetInt(6576) != 0;
            this.index = AppConfig.GetInt(6580);
            this.page = AppConfig.GetInt(6584);
            // These sales and price figures come from AppConfig.GetInt as int values and are
            // widened to long. Their starting values therefore stay within the int range, even
            // though the properties accept larger numbers.
            this.totalSaleAmt = AppConfig.GetInt(6588);
            this.cumulationSaleAmt = AppConfig.GetInt(6592);
            this.recentSaleCount_ = AppConfig.GetInt(6596);
            this.price = AppConfig.GetInt(6600);
            // OpenDate defaults to the local time at construction, so two products built at
            // different moments start with different dates.
            this.openDate = DateTime.Now;
        }

        public string ImagePath
        {
            get => this.imgpath;
            set
            {
                this.imgpath = value;
                this.OnPropertyChanged(nameof(this.ImagePath));
            }
        }

        public string MallName
        {
            get => this.mallname;
            set
            {
                this.mallname = value;
                this.OnPropertyChanged(nameof(this.MallName));
            }
        }

        public string ProductName
        {
            get => this.productname;
            set
            {
                this.productname = value;
                this.OnPropertyChanged(nameof(this.ProductName));
            }
        }

        public long ReviewCnt
        {
            get => this._reviewcnt;
            set
            {
                this._reviewcnt = value;
                this.OnPropertyChanged(nameof(ReviewCnt));
            }
        }

        public double StarCnt
        {
            get => this._starcnt;
            set
            {
                this._starcnt = value;
                this.OnPropertyChanged(nameof(StarCnt));
            }
        }
        
        public string ProductLink
        {
            get => this.productLink;
            set
            {
                this.productLink = value;
                this.OnPropertyChanged(nameof(this.ProductLink));
            }
        }

        /// <summary>
        /// 해외직구 여부
        /// </summary>
        public bool IsOverSeaTp
        {
            get => isOverSeaTp;
            set
            {
                this.isOverSeaTp = value;
                this.OnPropertyChanged(nameof(this.IsOverSeaTp));
            }
        }

        /// <summary>
        /// 누적 판매량
        /// </summary>
        public long cumulationSaleCount
        {
            // Backed by the cumulationSaleAmt field; listeners see the name cumulationSaleCount in
            // the change notification.
            get => this.cumulationSaleAmt;
            set
            {
                this.cumulationSaleAmt = value;
                this.OnPropertyChanged(nameof(this.cumulationSaleCount));
            }
        }

        /// <summary>
        /// 최근 판매량
        /// </summary>
        public long recentSaleCount
        {
            get => this.recentSaleCount_;
            set
            {
                this.recentSaleCount_ = value;
                this.OnPropertyChanged(nameof(this.recentSaleCount));
            }
        }

        /// <summary>
        /// 판매액
        /// </summary>
        public long TotalSalesAmt
        {
            // Stores into totalSaleAmt, whose name differs from the property's.
            get => this.totalSaleAmt;
            set
            {
                this.totalSaleAmt = value;
                OnPropertyChanged(nameof(TotalSalesAmt));
            }
        }

        /// <summary>
        /// 가격
        /// </summary>
        public long Price
        {
            get => this.price;
            set
            {
                this.price = value;
                this.OnPropertyChanged(nameof(this.Price));
            }
        }

        public int Page
        {
            get => this.page;
            set
            {
                this.page = value;
                this.OnPropertyChanged(nameof(this.Page));
            }
        }

        /// <summary>
        /// 개설일
        /// </summary>
        public DateTime OpenDate
        {
            get => this.openDate;
            set
            {
                this.openDate = value;
                this.OnPropertyChanged(nameof(this.OpenDate));
            }
        }

        public int Index
        {
            get => this.index;
            set
            {
                this.index = value;
                this.OnPropertyChanged(nameof(this.Index));
            }
        }
    }
 }
