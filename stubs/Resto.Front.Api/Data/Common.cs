// Stand-in for the host's plug-in API: what a change notification carries.
namespace Resto.Front.Api.Data.Common
{
	public enum EntityEventType
	{
		Added,
		Updated,
		Removed
	}

	public class EntityChangedEventArgs<T>
	{
		public EntityChangedEventArgs(EntityEventType eventType, T entity)
		{
			EventType = eventType;
			Entity = entity;
		}

		public EntityEventType EventType { get; }
		public T Entity { get; }
	}
}
