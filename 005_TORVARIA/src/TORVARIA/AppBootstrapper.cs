/*
 * Sets up a MEF container as the service locator for a bootstrapper base class, then opens
 * MainWindowViewModel as the root window. Configure builds the container and must run before
 * GetInstance, GetAllInstances or BuildUp, because all three read the container field, which stays
 * null until then.
 */
namespace TORVARIA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.Linq;
    using System.Windows;
    using Core;

    public class AppBootstrapper : Bootstrapper
    {
        CompositionContainer container;

        public AppBootstrapper()
            : base(true)
        {
        }

        protected override void Configure()
        {
            // The catalog covers every assembly listed in AssemblySource.Instance, so any exported
            // type in them can be resolved.
            var config = new AggregateCatalog(AssemblySource.Instance.Select(x => new AssemblyCatalog(x)).OfType<ComposablePartCatalog>());

            container = new CompositionContainer(config);

            var batch = new CompositionBatch();

            // These instances are registered directly, so every lookup of a contract gets the same
            // shared object.
            batch.AddExportedValue<IWindowManager>(new WindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            batch.AddExportedValue(container);
            batch.AddExportedValue(config);

            container.Compose(batch);
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            // An explicit key wins; otherwise the type's MEF contract name is used. If several
            // exports match, only the first is returned.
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

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // MainWindowViewModel is found through its Export attribute.
            DisplayRootViewFor(typeof(MainWindowViewModel));
        }

        protected override void BuildUp(object instance)
        {
            container.SatisfyImportsOnce(instance);
        }
    }
}
