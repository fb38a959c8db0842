/*
 * Supplies default attribute values, used by IXmlElement's GetAttribute and GetBoolAttribute
 * overloads.
 */
namespace Ixvetia.Shared.XmlAdapter
{
	public interface IDefaultAttributeProvider
	{
		string GetAttributeDefaultValue(string attribute);
	}
}
