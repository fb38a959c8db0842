using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Shows the wait cursor until the returned object is disposed; nested calls keep the cursor
	/// until the outermost one ends. Without a running WPF application (or without WPF at all, as
	/// under Mono) it does nothing.
	/// </summary>
	public static class WindowBusyIndicator
	{
		private static readonly object Sync = new object();
		private static int _depth;

		public static IDisposable Busy()
		{
			return new BusyScope();
		}

		private static void TrySetCursor(bool busy)
		{
			try
			{
				SetCursor(busy);
			}
			catch (FileNotFoundException)
			{
				// The WPF assemblies are not there.
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetCursor(bool busy)
		{
			Application application = Application.Current;
			if (application == null)
			{
				return;
			}
			application.Dispatcher.Invoke(() => Mouse.OverrideCursor = busy ? Cursors.Wait : null);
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
						TrySetCursor(true);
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
						TrySetCursor(false);
					}
				}
			}
		}
	}
}
