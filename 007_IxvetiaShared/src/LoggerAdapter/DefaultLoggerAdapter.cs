/*
 * Two logger adapters built on LoggerAdapter that always use a new RemovePasswordFilter, naming
 * the logger by generic type, Type or string.
 */
using System;

namespace Ixvetia.Shared.LoggerAdapter
{
	public class DefaultLoggerAdapter<T> : LoggerAdapter<T>
	{
		public DefaultLoggerAdapter() : base(new RemovePasswordFilter())
		{
		}
	}

	public class DefaultLoggerAdapter : LoggerAdapter<object>
	{
		public DefaultLoggerAdapter(Type t) : base(t, new RemovePasswordFilter())
		{
		}

		public DefaultLoggerAdapter(string name) : base(name, new RemovePasswordFilter())
		{
		}
	}
}
