using log4net;
using log4net.Core;
using log4net.Util;
using System;
using System.Globalization;
using System.Reflection;

namespace Ixvetia.Shared.LoggerAdapter
{
	public static class ILogExtensions
	{
		/// <summary>
		/// Logs a message and an exception at TRACE level
		/// </summary>
		public static void Trace(this ILog log, string message, Exception exception)
		{
			// This calls log.Logger directly, so the adapter's message filter is not applied to
			// TRACE output. The declaring type is passed as the caller boundary so that log4net
			// location info points past this class to the real caller.
			log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, Level.Trace, message, exception);
		}

		/// <summary>
		/// Logs a message at TRACE level
		/// </summary>
		public static void Trace(this ILog log, string message)
		{
			log.Trace(message, null);
		}

		/// <summary>
		/// Logs a formatted message at TRACE level
		/// </summary>
		public static void TraceFormat(this ILog log, string format, params object[] args)
		{
			// The check avoids building the SystemStringFormat when TRACE is off.
			// SystemStringFormat formats lazily, only when an appender renders it.
			if (log.IsTraceEnabled())
			{
				// Defaults to the invariant culture, whereas LoggerAdapter's *Format methods use
				// the current culture. For example, 1.5 renders as "1.5" here even where the
				// current culture would give "1,5".
				log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, Level.Trace, new SystemStringFormat(CultureInfo.InvariantCulture, format, args), null);
			}
		}

		/// <summary>
		/// Logs a formatted message at TRACE level
		/// </summary>
		public static void TraceFormat(this ILog log, string format, object arg0)
		{
			// new[] { arg0 } is an object[], so this forwards to the params overload and not back
			// to itself.
			log.TraceFormat(format, new[] { arg0 });
		}

		/// <summary>
		/// Logs a formatted message at TRACE level
		/// </summary>
		public static void TraceFormat(this ILog log, string format, object arg0, object arg1)
		{
			log.TraceFormat(format, new[] { arg0, arg1 });
		}

		/// <summary>
		/// Logs a formatted message at TRACE level
		/// </summary>
		public static void TraceFormat(this ILog log, string format, object arg0, object arg1, object arg2)
		{
			log.TraceFormat(format, new[] { arg0, arg1, arg2 });
		}

		/// <summary>
		/// Logs a formatted message at TRACE level
		/// </summary>
		public static void TraceFormat(this ILog log, IFormatProvider provider, string format, params object[] args)
		{
			if (log.IsTraceEnabled())
			{
				log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, Level.Trace, new SystemStringFormat(provider, format, args), null);
			}
		}

		/// <summary>
		/// Is TRACE turned on within log4net
		/// </summary>
		public static bool IsTraceEnabled(this ILog log)
		{
			// Level.Trace sits below Debug in log4net, so TRACE is only enabled when the
			// configured threshold is at or below it.
			return log.Logger.IsEnabledFor(Level.Trace);
		}

		/// <summary>
		/// Logs a message and an exception at VERBOSE level
		/// </summary>
		public static void Verbose(this ILog log, string message, Exception exception)
		{
			// This also bypasses the adapter's filter and logs through log.Logger directly, just
			// as Trace does.
			log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, Level.Verbose, message, exception);
		}

		/// <summary>
		/// Logs a message at VERBOSE level
		/// </summary>
		public static void Verbose(this ILog log, string message)
		{
			log.Verbose(message, null);
		}

		/// <summary>
		/// Logs a formatted message at VERBOSE level
		/// </summary>
		public static void VerboseFormat(this ILog log, string format, params object[] args)
		{
			// The check skips the formatting object when VERBOSE is off. Format errors in args
			// surface only when the message is rendered.
			if (log.IsVerboseEnabled())
			{
				// Uses the invariant culture unless the provider overload is used.
				log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, Level.Verbose, new SystemStringFormat(CultureInfo.InvariantCulture, format, args), null);
			}
		}

		/// <summary>
		/// Logs a formatted message at VERBOSE level
		/// </summary>
		public static void VerboseFormat(this ILog log, string format, object arg0)
		{
			log.VerboseFormat(format, new[] { arg0 });
		}

		/// <summary>
		/// Logs a formatted message at VERBOSE level
		/// </summary>
		public static void VerboseFormat(this ILog log, string format, object arg0, object arg1)
		{
			log.VerboseFormat(format, new[] { arg0, arg1 });
		}

		/// <summary>
		/// Logs a formatted message at VERBOSE level
		/// </summary>
		public static void VerboseFormat(this ILog log, string format, object arg0, object arg1, object arg2)
		{
			log.VerboseFormat(format, new[] { arg0, arg1, arg2 });
		}

		/// <summary>
		/// Logs a formatted message at VERBOSE level
		/// </summary>
		public static void VerboseFormat(this ILog log, IFormatProvider provider, string format, params object[] args)
		{
			if (log.IsVerboseEnabled())
			{
				log.Logger.Log(MethodInfo.GetCurrentMethod().DeclaringType, Level.Verbose, new SystemStringFormat(provider, format, args), null);
			}
		}

		/// <summary>
		/// Is VERBOSE turned on within log4net
		/// </summary>
		public static bool IsVerboseEnabled(this ILog log)
		{
			// Level.Verbose ranks below Trace, so it is the last of these levels to be enabled.
			return log.Logger.IsEnabledFor(Level.Verbose);
		}
	}
}
