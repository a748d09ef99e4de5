// Stand-in for the host program: serves the plug-in's four services in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Subjects;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api
{
	public sealed class PluginHost : IOperationService, INotificationService, ILogService, IIntegrationService
	{
		private readonly string configsDirectoryPath;
		private readonly Subject<EntityChangedEventArgs<IKitchenOrder>> kitchenOrderChanged = new Subject<EntityChangedEventArgs<IKitchenOrder>>();

		public PluginHost(string configsDirectoryPath)
		{
			this.configsDirectoryPath = configsDirectoryPath;
			Directory.CreateDirectory(configsDirectoryPath);
			PluginContext.Operations = this;
			PluginContext.Notifications = this;
			PluginContext.Log = this;
			PluginContext.Integration = this;
		}

		public List<OrderType> OrderTypes { get; } = new List<OrderType>();

		public IObservable<EntityChangedEventArgs<IKitchenOrder>> KitchenOrderChanged => kitchenOrderChanged;

		public void ChangeKitchenOrder(EntityEventType eventType, KitchenOrder kitchenOrder)
		{
			kitchenOrderChanged.OnNext(new EntityChangedEventArgs<IKitchenOrder>(eventType, kitchenOrder));
		}

		public IReadOnlyList<IOrderType> GetOrderTypes()
		{
			return OrderTypes;
		}

		public void ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder kitchenOrder, IReadOnlyList<IKitchenOrderCookingItem> items, IReadOnlyList<IKitchenOrderModifierItem> modifiers, KitchenOrderItemProcessingStatus status)
		{
			foreach (KitchenOrderCookingItem item in items)
				item.ProcessingStatus = status;
			foreach (KitchenOrderModifierItem modifier in modifiers)
				modifier.ProcessingStatus = status;
		}

		public string GetConfigsDirectoryPath()
		{
			return configsDirectoryPath;
		}

		public void Info(string message)
		{
			Console.WriteLine("INFO  " + message);
		}

		public void Error(string message, Exception exception)
		{
			Console.WriteLine("ERROR " + message + " " + exception.Message);
		}
	}
}
