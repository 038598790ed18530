// Stand-in for the MVVM framework the views were written against: the start of an application,
// the assemblies it looks in, and its root window.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace Core
{
    /// <summary>
    /// The assemblies in which exports, view models and views are looked for.
    /// </summary>
    public static class AssemblySource
    {
        public static readonly List<Assembly> Instance = new List<Assembly>();
    }

    /// <summary>
    /// Declared as a resource of the application: when the application starts it calls
    /// Configure, then OnStartup, which shows the root view.
    /// </summary>
    public class Bootstrapper
    {
        private static Bootstrapper current;

        public Bootstrapper(bool useApplication = true)
        {
            current = this;
            if (useApplication && Application.Current != null)
            {
                Assembly assembly = Application.Current.GetType().Assembly;
                if (!AssemblySource.Instance.Contains(assembly))
                {
                    AssemblySource.Instance.Add(assembly);
                }
                Application.Current.Startup += (sender, e) =>
                {
                    Configure();
                    OnStartup(sender, e);
                };
            }
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type serviceType, string key)
        {
            return Activator.CreateInstance(serviceType);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return new[] { GetInstance(serviceType, null) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        /// <summary>
        /// Takes the view model from the container and shows its view as the main window.
        /// </summary>
        public static void DisplayRootViewFor(Type viewModelType)
        {
            object viewModel = current.GetInstance(viewModelType, null);
            var windowManager = current.GetInstance(typeof(IWindowManager), null) as IWindowManager ?? new WindowManager();
            windowManager.ShowWindow(viewModel);
        }
    }
}
