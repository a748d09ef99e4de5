using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Resto.Front.Api.AutoPackingOrder.Core;
using Resto.Front.Api.AutoPackingOrder.Extensions;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Organization;
using Xunit;
using static Resto.Front.Api.Data.Kitchen.KitchenOrderItemProcessingStatus;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Resto.Front.Api.AutoPackingOrder.Tests
{
	public class AutoPackingOrderTests
	{
		// ServiceFactory keeps the config path of its first use.
		private static readonly string PluginConfigsDirectory = NewDirectory();

		[Fact]
		public void NewOrder_PacksReadyDishesAndSeparateModifiers()
		{
			// Expected: a ready dish is packed with every separate modifier of any status, its
			// components' included, while non-separate ones stay as they are. On the cooking soup
			// only the ready separate modifier is packed. Pie's null secondary component must be
			// skipped.
			var steak = Dish(ReadyToServe, Modifier(ReadyToServe, true), Modifier(Cooking, true), Modifier(ReadyToServe, false));
			var soup = Dish(Cooking, Modifier(ReadyToServe, true), Modifier(Cooking, true));
			var pizza = new KitchenOrderCompoundItem { ProcessingStatus = ReadyToServe, CommonModifiers = new[] { Modifier(Cooking, true) }, PrimaryComponent = Component(true), SecondaryComponent = Component(false) };
			var pie = new KitchenOrderCompoundItem { ProcessingStatus = ReadyToServe, CommonModifiers = new KitchenOrderModifierItem[0], PrimaryComponent = Component(true) };

			Report(EntityEventType.Added, Order("Hall", steak, soup, pizza, pie));

			// Steak 3, soup 2, then one each for pizza common, pizza primary, pizza secondary and
			// pie primary: nine statuses.
			var modifiers = new[] { steak.Modifiers, soup.Modifiers, pizza.CommonModifiers, pizza.PrimaryComponent.Modifiers, pizza.SecondaryComponent.Modifiers, pie.PrimaryComponent.Modifiers };
			Assert.Equal(new[] { Packed, Cooking, Packed, Packed }, new KitchenOrderCookingItem[] { steak, soup, pizza, pie }.Select(dish => dish.ProcessingStatus).ToArray());
			Assert.Equal(new[] { Packed, Packed, ReadyToServe, Packed, Cooking, Packed, Packed, Cooking, Packed }, modifiers.SelectMany(list => list.Select(modifier => modifier.ProcessingStatus)).ToArray());
		}

		/// <summary>
		/// Under the default Hall config, Courier's dish stays ready and an order without type is
		/// packed; Hall is packed on Updated but left alone on Removed.
		/// </summary>
		[Theory]
		[InlineData("Courier", EntityEventType.Added, ReadyToServe)]
		[InlineData(null, EntityEventType.Added, Packed)]
		[InlineData("Hall", EntityEventType.Updated, Packed)]
		[InlineData("Hall", EntityEventType.Removed, ReadyToServe)]
		public void Order_IsPackedWhenAddedOrUpdatedWithConfiguredOrNoType(string orderType, EntityEventType eventType, KitchenOrderItemProcessingStatus expected)
		{
			var dish = Dish(ReadyToServe);

			Report(eventType, Order(orderType, dish));

			Assert.Equal(expected, dish.ProcessingStatus);
		}

		/// <summary>
		/// Disposal before the notification must end the subscription, so the dish keeps
		/// ReadyToServe.
		/// </summary>
		[Fact]
		public void DisposedPlugin_LeavesNewOrderAlone()
		{
			var host = CreateHost(PluginConfigsDirectory);
			new AutoPackingOrderPlugin().Dispose();
			var dish = Dish(ReadyToServe);

			host.ChangeKitchenOrder(EntityEventType.Added, Order("Hall", dish));

			Assert.Equal(ReadyToServe, dish.ProcessingStatus);
		}

		/// <summary>
		/// Missing, empty-listed or non-XML files give the default Hall, which here is the host's
		/// only active Common type, and the file is written to match. A valid list is kept, though
		/// the host lacks Takeaway and holds Bar inactive.
		/// </summary>
		[Theory]
		[InlineData(null, "Hall")]
		[InlineData("<Config><OrderTypesForAutoPacking><Name>Bar</Name><Name>Takeaway</Name></OrderTypesForAutoPacking></Config>", "Bar,Takeaway")]
		[InlineData("<Config><OrderTypesForAutoPacking /></Config>", "Hall")]
		[InlineData("not xml", "Hall")]
		public void LoadOrCreateConfig_LoadsValidFileElseWritesDefaults(string content, string expected)
		{
			var directory = NewDirectory();
			var path = Path.Combine(directory, "config.xml");
			CreateHost(directory);
			if (content != null)
				File.WriteAllText(path, content);

			var config = new ConfigService().LoadOrCreateConfig();

			Assert.Equal(expected.Split(','), config.OrderTypesForAutoPacking);
			Assert.Equal(expected.Split(','), XDocument.Load(path).Descendants("Name").Select(name => name.Value));
		}

		[Fact]
		public void GetModifiers_NullFilter_Throws()
		{
			Assert.Throws<ArgumentNullException>(() => new IKitchenOrderCookingItem[0].GetModifiers(null));
			Assert.Throws<ArgumentNullException>(() => Dish(ReadyToServe).GetModifiers(null).ToList());
		}

		private static string NewDirectory()
		{
			return Path.Combine(Path.GetTempPath(), "AutoPackingOrderTests", Guid.NewGuid().ToString());
		}

		/// <summary>
		/// Each host replaces PluginContext's services; it has Hall active Common, Bar inactive
		/// Common and Courier active Delivery.
		/// </summary>
		private static PluginHost CreateHost(string configsDirectory)
		{
			var host = new PluginHost(configsDirectory);
			host.OrderTypes.Add(new OrderType { Name = "Hall", OrderServiceType = OrderServiceTypes.Common, IsActive = true });
			host.OrderTypes.Add(new OrderType { Name = "Bar", OrderServiceType = OrderServiceTypes.Common, IsActive = false });
			host.OrderTypes.Add(new OrderType { Name = "Courier", OrderServiceType = OrderServiceTypes.Delivery, IsActive = true });
			return host;
		}

		private static void Report(EntityEventType eventType, KitchenOrder order)
		{
			// The plug-in is created after the host and disposed after one report, so the caller
			// asserts on the already handled order.
			var host = CreateHost(PluginConfigsDirectory);
			using (new AutoPackingOrderPlugin())
				host.ChangeKitchenOrder(eventType, order);
		}

		private static KitchenOrder Order(string orderType, params KitchenOrderCookingItem[] dishes)
		{
			// Only the name is set, on a new OrderType rather than the host's; null means no type.
			return new KitchenOrder { OrderType = orderType == null ? null : new OrderType { Name = orderType }, Items = dishes };
		}

		private static KitchenOrderProductItem Dish(KitchenOrderItemProcessingStatus status, params KitchenOrderModifierItem[] modifiers)
		{
			return new KitchenOrderProductItem { ProcessingStatus = status, Modifiers = modifiers };
		}

		private static KitchenOrderCompoundItemComponent Component(bool isSeparate)
		{
			return new KitchenOrderCompoundItemComponent { Modifiers = new[] { Modifier(Cooking, isSeparate) } };
		}

		private static KitchenOrderModifierItem Modifier(KitchenOrderItemProcessingStatus status, bool isSeparate)
		{
			return new KitchenOrderModifierItem { ProcessingStatus = status, IsSeparate = isSeparate };
		}
	}
}
