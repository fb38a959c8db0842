/*
 * Pairs an attribute node with its base element node as one value; two instances are equal when
 * both fields match with ==, and the hash XORs both fields' hashes, so pairs can key sets and
 * dictionaries.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
	public struct TargetReference
	{
		public AttributeNodeBase AttributeNodeBase;
		public SchemaElementNode BaseElement;

		public override bool Equals(object obj)
		{
			return obj is TargetReference && this == (TargetReference)obj;
		}

		public override int GetHashCode()
		{
			return this.BaseElement.GetHashCode() ^ this.AttributeNodeBase.GetHashCode();
		}

		public static bool operator ==(TargetReference x, TargetReference y)
		{
			return x.AttributeNodeBase == y.AttributeNodeBase && x.BaseElement == y.BaseElement;
		}

		public static bool operator !=(TargetReference x, TargetReference y)
		{
			return !(x == y);
		}
	}
}
