namespace 경쟁사분석기.WindoView {
    /// <summary>
    /// MessageWindow
    /// </summary>
    public sealed partial class Win_MessageBox : 
            System.Windows.Window {
        
        public Win_MessageBox() {
            InitializeComponent();
        }
        
        /// <summary>
        /// The close icon and the button both just close the window and record no answer, unlike
        /// the yes/no box.
        /// </summary>
        private void IMG_CLOSE_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Close();
        }
        
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            Close();
        }
    }
}
