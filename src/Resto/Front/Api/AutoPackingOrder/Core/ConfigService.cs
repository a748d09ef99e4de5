/*
 * Reads and writes the plugin's Config as config.xml in the configs directory the host supplies.
 * Loading falls back to a default when the file is missing, cannot be read, or holds an empty
 * list. The default is built from the host's active common order types and written back over the
 * file. Save errors are only logged.
 */
using System.Linq;
using System.Xml.Serialization;

namespace Resto.Front.Api.AutoPackingOrder.Core
{
	public class ConfigService : IConfigService
	{
		private const string ConfigName = @"config.xml";
		
		private readonly string configPath;
		private readonly XmlSerializer serializer = new XmlSerializer(typeof(Config));
		
		public ConfigService()
		{
			// The path is fixed at construction, so the configs directory is asked for only once
			// per service.
			configPath = System.IO.Path.Combine(PluginContext.Integration.GetConfigsDirectoryPath(), ConfigName);
		}

		public Config LoadOrCreateConfig()
		{
			Config config;
			if (!System.IO.File.Exists(configPath))
			{
				PluginContext.Log.Info($"File “{configPath}” doesn't exist. Creating default...");
				config = CreateDefaultConfig();
				SaveConfig(config);
				return config;
			}
			try
			{
				PluginContext.Log.Info($"Trying to deserialize config from {configPath}");
				using (var fs = new System.IO.FileStream(configPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					config = (Config) serializer.Deserialize(fs);
					// A null list makes Count throw. That case and an empty list both end in the
					// catch below, which replaces the file with the default.
					if (config == null || config.OrderTypesForAutoPacking.Count == 0)
						throw new System.InvalidOperationException($"File “{configPath}” is corrupted or OrderTypesForAutoPacking in file “{configPath}” doesn't exist or is empty.");
				}
			}
			catch (System.Exception ex)
			{
				PluginContext.Log.Error($"Couldn't deserialize config. Creating default...", ex);
				config = CreateDefaultConfig();
				SaveConfig(config);
			}

			PluginContext.Log.Info($"Loaded order types for packing: \n{string.Join("\n", config.OrderTypesForAutoPacking)}");
			return config;
		}

		public void SaveConfig(Config config)
		{
			if (config == null)
				throw new System.ArgumentNullException(nameof(config));

			try
			{
				PluginContext.Log.Info($"Saving config to {configPath}");
				// FileMode.Create replaces any existing file content rather than appending.
				using (var fs = new System.IO.FileStream(configPath, System.IO.FileMode.Create))
				{
					serializer.Serialize(fs, config);
				}
			}
			catch (System.Exception exc)
			{
				// Swallowed so that a failed write still lets LoadOrCreateConfig return its
				// in-memory config.
				PluginContext.Log.Error("Failed to save config.", exc);
			}
		}

		private Config CreateDefaultConfig()
		{
			// If no order type qualifies, the list is empty, so every later load sees Count 0 and
			// rebuilds and saves the default again.
			var orderTypesForAutoPacking = PluginContext.Operations.GetOrderTypes()
				.Where(orderType => orderType.IsActive && orderType.OrderServiceType == Api.Data.Organization.OrderServiceTypes.Common)
				.Select(orderType => orderType.Name);

			return new Config
			{
				OrderTypesForAutoPacking = new System.Collections.Generic.List<string>(orderTypesForAutoPacking)
			};
		}
	}
}
