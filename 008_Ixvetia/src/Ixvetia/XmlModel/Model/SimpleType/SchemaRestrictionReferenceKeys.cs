/*
 * Restriction that carries a set of key-reference nodes, read and replaced through the get and set
 * methods, and that accepts no string value.
 */
namespace Ixvetia.XmlModel.Model.SimpleType
{
	using System.Collections.Generic;
	using Ixvetia.XmlModel.Model.Properties;

	public class SchemaRestrictionReferenceKeys : SchemaRestrictionBase
	{
		#region [FIELDS & PROPERTIES]

		[System.Runtime.CompilerServices.SpecialName]
		internal HashSet<KeyRefNode> GetKeyReferences()
		{
			return this.keyReferences;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal void SetKeyReferences(HashSet<KeyRefNode> keyRefCollection)
		{
			// Stores the caller's set as given, with no copy, so later changes to it show through
			// here.
			this.keyReferences = keyRefCollection;
		}

		private HashSet<KeyRefNode> keyReferences = new HashSet<KeyRefNode>();

		#endregion

		#region [CONSTRUCTOR]

		public SchemaRestrictionReferenceKeys()
		{
		}

		#endregion

		#region [METHODS]

		#region [COMMON METHODS]
		public override bool CanProduceString(string producingString)
		{
			// Always false, whatever string is passed, including null.
			return false;
		}
		#endregion
		#endregion
	}
}
