/*
 * Treats any element that carries the normalised server attribute as a service, whatever its name,
 * and pairs two services when their similarity strings agree. The string for run 0 joins server,
 * user name and element name, and later runs drop the user name, so the second run pairs services
 * that differ only by user. LayerCustomElementSynchronisationService also uses the static string
 * builder.
 */
namespace Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation
{
    using System.Collections.Generic;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.XmlModel.Bralemex;

    public class ServiceCustomElementSynchronisationService : ICustomElementSynchronisationService
    {
        public bool IsOnlyUseCustomElementHeuristic
        {
            get
            {
                return false;
            }
        }

        public int RunsNeeded
        {
            get
            {
                return 2;
            }
        }

        public bool IsCustomSynchronisationElement(IXmlElement a, IXmlElement b)
        {
            return this.IS_SERVICE_ELEMENT(a) && this.IS_SERVICE_ELEMENT(b);
        }

        public bool IsMatch(IXmlElement a, IXmlElement b, int runNr)
        {
            return System.String.Equals(GetSimilarityStringOfServiceElement(a, runNr), GetSimilarityStringOfServiceElement(b, runNr));
        }

        /// <summary>
        /// Gets a distinct string for comparing different MapService elements.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>A heuristic comparison string.</returns>
        public static string GetSimilarityStringOfServiceElement(IXmlElement element, int runNr)
        {
            // Without the normalised server attribute no string is built.
            if (element == null || !element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED))
            {
                return null;
            }

            if (runNr == 0)
            {
                // For example, server hostA, user u1 and element name N give hostAu1N here, and
                // hostAN in any later run.
                return string.Concat(new List<string>()
                {
                    element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED),
                    element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME),
                    element.Name,
                });
            }

            return string.Concat(new List<string>()
                {
                    element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED),
                    element.Name,
                });
        }

        /// <summary>
        /// Only the presence of the attribute is checked, not its value or the element name.
        /// </summary>
        private bool IS_SERVICE_ELEMENT(IXmlElement a)
        {
            if (a == null)
            {
                return false;
            }
            return a.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED);
        }
    }
}
