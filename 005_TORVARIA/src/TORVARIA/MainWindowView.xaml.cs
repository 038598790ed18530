/*
 * Code-behind for the main window; it only hands itself to the view model.
 */
namespace TORVARIA {
    using Newtonsoft.Json;
    using System.Windows;
    
    
    /// <summary>
    /// Interaction logic for MainWindowView.xaml
    /// </summary>
    public partial class MainWindowView : PM.Metro.Controls.MetroWindow {
        
        public MainWindowView() {
            this.InitializeComponent();
        }
        
        #region Methods

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // ToInterface1 uses this static reference for every dialog and dispatcher call.
            MainWindowViewModel.Window = this;
        }
        #endregion
    }
}
