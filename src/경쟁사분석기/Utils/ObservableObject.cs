using System.ComponentModel;

namespace 경쟁사분석기.Utils
{
    /// <summary>
    /// 바인딩되는 클래스의 공통 부모입니다. 속성 변경을 화면에 알립니다.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers this does nothing. The name must match the property name exactly, or
        /// bindings never refresh.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Same as OnPropertyChanged.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
