namespace App {
    /// <summary>
    /// MessageWindow
    /// </summary>
    public sealed partial class CloseableWindow : 
            System.Windows.Window {
        
        public CloseableWindow() {
            InitializeComponent();
        }
        
        private void IMG_CLOSE_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Close();
        }
        
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            Close();
        }
        
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // The configured value must be a numeric WPF Key value; KeyDown bubbles, so this also
            // fires while typing in the text box.
            if ((int)e.Key == AppConfig.GetInt(460)) {
                Close();
            }
        }
    }
}
