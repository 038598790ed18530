using System.Windows;
using PM.Metro.Controls;

namespace ExcelPrinter
{
    /// <summary>
    /// Interaction logic for PrinterView.xaml
    /// </summary>
    public partial class PrinterView : MetroWindow
    {
        public PrinterView()
        {
            InitializeComponent();
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands this window to the view model, which starts an unattended run from here.
            ((PrinterViewModel)DataContext).Loaded(this);
        }
    }
}
