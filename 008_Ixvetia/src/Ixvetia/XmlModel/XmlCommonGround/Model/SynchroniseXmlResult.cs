/*
 * Carries synchronisation output: elements needing changes, starting empty, and a document
 * settable only inside this assembly.
 */
using System.Collections.Generic;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlCommonGround.Model
{
	public class SynchroniseXmlResult
	{
		public List<IXmlElement> NeedsChanges { get; set; } = new List<IXmlElement>();
		
		public IXmlDocument Document { get; internal set; }
	}
}
