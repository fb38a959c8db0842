/*
 * Combines the resource, layer and service synchronisation rules into one rule. Its run count is
 * the largest of theirs, and decisions go to the child rules in list order.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation
{
	public class AllCustomElementSynchronisationService : ICustomElementSynchronisationService
	{
		#region private
		private readonly List<ICustomElementSynchronisationService> _services = new List<ICustomElementSynchronisationService>()
		{
			new ResourceCustomElementSynchronisationService(),
			new LayerCustomElementSynchronisationService(),
			new ServiceCustomElementSynchronisationService(),
		};
		#endregion
		#region public

		public bool IsOnlyUseCustomElementHeuristic => false;

        public int RunsNeeded => _services.Max(d => d.RunsNeeded);

		public bool IsCustomSynchronisationElement(IXmlElement projectElement, IXmlElement commonGroundElement)
		{
			// True only when some child both claims the pair and restricts itself to its own
			// heuristic.
			return _services.Any(d => d.IsCustomSynchronisationElement(projectElement, commonGroundElement) && d.IsOnlyUseCustomElementHeuristic);
		}

		public bool IsMatch(IXmlElement projectElement, IXmlElement commonGroundElement, int runNr)
		{
			// The first child in list order that is still within its run count and claims the pair
			// decides; at runNr 1, a child with RunsNeeded 1 is skipped. If no child qualifies,
			// the result is false.
			return _services.FirstOrDefault(d => runNr < d.RunsNeeded && d.IsCustomSynchronisationElement(projectElement, commonGroundElement))?.IsMatch(projectElement, commonGroundElement, runNr) ?? false;
		}
		#endregion



	}
}
