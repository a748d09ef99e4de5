using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api.AutoPackingOrder.Example
{
	// Does the host's part for the plug-in, with the stand-in host.
	public static class Program
	{
		public static int Main(string[] args)
		{
			// args[0] is the order file; args[1], if given, names the configs directory, which the
			// constructor creates.
			var host = new PluginHost(args.Length > 1 ? args[1] : "configs");
			List<KitchenOrder> orders;
			try
			{
				orders = ReadOrders(args[0], host.OrderTypes);
			}
			catch (Exception ex) when (ex is FormatException || ex is IOException)
			{
				Console.Error.WriteLine(ex.Message);
				return 1;
			}

			// Rx's Subject calls its subscribers synchronously, so each Print runs after the
			// subscribers have handled that order.
			using (new AutoPackingOrderPlugin())
			{
				foreach (var order in orders)
				{
					host.ChangeKitchenOrder(EntityEventType.Added, order);
					Print(order);
				}
			}
			return 0;
		}

		/// <summary>
		/// Line format: type NAME SERVICETYPE ISACTIVE; order TYPENAME or -; product or compound
		/// NAME STATUS; component NAME; modifier NAME STATUS [separate]. Each line adds to the
		/// newest order, dish or component, and names can't contain spaces.
		/// </summary>
		private static List<KitchenOrder> ReadOrders(string path, List<OrderType> orderTypes)
		{
			var orders = new List<KitchenOrder>();
			// These are the same list objects already set on the newest order and on its newest
			// dish or component, so later lines fill those objects in place.
			List<KitchenOrderCookingItem> dishes = null;
			List<KitchenOrderModifierItem> modifiers = null;
			var lineNumber = 0;
			foreach (var line in File.ReadLines(path))
			{
				lineNumber++;
				var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#"))
					continue;
				try
				{
					switch (words[0])
					{
						case "type":
							orderTypes.Add(new OrderType { Name = words[1], OrderServiceType = Parse<OrderServiceTypes>(words[2]), IsActive = bool.Parse(words[3]) });
							break;
						case "order":
							dishes = new List<KitchenOrderCookingItem>();
							// With modifiers reset, a modifier line right after an order line
							// fails instead of joining the previous order's dish.
							modifiers = null;
							orders.Add(new KitchenOrder { OrderType = words[1] == "-" ? null : orderTypes.First(orderType => orderType.Name == words[1]), Items = dishes });
							break;
						case "product":
						case "compound":
							modifiers = new List<KitchenOrderModifierItem>();
							var dish = words[0] == "product" ? (KitchenOrderCookingItem) new KitchenOrderProductItem { Modifiers = modifiers } : new KitchenOrderCompoundItem { CommonModifiers = modifiers };
							dish.Name = words[1];
							dish.ProcessingStatus = Parse<KitchenOrderItemProcessingStatus>(words[2]);
							dishes.Add(dish);
							break;
						case "component":
							// The last dish must be a compound; the first component becomes
							// primary and each later one overwrites the secondary.
							var compound = (KitchenOrderCompoundItem) dishes.Last();
							modifiers = new List<KitchenOrderModifierItem>();
							var component = new KitchenOrderCompoundItemComponent { Name = words[1], Modifiers = modifiers };
							if (compound.PrimaryComponent == null)
								compound.PrimaryComponent = component;
							else
								compound.SecondaryComponent = component;
							break;
						case "modifier":
							modifiers.Add(new KitchenOrderModifierItem { Name = words[1], ProcessingStatus = Parse<KitchenOrderItemProcessingStatus>(words[2]), IsSeparate = words.Length > 3 && words[3] == "separate" });
							break;
						default:
							throw new FormatException();
					}
				}
				catch (Exception)
				{
					// Any failure becomes one FormatException citing file, line and text, such as
					// a missing word, an unknown keyword, an unknown enum name or type name, or a
					// line that comes before its order or dish.
					throw new FormatException($"{path}, line {lineNumber}: can't read “{line}”");
				}
			}
			return orders;
		}

		/// <summary>
		/// Case-sensitive: Packed parses, packed throws.
		/// </summary>
		private static T Parse<T>(string value)
		{
			return (T) Enum.Parse(typeof(T), value);
		}

		private static void Print(KitchenOrder order)
		{
			Console.WriteLine("Order of " + (order.OrderType?.Name ?? "no order type"));
			foreach (KitchenOrderCookingItem dish in order.Items)
			{
				Console.WriteLine($"  {dish.Name}: {dish.ProcessingStatus}");
				var compound = dish as KitchenOrderCompoundItem;
				Print(compound?.CommonModifiers ?? ((KitchenOrderProductItem) dish).Modifiers, "    ");
				foreach (var component in new[] { compound?.PrimaryComponent, compound?.SecondaryComponent }.OfType<KitchenOrderCompoundItemComponent>())
				{
					Console.WriteLine($"    component {component.Name}");
					Print(component.Modifiers, "      ");
				}
			}
		}

		private static void Print(IEnumerable<IKitchenOrderModifierItem> modifiers, string indent)
		{
			foreach (KitchenOrderModifierItem modifier in modifiers)
				Console.WriteLine($"{indent}+ {modifier.Name}{(modifier.IsSeparate ? " (separate)" : "")}: {modifier.ProcessingStatus}");
		}
	}
}
