/*
 * Abstract base for the schema tree, where element, sequence, composite and multiplier nodes nest
 * inside one another. Subclasses supply the downward operations (GetChildren, AddChild,
 * CollectElements, GetFirstElement) and ResolveNode. ElementChildren flattens the non-element
 * wrappers so only element nodes remain. SelectElementsByPath searches those elements by name,
 * optionally recursively, and GetChildrenByName deduplicates the hits by their full name path.
 */
namespace Ixvetia.XmlModel.Model
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using AttributeMerging;
	using Ixvetia.Shared.Exceptions;
	using Ixvetia.Shared.Helper;
	using Ixvetia.Shared.XmlAdapter;

	public abstract class SchemaNodeBase
	{
		#region [ENUMS]

		public enum OrderType
		{
			SEQUENCE,
			OR
		}
		#endregion

		public static readonly long MaxNodeCount = 100000;

		/// <summary>
		/// SchemaSequenceNode hides this with a `new` GetElement that returns its child list, so
		/// the result depends on the static type of the reference used to call it.
		/// </summary>
		internal SchemaElementNode GetElement()
		{
			return this.GetFirstElement();
		}

		#region [METHODS]

		#region [EXTERNAL]

		/// <summary>
		/// get all direct children
		/// </summary>
		/// <returns>all SchemaElementNode which are direct Children.</returns>
		public Collection<SchemaElementNode> ElementChildren
		{
			get
			{
				Collection<SchemaElementNode> resultCollection = new Collection<SchemaElementNode>();
				foreach (SchemaNodeBase child in this.GetChildren())
				{
					child.CollectElements(resultCollection);
				}

				// Nulls are dropped and a fresh collection is returned, so callers may change it
				// freely.
				return CollectionHelper.ToCollection(resultCollection.Where(n => n != null));
			}
		}

		/// <summary>
		/// looks for all children or self with the given name.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="includeSelf"></param>
		/// <param name="searchRekursive"></param>
		/// <returns></returns>
		public HashSet<SchemaElementNode> GetChildrenByName(string path, bool includeSelf, bool searchRekursive)
		{
			IEnumerable<SchemaElementNode> schemaNodes = this.SelectElementsByPath(path, includeSelf, searchRekursive);
			// The HashSet alone only drops identical instances, so distinct nodes sharing one
			// slash-joined name path are cut here to the first one.
			schemaNodes = CollectionHelper.DistinctBy(schemaNodes, n => XmlElement.GetPathStringWithSlashes(n.GetNamePath().ToList()));

			return CollectionHelper.ToHashSet(schemaNodes);
		}

		internal HashSet<SchemaElementNode> SelectElementsByPath(string childsName, bool includeSelf, bool seachRecursively)
		{
			HashSet<SchemaElementNode> resultSet = new HashSet<SchemaElementNode>();
			// Self is searched only when GetElement gives back this very instance, so wrapper
			// nodes never match themselves.
			if (includeSelf && this.GetElement() == this)
			{
				SchemaElementNode selfElementNode = this.GetElement().FindElement(childsName);
				if (selfElementNode != null)
				{
					resultSet.Add(selfElementNode);
				}
			}
			// Children are reduced to the first per Name, so a second element with the same name
			// is neither matched nor descended into.
			foreach (var childElementNode in this.ElementChildren.DistinctBy(n => n.Name))
			{
				SchemaElementNode resultingChild = childElementNode.FindElement(childsName);
				if (resultingChild != null)
				{
					resultSet.Add(resultingChild);
				}
				if (seachRecursively)
				{
					// The recursive call passes includeSelf false because FindElement has already
					// been applied to this child just above.
					resultSet.UnionWith(childElementNode.SelectElementsByPath(childsName, false, seachRecursively));
				}
			}

			return resultSet;
		}
		#endregion

		#region [UPWARDS]

		/// <summary>
		/// Recursively flattens a node into the element nodes it may produce, adding them to
		/// possibleChildren and returning the same set. The element test must come first, and any
		/// type not listed throws.
		/// </summary>
		protected HashSet<SchemaElementNode> GetPossibleChildren(HashSet<SchemaElementNode> possibleChildren, SchemaNodeBase schemaNode)
		{
			if (schemaNode == null)
			{
				return possibleChildren;
			}

			if (schemaNode is SchemaElementNode)
			{
				SchemaElementNode childNode = schemaNode as SchemaElementNode;
				possibleChildren.Add(childNode);
				return possibleChildren;
			}
			else if (schemaNode is SchemaSequenceNode)
			{
				// The cast picks SchemaSequenceNode's own GetElement, which yields its child list,
				// instead of the base method returning one element.
				foreach (SchemaNodeBase subNode in ((SchemaSequenceNode)schemaNode).GetElement())
				{
					this.GetPossibleChildren(possibleChildren, subNode);
				}

				return possibleChildren;
			}
			else if (schemaNode is CompositeNode)
			{
				foreach (SchemaNodeBase subNode in ((CompositeNode)schemaNode).GetElement())
				{
					this.GetPossibleChildren(possibleChildren, subNode);
				}

				return possibleChildren;
			}
			else if (schemaNode is SchemaMultiplierNode)
			{
				// A multiplier contributes whatever its single child contributes, regardless of
				// Min and Max.
				return this.GetPossibleChildren(possibleChildren, ((SchemaMultiplierNode)schemaNode).Child);
			}

			throw new XmlSchemaException(string.Format(Resources.GetResource("ERROR"), this.GetType(), schemaNode.GetType()));
		}

		#region [SPECIAL METHODS]
		[System.Runtime.CompilerServices.SpecialName]
		internal abstract SchemaNodeBase ResolveNode();
		#endregion
		#endregion

		#region [DOWNWARDS]
		public abstract Collection<SchemaNodeBase> GetChildren();

		public abstract void AddChild(SchemaNodeBase child);

		internal abstract void CollectElements(Collection<SchemaElementNode> nodes);

		internal abstract SchemaElementNode GetFirstElement();
		#endregion

		#region [COMMON]

		public override string ToString()
		{
			return Resources.GetResource("SchemaNode");
		}
		#endregion

		#endregion
	}
}
