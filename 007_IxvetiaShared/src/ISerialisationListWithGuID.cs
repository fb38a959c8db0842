using System;

namespace Ixvetia.Shared
{
	/// <summary>
	///     this interface seems to be necessary to use in a datasource, because datarow must not nullable
	/// </summary>
	public interface ISerialisationListWithGuID
	{
		/// <summary>
		/// A plain Guid, never null, so it can fill a data row column that must not be null.
		/// </summary>
		Guid ID { get; set; }
	}
}
