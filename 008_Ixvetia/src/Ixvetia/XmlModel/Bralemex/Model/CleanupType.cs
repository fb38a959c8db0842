/*
 * Lists the kinds of cleanup: everything, or only layers, map services, map views or tables.
 */
using Ixvetia.XmlModel.XsdModel;
using System.Xml.Schema;

namespace Ixvetia.XmlModel.Bralemex.Model
{
    public enum CleanupType
    {
        Unknown,
        All,
        Layers,
        MapServices,
        MapViews,
        Tables,
        NoType
    }

}
