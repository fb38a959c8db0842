using System;
using System.Windows;
using System.Windows.Input;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Shows the wait cursor until the returned object is disposed; nested calls keep the cursor
	/// until the outermost one ends. Without a running WPF application it does nothing.
	/// </summary>
	public static class WindowBusyIndicator
	{
		private static readonly object Sync = new object();
		private static int _depth;

		public static IDisposable Busy()
		{
			return new BusyScope();
		}

		private static void SetCursor(Cursor cursor)
		{
			Application application = Application.Current;
			if (application == null)
			{
				return;
			}
			application.Dispatcher.Invoke(() => Mouse.OverrideCursor = cursor);
		}

		private sealed class BusyScope : IDisposable
		{
			private bool _disposed;

			public BusyScope()
			{
				lock (Sync)
				{
					if (_depth++ == 0)
					{
						SetCursor(Cursors.Wait);
					}
				}
			}

			public void Dispose()
			{
				lock (Sync)
				{
					if (_disposed)
					{
						return;
					}
					_disposed = true;
					if (--_depth == 0)
					{
						SetCursor(null);
					}
				}
			}
		}
	}
}
