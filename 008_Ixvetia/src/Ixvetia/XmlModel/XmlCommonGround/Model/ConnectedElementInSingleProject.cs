/*
 * Pairs an opened project with its element connected to a common-ground element; that element may
 * be null when the project has none.
 */
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlCommonGround.Model
{
	public class ConnectedElementInSingleProject
	{
		public IXmlElement ConnectedElement { get; set; }
		public IProjectConfiguration ProjectConfiguration { get; set; }
		
		public ConnectedElementInSingleProject(IProjectConfiguration projectConfiguration, IXmlElement connectedElement)
		{
			this.ProjectConfiguration = projectConfiguration;
			this.ConnectedElement = connectedElement;
		}
	}
}
