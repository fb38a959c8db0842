using System.Collections.Generic;
using System.Windows;

namespace Ixvetia.Shared.Resources
{
	/// <summary>
	/// Caches already parsed resource dictionaries so that each dictionary only gets
	/// parsed once. This results in better performance when large parts of a UI are
	/// built from resources since the XamlParser doesn't have to parse the dictionary
	/// for each resource.
	/// Example usage:
	/// <code>
	///   <CachedResourceDictionary Source="Resources/Dictionary1.xaml" />
	/// </code>
	/// </summary>
	public class CachedResourceDictionary : ResourceDictionary
	{

		#region Properties

		/// <summary>
		/// Static and shared across all instances; the weak references let unused dictionaries be
		/// collected, after which the next use parses the source again.
		/// </summary>
		private static Dictionary<System.Uri, System.WeakReference> _cache =
		new Dictionary<System.Uri, System.WeakReference>();

		private System.Uri _source;
		public new System.Uri Source
		{
			get { return _source; }
			set
			{
				_source = value;

				// The first instance for a URI parses it and becomes the cache entry; later
				// instances merge that one instead of parsing it again.
				if (!_cache.ContainsKey(_source))
				{
					base.Source = _source;
					_cache.Add(_source, new System.WeakReference(this));
				}
				else
				{
					System.WeakReference wr = _cache[_source];
					if (wr != null && wr.IsAlive)
					{
						// Target can become null between IsAlive and this read, and a null entry
						// in MergedDictionaries would then fail.
						MergedDictionaries.Add((ResourceDictionary)wr.Target);
					}
					else
					{
						base.Source = _source;
						_cache[_source] = new System.WeakReference(this);
					}
				}
			}
		}
		#endregion

	}
}
