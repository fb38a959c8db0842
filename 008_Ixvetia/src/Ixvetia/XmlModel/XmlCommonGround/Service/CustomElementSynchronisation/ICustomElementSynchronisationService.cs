/*
 * Decides whether two XML elements take part in custom synchronisation and whether they match in a
 * given run. RunsNeeded gives the number of runs.
 */
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation
{
    public interface ICustomElementSynchronisationService
    {
        bool IsCustomSynchronisationElement(IXmlElement a, IXmlElement b);
        bool IsMatch(IXmlElement a, IXmlElement b, int runNr);
        bool IsOnlyUseCustomElementHeuristic { get; }
        int RunsNeeded { get; }

    }
}
