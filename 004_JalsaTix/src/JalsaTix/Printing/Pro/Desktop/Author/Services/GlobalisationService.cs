/*
 * Localisation service that ignores the key and returns the same fixed text for every request.
 */
using Ixvetia.Shared.NotificationService.Services;

namespace JalsaTix.Printing.Pro.Desktop.Author.Services
{
    public class GlobalisationService : IGlobalisationService
    {
        public string LocaliseString(string key)
        {
            return "No translation found";
        }
    }
}
