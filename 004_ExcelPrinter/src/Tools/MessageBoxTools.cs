/*
 * Shows a message dialog on the window registered through CommonTools, on that window's UI thread,
 * so any thread may call it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using PM.Metro.Controls;
using PM.Metro.Controls.Dialogs;

namespace ExcelPrinter.Tools
{
    /// <summary>
    /// Message dialogs on the main window, callable from any thread.
    /// </summary>
    public static class MessageBoxTools
    {
        public static Window Window
        {
            get { return CommonTools.GetDialogWindow(); }
        }

        public static Task<MessageDialogResult> ShowMessage(string title, string message, MessageDialogStyle style,
            string affirmativeButtonText, string negativeButtonText, string firstAuxiliaryButtonText, string secondAuxiliaryButtonText)
        {
            // SetDialogWindow must have been called first; otherwise window is null and the next
            // line throws.
            var window = (MetroWindow)Window;
            // Invoke waits only until the dialog has been started and returns its task; awaiting
            // that task waits for the button the user presses.
            return window.Dispatcher.Invoke(new Func<Task<MessageDialogResult>>(() => DialogManager.ShowMessageAsync(window, title, message, style,
                new MetroDialogSettings()
                {
                    AffirmativeButtonText = affirmativeButtonText,
                    NegativeButtonText = negativeButtonText
                })));
        }
    }
}
