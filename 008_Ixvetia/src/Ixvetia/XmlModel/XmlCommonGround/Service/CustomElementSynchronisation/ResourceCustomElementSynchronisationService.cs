/*
 * Pairs search-resource elements from two documents when both carry the same resource locale
 * reference. It asks for a single run and reports true for the custom-heuristic-only flag, so
 * pairing happens in run 0 alone.
 */
namespace Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation
{
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.XmlModel.Bralemex;

    public class ResourceCustomElementSynchronisationService : ICustomElementSynchronisationService
    {
        public bool IsOnlyUseCustomElementHeuristic
        {
            get
            {
                return true;
            }
        }

        public int RunsNeeded
        {
            get
            {
                return 1;
            }
        }

        public bool IsCustomSynchronisationElement(IXmlElement a, IXmlElement b)
        {
            return string.Equals(a?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && string.Equals(b?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE);
        }

        public bool IsMatch(IXmlElement a, IXmlElement b, int runNr)
        {
            // Any later run number is rejected outright, in line with RunsNeeded of 1.
            if (runNr > 0)
            {
                return false;
            }
            return this.IsCustomSynchronisationElement(a, b) && string.Equals(a.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE), b.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE));
        }
    }
}
