// Stand-in for the MVVM framework the views were written against: finds the view of a view
// model by name, binds the two and shows it.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Core
{
    public interface IWindowManager
    {
        void ShowWindow(object rootModel);
    }

    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// The view of X.YViewModel is the window X.YView of the same assembly. Each Button
        /// named like a public method of the view model calls that method when clicked.
        /// </summary>
        public void ShowWindow(object rootModel)
        {
            Type modelType = rootModel.GetType();
            string viewName = modelType.FullName.Substring(0, modelType.FullName.Length - "Model".Length);
            Type viewType = modelType.Assembly.GetType(viewName, true);
            var window = (Window)Activator.CreateInstance(viewType);
            window.DataContext = rootModel;
            BindButtons(window, rootModel);
            Application.Current.MainWindow = window;
            window.Show();
        }

        private static void BindButtons(DependencyObject element, object model)
        {
            var button = element as Button;
            if (button != null && !string.IsNullOrEmpty(button.Name))
            {
                MethodInfo method = model.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == button.Name && m.GetParameters().Length == 0);
                if (method != null)
                {
                    button.Click += (sender, e) => method.Invoke(model, null);
                }
            }
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                var dependencyObject = child as DependencyObject;
                if (dependencyObject != null)
                {
                    BindButtons(dependencyObject, model);
                }
            }
        }
    }
}
