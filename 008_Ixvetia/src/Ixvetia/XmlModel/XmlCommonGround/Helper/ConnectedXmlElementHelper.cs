/*
 * Translates elements between the common-ground document and opened project documents through a
 * connection store whose keys are project elements and whose values are their common-ground
 * counterparts. Project lookup searches the values and picks the key owned by the given project's
 * XML document, so one common-ground element can map to one element per project. Reverse lookup
 * searches the keys. The list methods call the single lookups for each element and drop misses.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround.Model;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.XmlModel.XmlCommonGround.Helper
{
	public static class ConnectedXmlElementHelper
	{
		/// <summary>
		/// Returns the first key, in the copy's enumeration order, whose value equals the element
		/// and whose owner document is the open project's document; returns null if none matches.
		/// </summary>
		public static IXmlElement GetProjectElementFromCommonGroundElement(IXmlElement commonGroundElement, IDictionary<IXmlElement, IXmlElement> connectionStore, IProjectConfiguration openProject)
		{
			IXmlElement projectElement = null;

			if (connectionStore == null || openProject == null)
			{
				return null;
			}
			
			//be save if the collection is changeing during this operation.
			IDictionary<IXmlElement, IXmlElement> connectionStoreCopy = new Dictionary<IXmlElement, IXmlElement>(connectionStore);

			foreach (var connection in connectionStoreCopy)
			{
				if (connection.Value.Equals(commonGroundElement))
				{
					IXmlElement possibleProjectElement = connection.Key;
					if (possibleProjectElement.OwnerDocument.Equals(openProject.XmlModel.XMLDocument))
					{
						projectElement = possibleProjectElement;
						break;
					}
				}
			}

			return projectElement;
		}

		/// <summary>
		/// Yields one entry per opened project, in that collection's order; ConnectedElement is
		/// null for a project with no connected element. The configuration and its services are not
		/// null-checked.
		/// </summary>
		public static List<ConnectedElementInSingleProject> GetProjectElementsFromCommonGroundElement(CommonGroundProjectConfiguration commonGroundProjectConfiguration, IXmlElement element)
		{
			IDictionary<IXmlElement, IXmlElement>  connectedStore = commonGroundProjectConfiguration.XmlCommonGroundService.XmlSynchronisationService.ElementConnectionStore;

			List<ConnectedElementInSingleProject> connectedElementsInSingleProjectList = commonGroundProjectConfiguration.XmlCommonGroundService.OpenedProjects.Select(s => new ConnectedElementInSingleProject(s, ConnectedXmlElementHelper.GetProjectElementFromCommonGroundElement(element, connectedStore, s))).ToList();
			return connectedElementsInSingleProjectList;
		}

		/// <summary>
		/// Unmatched elements are skipped, so positions don't line up with the input: three inputs
		/// with one unmatched give two results.
		/// </summary>
		public static List<IXmlElement> GetProjectElementsFromCommonGroundElements(List<IXmlElement> commonGroundElements, IDictionary<IXmlElement, IXmlElement> connectionStore, IProjectConfiguration openProject)
		{
			List<IXmlElement> projectElements = new List<IXmlElement>();

			if (commonGroundElements == null || connectionStore == null || openProject == null)
			{
				return projectElements;
			}

			foreach (IXmlElement commonGroundElement in commonGroundElements)
			{
				IXmlElement projectElement = ConnectedXmlElementHelper.GetProjectElementFromCommonGroundElement(commonGroundElement, connectionStore, openProject);
				if (projectElement != null)
				{
					projectElements.Add(projectElement);
				}
			}

			return projectElements;
		}

		public static IXmlElement GetCommonGroundElementFromProjectElement(IXmlElement projectElement, IDictionary<IXmlElement, IXmlElement> connectionStore)
		{
			IXmlElement commonGroundElement = null;

			if (connectionStore == null)
			{
				return null;
			}

			// Iterates the store directly, without a copy, and keeps scanning after a hit, so the
			// last matching key's value is returned.
			foreach (KeyValuePair<IXmlElement, IXmlElement> connection in connectionStore)
			{
				if (connection.Key.Equals(projectElement))
				{
					commonGroundElement = connection.Value;
				}
			}

			return commonGroundElement;
		}

		public static List<IXmlElement> GetCommonGroundElementsFromProjectElements(List<IXmlElement> projectElements, IDictionary<IXmlElement, IXmlElement> connectionStore)
		{
			List<IXmlElement> commonGroundElements = new List<IXmlElement>();

			if (projectElements == null || connectionStore == null)
			{
				return commonGroundElements;
			}

			foreach (IXmlElement projectElement in projectElements)
			{
				IXmlElement commonGroundElement = GetCommonGroundElementFromProjectElement(projectElement, connectionStore);
				if (commonGroundElement != null)
				{
					commonGroundElements.Add(commonGroundElement);
				}
			}

			return commonGroundElements;
		}
	}
}
