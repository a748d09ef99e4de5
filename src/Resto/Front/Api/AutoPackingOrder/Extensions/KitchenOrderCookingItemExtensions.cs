/*
 * Flattens the modifiers of kitchen cooking items through a caller's filter. The collection
 * overload runs the single-item overload over each item. That overload yields a product's own
 * modifiers; any other item is treated as a compound dish. For a compound it yields the common
 * modifiers, then the primary component's, then the secondary component's when there is one.
 * Results are lazy, so filters run only on enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Kitchen;

namespace Resto.Front.Api.AutoPackingOrder.Extensions
{
	public static class KitchenOrderCookingItemExtensions
	{
		public static IEnumerable<IKitchenOrderModifierItem> GetModifiers(this IEnumerable<IKitchenOrderCookingItem> kitchenOrderCookingItems, Func<IKitchenOrderModifierItem, bool> filter)
		{
			if (filter == null)
				throw new ArgumentNullException(nameof(filter));

			// The null check above runs at call time, while the one in the single-item iterator
			// below runs only when its sequence is enumerated.
			return kitchenOrderCookingItems.SelectMany(i => i.GetModifiers(filter));
		}
		
		public static IEnumerable<IKitchenOrderModifierItem> GetModifiers(this IKitchenOrderCookingItem kitchenOrderCookingItem, Func<IKitchenOrderModifierItem, bool> filter)
		{
			if (filter == null)
				throw new ArgumentNullException(nameof(filter));

			if (kitchenOrderCookingItem is IKitchenOrderProductItem product)
			{
				foreach (var modifier in product.Modifiers.Where(filter))
				{
					yield return modifier;
				}
			}
			else
			{
				// Any item that is not a product is cast here, so a cooking item of another type
				// throws InvalidCastException during enumeration.
				var compound = (IKitchenOrderCompoundItem) kitchenOrderCookingItem;
				foreach (var commonModifier in compound.CommonModifiers.Where(filter))
				{
					yield return commonModifier;
				}
		
				foreach (var primaryModifier in compound.PrimaryComponent.Modifiers.Where(filter))
				{
					yield return primaryModifier;
				}
		
				if (compound.SecondaryComponent != null)
				{
					foreach (var secondaryModifier in compound.SecondaryComponent.Modifiers.Where(filter))
					{
						yield return secondaryModifier;
					}
				}
			}
		}
	}
}
