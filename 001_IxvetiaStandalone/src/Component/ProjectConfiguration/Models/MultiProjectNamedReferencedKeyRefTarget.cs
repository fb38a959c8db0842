/*
 * Groups one named key-ref target per project id so that a single reference can be followed across
 * several projects. The constructor seeds the first entry, and later entries go straight into
 * TargetsInProjects. The single-value properties (TargetElement, TargetAttribute, Name, OrigName,
 * RefID) all read whichever entry the dictionary enumerates first. GetRefId and GetName look up
 * one given project and return null when that project has no entry.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlModel.Model;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    public class MultiProjectNamedReferencedKeyRefTarget
    {
        /// <summary>
        /// Rebuilt on every read, with one item per project entry, so the list is never cached and
        /// always follows the current dictionary contents.
        /// </summary>
        public List<IXmlElement> TargetElements => TargetsInProjects.Values.Select(t => t.TargetElement).ToList();

        public IXmlElement TargetElement => TargetElements.FirstOrDefault();

        public List<IXmlAttribute> TargetAttributes => TargetsInProjects.Values.Select(t => t.TargetAttribute).ToList();

        public IXmlAttribute TargetAttribute => TargetAttributes.FirstOrDefault();

        /// <summary>
        /// With no entries, FirstOrDefault yields a default pair whose Value is null, so Name
        /// becomes just NameAddition (null concatenates as empty) and OrigName is null.
        /// </summary>
        public string Name => TargetsInProjects?.FirstOrDefault().Value?.Name + NameAddition;
        public string OrigName => TargetsInProjects?.FirstOrDefault().Value?.Name;

        /// <summary>
        /// Falls back to "" when there is no entry or no ref id, whereas GetRefId returns null for
        /// a project that is not present.
        /// </summary>
        public string RefID => TargetsInProjects?.FirstOrDefault().Value?.RefID ?? "";

        public Dictionary<string, NamedReferencedKeyRefTarget> TargetsInProjects { get; } = new Dictionary<string, NamedReferencedKeyRefTarget>();

        public string NameAddition { get; set; } = "";

        public MultiProjectNamedReferencedKeyRefTarget(string woProjectId, string name, KeyRefTarget keyRefTarget)
        {
            TargetsInProjects.Add(woProjectId, new NamedReferencedKeyRefTarget(name, keyRefTarget));
        }

        public string GetRefId(string wOProjectID)
        {
            if (!TargetsInProjects.ContainsKey(wOProjectID))
            {
                return null;
            }

            return TargetsInProjects[wOProjectID]?.RefID;
        }

        public string GetName(string woProjectID)
        {
            if (!TargetsInProjects.ContainsKey(woProjectID))
            {
                return null;
            }

            return TargetsInProjects[woProjectID]?.Name;
        }

        public override string ToString()
        {
            return Name;
        }

    }
}
