/*
 * Exposes network availability from the web service client's check.
 */
namespace Diagnostic
{
	public static class Network
	{
		public static bool IsNetworkAvailable
		{
			get
			{
				return GardaRia.Web.Services.Client.ServiceAvailability.IsNetworkAvailable();
			}
		}
	}
}
