/*
 * Undo and redo steps for one attribute of one element: adding it, changing it and removing it.
 * Each step writes the DOM through IXmlElement. Then, when an event aggregator is given, it
 * publishes ReloadXmlElementAttributeEvent so that views of that attribute reload; with a null
 * aggregator only the element changes. On top of the base class's same-element test, IsInverse
 * pairs an add with a remove of the same value, and a change with its swap.
 */
using Caliburn.Micro;
using Ixvetia.Shared.XmlAdapter.History.Events;

namespace Ixvetia.Shared.XmlAdapter.History.Model
{
	/// <summary>
	/// An attribute was added: undo removes it, redo sets it again.
	/// </summary>
	public class AttributeAddedHistoryItem : XmlElementAttributeHistoryItem
	{
		private readonly string _value;

		public AttributeAddedHistoryItem(IXmlElement xmlElement, string attributeName, string value) : base(xmlElement, attributeName)
		{
			_value = value;
		}

		public string Value => _value;

		public override bool IsInverse(IHistoryItem other)
		{
			// Example: adding x="1" is the inverse of removing x when its old value was "1", so
			// the two can cancel out.
			return base.IsInverse(other) && other is AttributeRemovedHistoryItem removed && removed.OldValue == Value;
		}

		/// <summary>
		/// The value stays in _value after removal, so a later Redo can set it again.
		/// </summary>
		public override void Undo(IEventAggregator eventAggregator)
		{
			XmlElement.RemoveAttribute(AttributeName);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlElementAttributeEvent(XmlElement, AttributeName));
		}

		public override void Redo(IEventAggregator eventAggregator)
		{
			XmlElement.SetAttribute(AttributeName, _value);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlElementAttributeEvent(XmlElement, AttributeName));
		}
	}

	/// <summary>
	/// An attribute value changed: undo sets the old value, redo the new one. Changes of one
	/// attribute in a row (typing) merge into one step.
	/// </summary>
	public class AttributeChangedHistoryItem : XmlElementAttributeHistoryItem
	{
		private readonly string _oldValue;
		private readonly string _newValue;

		public AttributeChangedHistoryItem(IXmlElement xmlElement, string attributeName, string oldValue, string newValue) : base(xmlElement, attributeName)
		{
			_oldValue = oldValue;
			_newValue = newValue;
		}

		public string OldValue => _oldValue;

		public string NewValue => _newValue;

		public override bool IsInverse(IHistoryItem other)
		{
			// Both values must be swapped: "a"→"b" is the inverse of "b"→"a", but not of "b"→"c".
			return base.IsInverse(other) && other is AttributeChangedHistoryItem changed && changed.OldValue == NewValue && changed.NewValue == OldValue;
		}

		public override bool CanMerge(IHistoryItem other)
		{
			// Chains a change only when the other one starts from the value this one ended at.
			// "a"→"ab" followed by "ab"→"abc" can merge, while "a"→"ab" and "b"→"c" cannot.
			return other is AttributeChangedHistoryItem changed
			       && ReferenceEquals(changed.XmlElement, XmlElement)
			       && changed.AttributeName == AttributeName
			       && changed.OldValue == NewValue;
		}

		public override IHistoryItem Merge(IHistoryItem other)
		{
			// Precondition: CanMerge returned true, since the cast fails on any other item type.
			// The result keeps this item's old value and the other's new value, so the example
			// above becomes "a"→"abc" and a single Undo restores "a". Neither of the two items is
			// changed.
			return new AttributeChangedHistoryItem(XmlElement, AttributeName, OldValue, ((AttributeChangedHistoryItem)other).NewValue);
		}

		public override void Undo(IEventAggregator eventAggregator)
		{
			XmlElement.SetAttribute(AttributeName, _oldValue);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlElementAttributeEvent(XmlElement, AttributeName));
		}

		public override void Redo(IEventAggregator eventAggregator)
		{
			XmlElement.SetAttribute(AttributeName, _newValue);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlElementAttributeEvent(XmlElement, AttributeName));
		}
	}

	/// <summary>
	/// An attribute was removed: undo sets the old value again, redo removes it.
	/// </summary>
	public class AttributeRemovedHistoryItem : XmlElementAttributeHistoryItem
	{
		private readonly string _oldValue;

		public AttributeRemovedHistoryItem(IXmlElement xmlElement, string attributeName, string oldValue) : base(xmlElement, attributeName)
		{
			_oldValue = oldValue;
		}

		public string OldValue => _oldValue;

		public override bool IsInverse(IHistoryItem other)
		{
			return base.IsInverse(other) && other is AttributeAddedHistoryItem added && added.Value == OldValue;
		}

		public override void Undo(IEventAggregator eventAggregator)
		{
			// Undo restores the attribute with the value it had before removal.
			XmlElement.SetAttribute(AttributeName, _oldValue);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlElementAttributeEvent(XmlElement, AttributeName));
		}

		public override void Redo(IEventAggregator eventAggregator)
		{
			XmlElement.RemoveAttribute(AttributeName);
			eventAggregator?.PublishOnCurrentThreadAsync(new ReloadXmlElementAttributeEvent(XmlElement, AttributeName));
		}
	}
}
