// Stand-in for the host's plug-in API: kitchen orders, and the stand-in host's plain classes of them.
using System.Collections.Generic;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api.Data.Kitchen
{
	public enum KitchenOrderItemProcessingStatus
	{
		Cooking,
		ReadyToServe,
		Packed
	}

	public interface IKitchenOrder
	{
		IOrderType OrderType { get; }
		IReadOnlyList<IKitchenOrderCookingItem> Items { get; }
	}

	public interface IKitchenOrderCookingItem
	{
		KitchenOrderItemProcessingStatus ProcessingStatus { get; }
	}

	public interface IKitchenOrderProductItem : IKitchenOrderCookingItem
	{
		IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; }
	}

	public interface IKitchenOrderCompoundItem : IKitchenOrderCookingItem
	{
		IReadOnlyList<IKitchenOrderModifierItem> CommonModifiers { get; }
		IKitchenOrderCompoundItemComponent PrimaryComponent { get; }
		IKitchenOrderCompoundItemComponent SecondaryComponent { get; }
	}

	public interface IKitchenOrderCompoundItemComponent
	{
		IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; }
	}

	public interface IKitchenOrderModifierItem
	{
		bool IsSeparate { get; }
		KitchenOrderItemProcessingStatus ProcessingStatus { get; }
	}

	public class KitchenOrder : IKitchenOrder
	{
		public IOrderType OrderType { get; set; }
		public IReadOnlyList<IKitchenOrderCookingItem> Items { get; set; }
	}

	public abstract class KitchenOrderCookingItem : IKitchenOrderCookingItem
	{
		public string Name { get; set; }
		public KitchenOrderItemProcessingStatus ProcessingStatus { get; set; }
	}

	public class KitchenOrderProductItem : KitchenOrderCookingItem, IKitchenOrderProductItem
	{
		public IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; set; }
	}

	public class KitchenOrderCompoundItem : KitchenOrderCookingItem, IKitchenOrderCompoundItem
	{
		public IReadOnlyList<IKitchenOrderModifierItem> CommonModifiers { get; set; }
		public IKitchenOrderCompoundItemComponent PrimaryComponent { get; set; }
		public IKitchenOrderCompoundItemComponent SecondaryComponent { get; set; }
	}

	public class KitchenOrderCompoundItemComponent : IKitchenOrderCompoundItemComponent
	{
		public string Name { get; set; }
		public IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; set; }
	}

	public class KitchenOrderModifierItem : IKitchenOrderModifierItem
	{
		public string Name { get; set; }
		public bool IsSeparate { get; set; }
		public KitchenOrderItemProcessingStatus ProcessingStatus { get; set; }
	}
}
