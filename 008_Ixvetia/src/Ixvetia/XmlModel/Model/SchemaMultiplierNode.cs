/*
 * Wraps exactly one child node with Min and Max bounds and forwards the element queries
 * (ResolveNode, GetFirstElement, CollectElements) to that child. With no child it yields an empty
 * list or null. The child is set only through the constructor or the Child property, since
 * AddChild always throws.
 */
namespace Ixvetia.XmlModel.Model
{
	using System.Collections.ObjectModel;
	using Ixvetia.Shared.Exceptions;

	public class SchemaMultiplierNode : SchemaNodeBase
	{
		#region [FIELDS & PROPERTIES]

		/// <summary>
		/// Lower bound stored as decimal, exactly as passed in; nothing here checks that Min is not
		/// above Max.
		/// </summary>
		private decimal min;

		public decimal Min
		{
			get
			{
				return this.min;
			}

			set
			{
				this.min = value;
			}
		}

		private decimal max;

		public decimal Max
		{
			get
			{
				return this.max;
			}

			set
			{
				this.max = value;
			}
		}

		private SchemaNodeBase child;
		public SchemaNodeBase Child
		{
			get
			{
				return this.child;
			}

			set
			{
				this.child = value;
			}
		}

		#endregion

		#region [CONSTRUCTOR]

		internal SchemaMultiplierNode(decimal min, decimal max, SchemaNodeBase child)
		{
			this.Min = min;
			this.Max = max;
			this.Child = child;
		}

		#endregion

		#region [METHODS]

		/// <summary>
		/// Builds a new collection on each call holding zero or one node, so changing it never
		/// changes Child.
		/// </summary>
		public override System.Collections.ObjectModel.Collection<SchemaNodeBase> GetChildren()
		{
			Collection<SchemaNodeBase> nodes = new Collection<SchemaNodeBase>();

			if (this.Child == null)
			{
				return nodes;
			}

			nodes.Add(this.Child);
			return nodes;
		}

		public override void AddChild(SchemaNodeBase child)
		{
			// A multiplier holds a single slot, so adding is refused outright rather than
			// replacing Child.
			throw new XmlSchemaException(Resources.GetResource("ERROR"));
		}

		#region [UPWARDS]
		/// <summary>
		/// Resolves through the wrapper: the result is whatever the wrapped child resolves to, or
		/// null when nothing is wrapped.
		/// </summary>
		internal override SchemaNodeBase ResolveNode()
		{
			if (this.Child == null)
			{
				return null;
			}

			return this.Child.ResolveNode();
		}

		internal override SchemaElementNode GetFirstElement()
		{
			if (this.Child == null)
			{
				return null;
			}

			return this.Child.GetFirstElement();
		}
		#endregion

		#region [DOWNWARDS]

		internal override void CollectElements(Collection<SchemaElementNode> nodes)
		{
			if (this.Child != null)
			{
				this.Child.CollectElements(nodes);
			}
		}

		#endregion

		#endregion
	}
}
