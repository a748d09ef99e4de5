// Stand-in for the host's plug-in API: order types, and the plain class that the stand-in host keeps them in.
namespace Resto.Front.Api.Data.Organization
{
	public enum OrderServiceTypes
	{
		Common,
		Delivery
	}

	public interface IOrderType
	{
		string Name { get; }
		bool IsActive { get; }
		OrderServiceTypes OrderServiceType { get; }
	}

	public class OrderType : IOrderType
	{
		public string Name { get; set; }
		public bool IsActive { get; set; }
		public OrderServiceTypes OrderServiceType { get; set; }
	}
}
