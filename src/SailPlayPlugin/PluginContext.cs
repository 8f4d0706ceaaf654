/*
 * Logs the host terminal and restaurant, read from the host's plug-in API, through Serilog. The
 * host must set its operations first, or the lookup throws NullReferenceException.
 */
using Serilog;

namespace SailPlayPlugin
{
	public static class PluginContext
	{
		public static void Initialize()
		{
			var terminal = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
			var restaurant = Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
			Log.Information("Loyalty context started on terminal {TerminalName:l} ({TerminalId}), restaurant {RestaurantName:l}, department {DepartmentCode:l}",
				terminal.Name, terminal.Id, restaurant.Name, restaurant.DepartmentCode);
		}
	}
}
