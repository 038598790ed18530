// Stand-in for the window and dialog library the views were written against: its window is a
// plain WPF window.
using System.Windows;

namespace PM.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
