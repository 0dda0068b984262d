using 경쟁사분석기.Utils;

namespace 경쟁사분석기.Model
{
    public sealed class KeyWordData : ObservableObject
    {
        private bool _isChecked;
        private int _num;
        private string _keyWord = string.Empty;
        private string _state;
        private string _visible1;
        private string _visible2;
        private string _color;
        private string _buttonB;
        private string _imgSource;
        private string _fore;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;

                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Num and KeyWord raise no change notice, so bound views won't see changes made after
        /// binding.
        /// </summary>
        public int Num
        {
            get => _num;
            set => _num = value;
        }

        public string KeyWord
        {
            get => _keyWord;
            set => _keyWord = value;
        }

        public string State
        {
            get => _state;
            set
            {
                _state = value;

                OnPropertyChanged("State");
            }
        }

        public string Visible1
        {
            get => _visible1;
            set
            {
                _visible1 = value;

                OnPropertyChanged("Visible1");
            }
        }

        public string Visible2
        {
            get => _visible2;
            set
            {
                _visible2 = value;

                OnPropertyChanged("Visible2");
            }
        }

        public string Color
        {
            get => _color;
            set
            {
                _color = value;

                OnPropertyChanged("Color");
            }
        }

        public string ButtonB
        {
            get => _buttonB;
            set
            {
                _buttonB = value;

                OnPropertyChanged("ButtonB");
            }
        }

        public string ImgSource
        {
            get => _imgSource;
            set
            {
                _imgSource = value;

                OnPropertyChanged("ImgSource");
            }
        }

        // 글자색
        public string Fore
        {
            get => _fore;
            set
            {
                _fore = value;

                OnPropertyChanged("Fore");
            }
        }
    }
}
