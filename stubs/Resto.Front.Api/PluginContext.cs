// Stand-in for the host's plug-in API: the plug-in's entry type, its licence module id and the services
// that the host hands it. Licences are the host's to check: this stand-in neither checks nor grants one.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api
{
	public interface IFrontPlugin
	{
	}

	public static class PluginContext
	{
		public static IOperationService Operations { get; internal set; }
		public static INotificationService Notifications { get; internal set; }
		public static ILogService Log { get; internal set; }
		public static IIntegrationService Integration { get; internal set; }
	}

	public interface IOperationService
	{
		IReadOnlyList<IOrderType> GetOrderTypes();
		void ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder kitchenOrder, IReadOnlyList<IKitchenOrderCookingItem> items, IReadOnlyList<IKitchenOrderModifierItem> modifiers, KitchenOrderItemProcessingStatus status);
	}

	public interface INotificationService
	{
		IObservable<EntityChangedEventArgs<IKitchenOrder>> KitchenOrderChanged { get; }
	}

	public interface ILogService
	{
		void Info(string message);
		void Error(string message, Exception exception);
	}

	public interface IIntegrationService
	{
		string GetConfigsDirectoryPath();
	}
}

namespace Resto.Front.Api.Attributes
{
	public sealed class PluginLicenseModuleIdAttribute : Attribute
	{
		public PluginLicenseModuleIdAttribute(int moduleId)
		{
			ModuleId = moduleId;
		}

		public int ModuleId { get; }
	}
}
