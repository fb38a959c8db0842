using System;

namespace Ixvetia.Shared.Test
{
	/// <summary>
	/// Unit -testable tests that are self-verifying without supervision and which do not require
	/// access to external resources (such as databases or file systems) and which run for an extended period of time should
	/// be decorated with the <c>[LongRunningTest]</c> category attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class LongRunningTestAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Defines <see cref="LongRunningTestAttribute"/>.
		/// </summary>
		public LongRunningTestAttribute()
		{
		}
	}
}
