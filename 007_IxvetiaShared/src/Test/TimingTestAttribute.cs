using System;

namespace Ixvetia.Shared.Test
{
	/// <summary>
	/// Unit-testable timing functions (that run to completion) that are self-verifying without supervision and which do not require
	/// access to external resources (such as databases or file systems) should be decorated with the 
	/// <c>[TimingTest]</c> category attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class TimingTestAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Defines  <see cref="TimingTestAttribute"/>.
		/// </summary>
		public TimingTestAttribute()
		{
		}
	}
}
