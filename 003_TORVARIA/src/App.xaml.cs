/*
 * Sets up a MEF composition container for the Bootstrapper base class and answers its service
 * lookups from it. Configure builds one AggregateCatalog from every assembly listed in
 * Core.AssemblySource.Instance. It then composes a batch that registers a window manager, an event
 * aggregator, and the container and catalog themselves. GetInstance, GetAllInstances and BuildUp
 * all read the container field, so they depend on Configure having run first. Startup then asks
 * for the root view of MainWindowViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using Core;
using Microsoft.Win32;

namespace TORVARIA
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
    public class AppBootstrapper : Bootstrapper
    {
        private CompositionContainer container;
        public AppBootstrapper() : base(true)
        {
        }
        protected override void Configure()
        {
            var l = new AggregateCatalog((from x in Core.AssemblySource.Instance select new AssemblyCatalog(x)).OfType<ComposablePartCatalog>());
            container = new CompositionContainer(l);
            var c = new CompositionBatch();
            c.AddExportedValue<IWindowManager>(new WindowManager());
            c.AddExportedValue<IEventAggregator>(new EventAggregator());
            // Exporting the container and the catalog lets composed parts import them like any
            // other service.
            c.AddExportedValue(container);
            c.AddExportedValue(l);
            container.Compose(c);
        }
        protected override object GetInstance(Type serviceType, string key)
        {
            // An empty or null key falls back to the contract name MEF derives from the type, so
            // lookups by type and by name share one path.
            string contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var exports = container.GetExportedValues<object>(contract);
            // When several exports match, only the first is returned; when none match, an
            // exception naming the contract is thrown.
            if (exports.Count() > 0)
                return exports.First();
            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }
        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            Bootstrapper.DisplayRootViewFor(typeof(MainWindowViewModel));
        }
        protected override void BuildUp(object instance)
        {
            container.SatisfyImportsOnce(instance);
        }
    }
}
