/*
 * Static holder whose single instance builds one ConfigService, resolving the config path when
 * first touched.
 */
namespace Resto.Front.Api.AutoPackingOrder.Core
{
	public class ServiceFactory
	{
		public IConfigService ConfigService { get; } = new ConfigService();
		public static ServiceFactory Instance = new ServiceFactory();
	}
}
