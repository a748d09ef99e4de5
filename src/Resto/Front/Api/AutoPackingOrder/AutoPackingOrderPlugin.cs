/*
 * Watches kitchen order notifications and marks dishes and separate modifiers that have reached
 * ReadyToServe as Packed. This happens only for orders whose order type name is in the loaded
 * config, or that have no order type at all. The constructor makes the subscription and keeps it
 * on a stack that Dispose empties. The config is read once, when the plugin is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.AutoPackingOrder.Core;
using Resto.Front.Api.AutoPackingOrder.Extensions;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;

namespace Resto.Front.Api.AutoPackingOrder
{
	[PluginLicenseModuleId(21062101)]
	public sealed class AutoPackingOrderPlugin : IFrontPlugin, IDisposable
	{
		/// <summary>
		/// Loaded once per plugin instance, so only a new instance sees later edits to the file.
		/// </summary>
		private readonly Config config = ServiceFactory.Instance.ConfigService.LoadOrCreateConfig();
		private readonly Stack<IDisposable> subscriptions = new Stack<IDisposable>();

		public AutoPackingOrderPlugin()
		{
			subscriptions.Push(PluginContext.Notifications.KitchenOrderChanged.Subscribe(OnKitchenOrderChanged));

			PluginContext.Log.Info("AutoPackingOrderPlugin started.");
		}

		public void Dispose()
		{
			// Pops in reverse order of subscribing, and a RemotingException from one item does not
			// stop the rest from being disposed.
			while (subscriptions.Any())
			{
				var item = subscriptions.Pop();
				try
				{
					item.Dispose();
				}
				catch (System.Runtime.Remoting.RemotingException)
				{
					// нечего обрабатывать, в случае рестарта дата-сервиса во время выполнения плагина.
				}
			}

			PluginContext.Log.Info("AutoPackingOrderPlugin stopped.");
		}

		private void OnKitchenOrderChanged(EntityChangedEventArgs<IKitchenOrder> apiArgs)
		{
			var isAddOrUpdate = apiArgs.EventType == EntityEventType.Added || apiArgs.EventType == EntityEventType.Updated;
			// Added and updated kitchen orders are handled, so dishes made ready later are packed too.
			if (isAddOrUpdate)
				ChangeStatusIfNeed(apiArgs.Entity);
		}

		private void ChangeStatusIfNeed(IKitchenOrder kitchenOrder)
		{
			if (kitchenOrder == null)
				throw new System.ArgumentNullException(nameof (kitchenOrder));
			// A kitchen order with no order type skips this filter and is processed. Matching is
			// by exact name, since List.Contains compares strings with their default ordinal,
			// case-sensitive equality.
			if(kitchenOrder.OrderType != null && !config.OrderTypesForAutoPacking.Contains(kitchenOrder.OrderType.Name))
				return;

			var items = kitchenOrder.Items.Where(item => item.ProcessingStatus == KitchenOrderItemProcessingStatus.ReadyToServe).ToList();
			// Ready separate modifiers are taken from every item, so a ready modifier on a dish
			// that is not ready is still packed.
			var modifiers = kitchenOrder.Items.GetModifiers(item => item.IsSeparate && item.ProcessingStatus == KitchenOrderItemProcessingStatus.ReadyToServe).ToList();

			if (items.Any() || modifiers.Any())
			{
				// Separate modifiers of ready dishes are added whatever their own status, and
				// Union drops those already found ready. For example, ready dish A with ready
				// separate modifier M yields M once.
				var modifiersToChangeStatus = items.GetModifiers(item => item.IsSeparate).Union(modifiers).ToList();
				PluginContext.Operations.ChangeKitchenOrderItemsProcessingStatus(kitchenOrder, items, modifiersToChangeStatus, KitchenOrderItemProcessingStatus.Packed);
				// спасибо что API везде реализует лишь IReadOnlyList's
			}
		}
	}
}
