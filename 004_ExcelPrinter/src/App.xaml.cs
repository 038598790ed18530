using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Windows;
using Core;

namespace ExcelPrinter
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

    /// <summary>
    /// Exports from every assembly in AssemblySource are found here, and the view model is resolved
    /// through this container.
    /// </summary>
    public class AppBootstrapper : Bootstrapper
    {
        /// <summary>
        /// The command-line arguments; five of them make an unattended run of PrinterViewModel.
        /// </summary>
        public static string[] AppArgs = new string[0];

        private CompositionContainer container;

        /// <summary>
        /// The root view is shown from the application's Startup event, which follows Configure,
        /// rather than from an OnStartup override, so the class names no WPF type and its AppArgs
        /// can be read where WPF is absent.
        /// </summary>
        public AppBootstrapper() : base(true)
        {
            Application.Current.Startup += (sender, e) =>
            {
                AppArgs = e.Args;
                DisplayRootViewFor(typeof(PrinterViewModel));
            };
        }

        protected override void Configure()
        {
            var catalog = new AggregateCatalog(AssemblySource.Instance.Select(x => new AssemblyCatalog(x)).OfType<ComposablePartCatalog>());
            container = new CompositionContainer(catalog);
            var batch = new CompositionBatch();
            batch.AddExportedValue<IWindowManager>(new WindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            batch.AddExportedValue(container);
            batch.AddExportedValue(catalog);
            container.Compose(batch);
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            string contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var exports = container.GetExportedValues<object>(contract);
            if (exports.Count() > 0)
                return exports.First();
            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        protected override void BuildUp(object instance)
        {
            container.SatisfyImportsOnce(instance);
        }
    }
}
