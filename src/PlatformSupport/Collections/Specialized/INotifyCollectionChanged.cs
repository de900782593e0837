/*
 * Exposes a single CollectionChanged event of the NotifyCollectionChangedEventHandler type.
 */
namespace PlatformSupport.Collections.Specialized
{
	public interface INotifyCollectionChanged
	{
		event NotifyCollectionChangedEventHandler CollectionChanged;
	}
}
