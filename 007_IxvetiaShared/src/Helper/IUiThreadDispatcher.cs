/*
 * Puts running an Action on the UI thread behind an interface, so callers depend on no concrete
 * dispatcher.
 */
using System;

namespace Ixvetia.Shared.Helper
{
	public interface IUIThreadDispatcher
	{
		/// <summary>
		/// see https://github.com/xunit/xunit/issues/377#issuecomment-257337506
		/// </summary>
		void ExecuteOnUiThreadSupportTesting(Action action);
	}
}
