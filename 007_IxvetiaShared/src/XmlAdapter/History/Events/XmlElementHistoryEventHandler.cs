/*
 * Delegate signature used by the HistoryChanged event of IXmlElement.
 */
namespace Ixvetia.Shared.XmlAdapter.History.Events
{
	public delegate void HistoryEventHandler(object sender, XmlElementHistoryEventArgs eventArgs);
}
