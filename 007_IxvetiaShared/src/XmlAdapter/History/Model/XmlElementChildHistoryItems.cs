/*
 * Undo and redo steps for adding and removing a child element. Each step keeps the child wrapper
 * and its position and changes the DOM through the parent's RemoveChild or AddChildElement. Given
 * an aggregator, it then publishes ReloadXmlChildrenEvent for the parent and child. An add and a
 * remove are inverses when they name the same parent and the same child wrapper.
 */
using Caliburn.Micro;
using Ixvetia.Shared.XmlAdapter.History.Events;

namespace Ixvetia.Shared.XmlAdapter.History.Model
{
	/// <summary>
	/// A child element was added to XmlElement at a position: undo removes it, redo adds it
	/// there again.
	/// </summary>
	public class XmlElementAddedHistoryItem : XmlElementHistoryItem
	{
		private readonly IXmlElement _childElement;
		private readonly int _position;

		public XmlElementAddedHistoryItem(IXmlElement xmlElement, IXmlElement childElement, int position) : base(xmlElement)
		{
			_childElement = childElement;
			_position = position;
		}

		public IXmlElement ChildElement => _childElement;

		public int Position => _position;

		public override bool IsInverse(IHistoryItem other)
		{
			// Wrappers are compared by reference. This finds the same child only if both items got
			// their wrapper from the same cache, which gives one wrapper per DOM node.
			return base.IsInverse(other) && other is XmlElementRemovedHistoryItem removed && ReferenceEquals(removed.ChildElement, ChildElement);
		}

		public override void Undo(IEventAggregator eventAggregator)
		{
			XmlElement.RemoveChild(_childElement);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlChildrenEvent(XmlElement, _childElement));
		}

		public override void Redo(IEventAggregator eventAggregator)
		{
			// Redo puts the child back at the recorded position, so the siblings must be as they
			// were when the add was recorded. That holds when steps are redone in the order they
			// were recorded.
			XmlElement.AddChildElement(_childElement, _position);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlChildrenEvent(XmlElement, _childElement));
		}
	}

	/// <summary>
	/// A child element was removed from XmlElement: undo adds it at its old position again, redo
	/// removes it.
	/// </summary>
	public class XmlElementRemovedHistoryItem : XmlElementHistoryItem
	{
		private readonly IXmlElement _childElement;
		private readonly int _position;

		public XmlElementRemovedHistoryItem(IXmlElement xmlElement, IXmlElement childElement, int position) : base(xmlElement)
		{
			_childElement = childElement;
			_position = position;
		}

		public IXmlElement ChildElement => _childElement;

		public int Position => _position;

		public override bool IsInverse(IHistoryItem other)
		{
			return base.IsInverse(other) && other is XmlElementAddedHistoryItem added && ReferenceEquals(added.ChildElement, ChildElement);
		}

		public override void Undo(IEventAggregator eventAggregator)
		{
			// The old position is only right if the siblings are back as they were just after the
			// removal, so any later steps must be undone first.
			XmlElement.AddChildElement(_childElement, _position);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlChildrenEvent(XmlElement, _childElement));
		}

		public override void Redo(IEventAggregator eventAggregator)
		{
			XmlElement.RemoveChild(_childElement);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlChildrenEvent(XmlElement, _childElement));
		}
	}
}
