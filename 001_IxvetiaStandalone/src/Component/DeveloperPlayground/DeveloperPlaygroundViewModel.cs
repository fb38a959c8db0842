/*
 * Screen with an empty Reset hook and no state of its own.
 */
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.DeveloperPlayground
{
    public class DeveloperPlaygroundViewModel: GlobalisedScreen
    {
        public void Reset()
        {

        }
    }
}
