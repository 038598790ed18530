/*
 * Keeps at most one progress window, owned by the registered main window, and shows, updates or
 * closes it through that window's dispatcher. The int? overload closes the window on null, and the
 * bool overload only shows or updates it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ExcelPrinter.Tools
{
    /// <summary>
    /// A progress window over the main window, callable from any thread: shown or updated by each
    /// call, closed by a null value.
    /// </summary>
    public static class ProgressBarTools
    {
        /// <summary>
        /// These three fields are shared by all calls and are read or written only inside the
        /// dispatcher callback, on the UI thread.
        /// </summary>
        private static Window progressWindow;
        private static TextBlock messageText;
        private static ProgressBar progressBar;

        public static Task ShowProgress(string title, string message, bool isIndeterminate)
        {
            return Show(title, message, isIndeterminate, 0, false);
        }

        public static Task ShowProgress(string title, string message, int? value)
        {
            // For example, value 40 shows the bar at 40 of 100, and null passes close = true,
            // which closes the window.
            return Show(title, message, false, value ?? 0, !value.HasValue);
        }

        private static Task Show(string title, string message, bool isIndeterminate, int value, bool close)
        {
            Window owner = CommonTools.GetDialogWindow();
            // Invoke is synchronous, so the window has been updated or closed by the time this
            // method returns.
            owner.Dispatcher.Invoke(new Action(() =>
            {
                if (close)
                {
                    // A close request when no window is open does nothing.
                    progressWindow?.Close();
                    progressWindow = null;
                    return;
                }
                // Only the first call after a close builds the window; later calls reuse it and
                // change only its text and bar.
                if (progressWindow == null)
                {
                    messageText = new TextBlock { Margin = new Thickness(12) };
                    progressBar = new ProgressBar { Height = 14, Margin = new Thickness(12), Maximum = 100 };
                    var panel = new StackPanel();
                    panel.Children.Add(messageText);
                    panel.Children.Add(progressBar);
                    progressWindow = new Window { Owner = owner, Width = 360, SizeToContent = SizeToContent.Height, WindowStartupLocation = WindowStartupLocation.CenterOwner, Content = panel };
                    progressWindow.Show();
                }
                progressWindow.Title = title;
                messageText.Text = message;
                progressBar.IsIndeterminate = isIndeterminate;
                // Maximum is 100, and a WPF ProgressBar keeps Value between its minimum and
                // maximum, so 150 shows as 100.
                progressBar.Value = value;
            }));
            // All the work is already done, so the caller gets a task that has already completed.
            return Task.FromResult(0);
        }
    }
}
