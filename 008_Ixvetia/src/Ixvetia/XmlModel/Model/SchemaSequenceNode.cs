/*
 * Holds an ordered list of child nodes for a sequence. AddChild appends non-null nodes,
 * CollectElements gathers elements from every non-null child in order, and GetFirstElement follows
 * only the first child. The copying constructor builds a new list holding the tail of another
 * sequence, while the child nodes themselves are shared.
 */
namespace Ixvetia.XmlModel.Model
{
	using System.Collections.ObjectModel;
	using System.Linq;
	using Ixvetia.Shared.Exceptions;
	using Ixvetia.Shared.Helper;

	public class SchemaSequenceNode : SchemaNodeBase
	{
		#region [FIELDS & PROPERTIES]

		/// <summary>
		/// Hides the base GetElement and returns the live child list, not a copy, so edits to it
		/// change this node.
		/// </summary>
		internal new Collection<SchemaNodeBase> GetElement()
		{
			return children;
		}

		private Collection<SchemaNodeBase> children = new Collection<SchemaNodeBase>();
		#endregion

		#region [CONSTRUCTOR]

		/// <summary>
		/// Creates a copy of an element from the specified position
		/// </summary>
		/// <param name="original">the original SchemaSequenceNode to copy from</param>
		/// <param name="startPosition">the starting position</param>
		internal SchemaSequenceNode(SchemaSequenceNode original, int startPosition)
		{
			// Skip drops the first startPosition children: for [A, B, C] and 1 the copy holds [B,
			// C], and a start beyond the count gives an empty sequence.
			this.children = original.GetElement().Skip(startPosition).ToCollection();
		}
		internal SchemaSequenceNode()
		{
		}

		#endregion

		#region [METHODS]

		#region [EXTERNAL]

		public override Collection<SchemaNodeBase> GetChildren()
		{
			return this.children;
		}

		public override void AddChild(SchemaNodeBase child)
		{
			if (child == null)
			{
				return;
			}
			this.children.Add(child);
		}
		#endregion

		#region [UPWARDS]

		internal override SchemaNodeBase ResolveNode()
		{
			// has to be this since the attribute path is an element as well.
			return this;
		}

		internal override SchemaElementNode GetFirstElement()
		{
			if (this.GetChildren().Count <= 0)
			{
				return null;
			}

			// AddChild never stores null, so a null here can only come through the list handed out
			// by GetChildren or GetElement, or through a copied list.
			if (this.GetChildren()[0] == null)
			{
				throw new XmlSchemaException(Resources.GetResource("XSD_ERROR_SEQ_TOPARENT"));
			}
			return this.GetChildren()[0].GetFirstElement();
		}
		#endregion

		#region [DOWNWARDS]

		internal override void CollectElements(Collection<SchemaElementNode> nodes)
		{
			foreach (SchemaNodeBase childNode in this.GetChildren().Where(n => n != null))
			{
				childNode.CollectElements(nodes);
			}
		}

		public override string ToString()
		{
			// Each child is rendered with its own ToString, so nested sequences print recursively.
			return Resources.GetResource("SchemaSequenceNode") + string.Join(Resources.GetResource("COMMA"), this.children) + Resources.GetResource("SPACE_BRACKET_OPEN") + base.ToString() + Resources.GetResource("BRACKET_CLOSE");
		}
		#endregion
		#endregion
	}
}
