/*
 * Contract for loading and saving the plugin config, implemented by ConfigService.
 */
namespace Resto.Front.Api.AutoPackingOrder.Core
{
	public interface IConfigService
	{
		Config LoadOrCreateConfig();
		void SaveConfig(Config config);
	}
}
