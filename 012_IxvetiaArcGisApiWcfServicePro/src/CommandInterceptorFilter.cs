/*
 * Logs the ID of every ArcGIS Pro command at debug level and returns true for each one, letting
 * the command run.
 */
using ArcGIS.Desktop.Framework.Contracts;
using log4net;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGisApi.WcfService.Pro
{
    public class CommandInterceptorFilter : CustomizationFilter
    {
        private readonly ILog logger = new DefaultLoggerAdapter<CommandInterceptorFilter>();

        protected override bool OnCommandToExecute(string ID)
        {
            logger.Debug($"ArcGIS: Command {ID} executed.");           
            return true;
        }
    }
}
