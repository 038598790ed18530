// Stand-in for the MVVM framework the views were written against: its change notification,
// collections and event aggregator are handed on to Caliburn.Micro.Core.
namespace Core
{
    /// <summary>
    /// Base of the view models: NotifyOfPropertyChange(() => Property).
    /// </summary>
    public class PropertyChangedBase : Caliburn.Micro.PropertyChangedBase
    {
    }

    /// <summary>
    /// A collection that notifies the view of its changes.
    /// </summary>
    public class BindableCollection<T> : Caliburn.Micro.BindableCollection<T>
    {
    }

    /// <summary>
    /// Publishes messages to the subscribed handlers.
    /// </summary>
    public interface IEventAggregator : Caliburn.Micro.IEventAggregator
    {
    }

    public class EventAggregator : Caliburn.Micro.EventAggregator, IEventAggregator
    {
    }
}
