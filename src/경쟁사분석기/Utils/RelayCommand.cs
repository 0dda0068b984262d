using System;
using System.Windows.Input;

namespace 경쟁사분석기.Utils
{
    /// <summary>
    /// 화면의 버튼을 뷰모델의 동작에 연결하는 명령입니다.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Hooking RequerySuggested lets WPF re-query commands. CanExecute is always true, so bound
        /// buttons are never disabled.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // A null execute passed to the constructor fails here, not at construction.
            execute(parameter);
        }
    }
}
