// Stand-in for the window and dialog library the views were written against: its message dialog
// is shown as a WPF MessageBox owned by the window, with the settings' button texts.
using System.Threading.Tasks;
using System.Windows;
using PM.Metro.Controls;

namespace PM.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative,
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative,
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; } = "OK";

        public string NegativeButtonText { get; set; } = "Cancel";
    }

    public static class DialogManager
    {
        /// <summary>
        /// Shows the message on the window's dispatcher; the task ends with the button pressed.
        /// With two buttons, Yes stands for the affirmative text and No for the negative one.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            settings = settings ?? new MetroDialogSettings();
            return window.Dispatcher.InvokeAsync(() =>
            {
                if (style == MessageDialogStyle.Affirmative)
                {
                    MessageBox.Show(window, message, title, MessageBoxButton.OK);
                    return MessageDialogResult.Affirmative;
                }
                MessageBoxResult result = MessageBox.Show(window,
                    message + "\n\nYes: " + settings.AffirmativeButtonText + "    No: " + settings.NegativeButtonText,
                    title, MessageBoxButton.YesNo);
                return result == MessageBoxResult.Yes ? MessageDialogResult.Affirmative : MessageDialogResult.Negative;
            }).Task;
        }
    }
}
