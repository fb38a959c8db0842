/*
 * Pairs a tree element with three independent flags for its tooltip, name and connected state; it
 * carries data only and has no behaviour.
 */
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    public class ReloadElementStatus
    {
        public XmlTreeModelElement Element { get; set; }
        public bool IsReloadTooltip { get; set; }
        public bool IsReloadName { get; set; }
        public bool IsReloadIsConnected { get; set; }
    }
}
