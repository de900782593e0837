/*
 * Event handler delegate that receives the sender and NotifyCollectionChangedEventArgs for a
 * collection change.
 */
namespace PlatformSupport.Collections.Specialized
{
	public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
