/*
 * Plain items for the element and attribute search lists: a display path and a tooltip, with an
 * attribute name added for attributes.
 */
namespace Ixvetia.Standalone.Component.ShowElementAttributeLocation.Model{

	public class AttributeItem : ElementItem {
		public string AttributeName {get;set;}
	}

	public class ElementItem {
		public string Path {get;set;}
		public string AttributeToolTip {get;set;}
	}
}
