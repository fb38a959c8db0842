/*
 * Abstract base for simple-type restrictions; each subclass decides through CanProduceString
 * whether a given string fits it.
 */
namespace Ixvetia.XmlModel.Model.SimpleType
{
	using System.Collections.ObjectModel;
	using Ixvetia.Shared.Helper;
	using Ixvetia.Shared.XmlAdapter;
	using Ixvetia.XmlModel.Model.Properties;

	public abstract class SchemaRestrictionBase
	{
		#region [CONSTRUCTOR]

		protected SchemaRestrictionBase()
		{
		}

		#endregion

		#region [PROPERTIES]

		#region [ANNOTATION]

		public virtual Collection<AnnotationNode> Annotations
		{
			// A new empty collection on each read, so anything added to it is lost unless a
			// subclass overrides this.
			get
			{
				return new Collection<AnnotationNode>();
			}
		}
		#endregion

		#endregion

		#region [ABSTRACT]

		public abstract bool CanProduceString(string producingString);
		#endregion
	}
}
