/*
 * Single lookup that turns a string key into a localised string.
 */
namespace Ixvetia.Shared.NotificationService.Services
{
	public interface IGlobalisationService
	{
		string LocaliseString(string key);
	}
}
