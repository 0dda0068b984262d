/*
 * Provides three bindable option holders for search settings, each built on ChartBuilderBase: a
 * filter choice, a choice between two entries, and a start and end page range. Each constructor
 * fills its list or lists with localized strings from ResourceStrings.Get. It then selects the
 * first entry of each list by fetching the same resource key again. Setters store the new value
 * and raise OnPropertyChanged with their own name, whether or not the value changed. Nothing ties
 * a selected value to its list, so a caller may assign a selection that is not among the entries.
 */
using Hardcodet.Wpf.TaskbarNotification;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Media.Effects;

namespace App
{
    /// <summary>
    /// Choices for the search filter. The starting selection reads the same resource string as the
    /// first list entry, so the two stay equal.
    /// </summary>
    public sealed class SearchFilterOption : ChartBuilderBase
    {
        private string _selectedFilterOption;
        /// <summary>
        /// The list is handed out by reference. Adding or removing items in it raises no
        /// notification, so a caller that changes the choices should assign a new list through
        /// FilterOption.
        /// </summary>
        private List<string> _filterOption;

        public SearchFilterOption()
        {
            this._selectedFilterOption = ResourceStrings.Get(11965);
            this._filterOption = new List<string>
            {
                ResourceStrings.Get(11965),
                ResourceStrings.Get(11983),
                ResourceStrings.Get(12013),
                ResourceStrings.Get(12043),
                ResourceStrings.Get(12061)
            };
        }

        public string SelectedFilterOption
        {
            get => this._selectedFilterOption;
            set
            {
                this._selectedFilterOption = value;
                OnPropertyChanged(nameof(this.SelectedFilterOption));
            }
        }

        public List<string> FilterOption
        {
            get => this._filterOption;
            set
            {
                this._filterOption = value;
                OnPropertyChanged(nameof(this.FilterOption));
            }
        }
    }

    /// <summary>
    /// Starts with exactly two entries, the first of them selected.
    /// </summary>
    public sealed class MultiOptionSelector : ChartBuilderBase
    {
        private List<string> _multiOptionData;
        private string _selectedMultiOption;

        public MultiOptionSelector()
        {
            this._multiOptionData = new List<string>
            {
                ResourceStrings.Get(12085),
                ResourceStrings.Get(26892)
            };
            // Fetches the key of the first list entry again, so the starting selection equals
            // MultiOptionData[0] while the list is unchanged.
            this._selectedMultiOption = ResourceStrings.Get(12085);
        }

        public List<string> MultiOptionData
        {
            get => this._multiOptionData;
            set
            {
                this._multiOptionData = value;
                OnPropertyChanged(nameof(this.MultiOptionData));
            }
        }

        public string SelectedMultiOption
        {
            get => this._selectedMultiOption;
            set
            {
                this._selectedMultiOption = value;
                OnPropertyChanged(nameof(this.SelectedMultiOption));
            }
        }
    }

    public sealed class PageRangeOptions : ChartBuilderBase
    {
        private string _selectedStartPageOption;
        private List<string> _startPageOption;
        private string _selectedEndPageOption;
        private List<string> _endPageOption;

        public PageRangeOptions()
        {
            // The start selection matches StartPageOption[0] because both read the same resource
            // key.
            this._selectedStartPageOption = ResourceStrings.Get(12349);
            // Nine start choices here and nine end choices below, each list built from its own set
            // of keys.
            this._startPageOption = new List<string>
            {
                ResourceStrings.Get(12349),
                ResourceStrings.Get(13120),
                ResourceStrings.Get(4010),
                ResourceStrings.Get(27047),
                ResourceStrings.Get(11745),
                ResourceStrings.Get(27050),
                ResourceStrings.Get(27053),
                ResourceStrings.Get(27056),
                ResourceStrings.Get(27059)
            };
            // The end selection likewise matches EndPageOption[0]. The start and end selections
            // are never compared, so nothing here keeps the chosen start page at or before the
            // chosen end page.
            this._selectedEndPageOption = ResourceStrings.Get(11748);
            this._endPageOption = new List<string>
            {
                ResourceStrings.Get(11748),
                ResourceStrings.Get(27062),
                ResourceStrings.Get(27067),
                ResourceStrings.Get(27072),
                ResourceStrings.Get(27077),
                ResourceStrings.Get(27082),
                ResourceStrings.Get(27087),
                ResourceStrings.Get(27092),
                ResourceStrings.Get(17373)
            };
        }

        public string SelectedStartPageOption
        {
            get => this._selectedStartPageOption;
            set
            {
                this._selectedStartPageOption = value;
                OnPropertyChanged(nameof(this.SelectedStartPageOption));
            }
        }

        public List<string> StartPageOption
        {
            get => this._startPageOption;
            set
            {
                this._startPageOption = value;
                OnPropertyChanged(nameof(this.StartPageOption));
            }
        }

        public string SelectedEndPageOption
        {
            get => this._selectedEndPageOption;
            set
            {
                this._selectedEndPageOption = value;
                OnPropertyChanged(nameof(this.SelectedEndPageOption));
            }
        }

        /// <summary>
        /// Replacing EndPageOption does not reset SelectedEndPageOption, so after a swap the
        /// selection may name a string that is absent from the new list.
        /// </summary>
        public List<string> EndPageOption
        {
            get => this._endPageOption;
            set
            {
                this._endPageOption = value;
                OnPropertyChanged(nameof(this.EndPageOption));
            }
        }
    }
}
