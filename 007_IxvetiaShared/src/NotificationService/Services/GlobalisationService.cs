/*
 * Serves IGlobalisationService by passing each key to GlobalisationHelper.LocaliseString with a
 * null second argument.
 */
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Shared.NotificationService.Services
{
    public class GlobalisationService : IGlobalisationService
    {
        public string LocaliseString(string key)
        {
            return GlobalisationHelper.LocaliseString(key, null);
        }
    }
}
