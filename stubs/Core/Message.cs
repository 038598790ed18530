// Stand-in for the MVVM framework the views were written against: Message.Attach, which calls a
// method of the view model (the element's DataContext) when an event of the element is raised.
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace Core
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static string GetAttach(DependencyObject d)
        {
            return (string)d.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject d, string value)
        {
            d.SetValue(AttachProperty, value);
        }

        /// <summary>
        /// "[Event E] = [Action M]", several separated by ';'.
        /// </summary>
        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null || e.NewValue == null)
            {
                return;
            }
            foreach (Match match in Regex.Matches((string)e.NewValue, @"\[Event\s+(\w+)\]\s*=\s*\[Action\s+(\w+)(\(\))?\]"))
            {
                EventInfo eventInfo = element.GetType().GetEvent(match.Groups[1].Value);
                var action = new ActionHandler(element, match.Groups[2].Value);
                MethodInfo handle = typeof(ActionHandler).GetMethod("Handle");
                eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, action, handle));
            }
        }

        private class ActionHandler
        {
            private readonly FrameworkElement element;
            private readonly string methodName;

            public ActionHandler(FrameworkElement element, string methodName)
            {
                this.element = element;
                this.methodName = methodName;
            }

            public void Handle(object sender, EventArgs e)
            {
                object model = element.DataContext;
                MethodInfo method = model?.GetType().GetMethod(methodName, Type.EmptyTypes);
                if (method == null)
                {
                    throw new MissingMethodException(model?.GetType().FullName, methodName);
                }
                method.Invoke(model, null);
            }
        }
    }
}
