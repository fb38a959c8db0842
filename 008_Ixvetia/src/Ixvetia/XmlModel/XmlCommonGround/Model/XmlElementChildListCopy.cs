/*
 * Pairs an element with a list of its children taken at construction, so later additions or
 * removals don't change Children.
 */
using Ixvetia.Shared.XmlAdapter;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.XmlModel.XmlCommonGround.Model
{
	public class XmlElementChildListCopy
	{
		public XmlElementChildListCopy(IXmlElement e)
		{
			this.XmlElement = e;
			Children = e.Children.ToList();
		}

		public List<IXmlElement> Children { get; } = new List<IXmlElement>();

		public IXmlElement XmlElement { get; internal set;}
	}
}
