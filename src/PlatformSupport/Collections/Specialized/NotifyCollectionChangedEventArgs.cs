namespace PlatformSupport.Collections.Specialized
{
	/// <summary>
	/// What changed in a collection, as NotifyCollectionChangedEventHandler hands it on.
	/// </summary>
	public class NotifyCollectionChangedEventArgs : System.EventArgs
	{
		public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action)
		{
			Action = action;
		}

		public NotifyCollectionChangedAction Action { get; }
	}
}
