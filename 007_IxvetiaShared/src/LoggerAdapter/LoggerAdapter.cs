/*
 * Implements log4net's ILog by forwarding each call to a logger from LogManager, after first
 * passing the message through an ILoggingFilter. The constructors pick the underlying logger by
 * the generic argument T, by a Type, or by a name, and those given no filter use a
 * PassThroughFilter. Each Format method builds the full text with string.Format before filtering,
 * so the filter sees the arguments already substituted. Level flags and Logger are read straight
 * from the wrapped log, so code that writes through Logger, such as the Trace and Verbose
 * extensions, reaches log4net without passing the filter.
 */
using log4net;
using log4net.Core;
using System;

namespace Ixvetia.Shared.LoggerAdapter
{
	public class LoggerAdapter<T> : ILog
	{
		/// <summary>
		/// Set once by a constructor; every level method ends in a call on this logger.
		/// </summary>
		private ILog _ilog;
        /// <summary>
        /// Applied to each message before the wrapped logger sees it; it must not be null, since
        /// every logging method calls it without a check.
        /// </summary>
        private ILoggingFilter filter;

        /// <summary>
        /// Logger is named after T; DefaultLoggerAdapter&lt;T&gt; reaches this constructor with its
        /// own filter.
        /// </summary>
        public LoggerAdapter(ILoggingFilter filter)
        {
            _ilog = LogManager.GetLogger(typeof(T));
            this.filter = filter;
        }

        /// <summary>
        /// The non-generic DefaultLoggerAdapter uses this with T as object, so the passed Type, not
        /// T, names the logger.
        /// </summary>
        public LoggerAdapter(Type t, ILoggingFilter filter)
        {
            _ilog = LogManager.GetLogger(t);
            this.filter = filter;
        }

        /// <summary>
        /// Callers passing the same name share one underlying log4net logger.
        /// </summary>
        public LoggerAdapter(string n, ILoggingFilter filter)
        {
            _ilog = LogManager.GetLogger(n);
            this.filter = filter;
        }

        /// <summary>
        /// With no filter given, messages go through a PassThroughFilter.
        /// </summary>
        public LoggerAdapter()
        {
            _ilog = LogManager.GetLogger(typeof(T));
            this.filter = new PassThroughFilter();
        }

        public LoggerAdapter(Type t)
        {
            _ilog = LogManager.GetLogger(t);
            this.filter = new PassThroughFilter();
        }

        /// <summary>
        /// Level checks report the wrapped logger's configuration; the filter plays no part in
        /// them.
        /// </summary>
        public bool IsDebugEnabled
		{
			get
			{
				return _ilog.IsDebugEnabled;
			}
		}

		public bool IsInfoEnabled
		{
			get
			{
				return _ilog.IsInfoEnabled;
			}
		}

		public bool IsWarnEnabled
		{
			get
			{
				return _ilog.IsWarnEnabled;
			}
		}

		public bool IsErrorEnabled
		{
			get
			{
				return _ilog.IsErrorEnabled;
			}
		}

		public bool IsFatalEnabled
		{
			get
			{
				return _ilog.IsFatalEnabled;
			}
		}

		public ILogger Logger
		{
			get
			{
				return _ilog.Logger;
			}
		}

		public void Debug(object message)
		{
			_ilog.Debug(filter.FilterLogMessage(message));
		}

		/// <summary>
		/// Only the message is filtered; the exception goes to log4net as it is, so its text and
		/// stack trace are logged unchanged.
		/// </summary>
		public void Debug(object message, Exception exception)
		{
			_ilog.Debug(filter.FilterLogMessage(message), exception);
		}

		/// <summary>
		/// Formats with the current culture, then filters the finished text, e.g. ("user {0} pwd
		/// {1}", "bob", "x") reaches the filter as "user bob pwd x"; a malformed format string
		/// throws FormatException before anything is logged.
		/// </summary>
		public void DebugFormat(string format, params object[] args)
		{
			_ilog.Debug(filter.FilterLogMessage(string.Format(format, args)));
		}

		public void DebugFormat(string format, object arg0)
		{
			_ilog.Debug(filter.FilterLogMessage(string.Format(format, arg0)));
		}

		public void DebugFormat(string format, object arg0, object arg1)
		{
			_ilog.Debug(filter.FilterLogMessage(string.Format(format, arg0, arg1)));
		}

		public void DebugFormat(string format, object arg0, object arg1, object arg2)
		{
			_ilog.Debug(filter.FilterLogMessage(string.Format(format, arg0, arg1, arg2)));
		}

		/// <summary>
		/// Same as the other Format overloads except that the given provider controls how numbers
		/// and dates are rendered.
		/// </summary>
		public void DebugFormat(IFormatProvider provider, string format, params object[] args)
		{
			_ilog.Debug(filter.FilterLogMessage(string.Format(provider, format, args)));
		}

		/// <summary>
		/// Error, Fatal, Info and Warn below repeat the Debug pattern at their own level, filtering
		/// the message and passing any exception through untouched.
		/// </summary>
		public void Error(object message)
		{
			_ilog.Error(filter.FilterLogMessage(message));
		}

		public void Error(object message, Exception exception)
		{
			_ilog.Error(filter.FilterLogMessage(message), exception);
		}

		public void ErrorFormat(string format, params object[] args)
		{
			_ilog.Error(filter.FilterLogMessage(string.Format(format, args)));
		}

		public void ErrorFormat(string format, object arg0)
		{
			_ilog.Error(filter.FilterLogMessage(string.Format(format, arg0)));
		}

		public void ErrorFormat(string format, object arg0, object arg1)
		{
			_ilog.Error(filter.FilterLogMessage(string.Format(format, arg0, arg1)));
		}

		public void ErrorFormat(string format, object arg0, object arg1, object arg2)
		{
			_ilog.Error(filter.FilterLogMessage(string.Format(format, arg0, arg1, arg2)));
		}

		public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
		{
			_ilog.Error(filter.FilterLogMessage(string.Format(provider, format, args)));
		}

		public void Fatal(object message)
		{
			_ilog.Fatal(filter.FilterLogMessage(message));
		}

		public void Fatal(object message, Exception exception)
		{
			_ilog.Fatal(filter.FilterLogMessage(message), exception);
		}

		public void FatalFormat(string format, params object[] args)
		{
			_ilog.Fatal(filter.FilterLogMessage(string.Format(format, args)));
		}

		public void FatalFormat(string format, object arg0)
		{
			_ilog.Fatal(filter.FilterLogMessage(string.Format(format, arg0)));
		}

		public void FatalFormat(string format, object arg0, object arg1)
		{
			_ilog.Fatal(filter.FilterLogMessage(string.Format(format, arg0, arg1)));
		}

		public void FatalFormat(string format, object arg0, object arg1, object arg2)
		{
			_ilog.Fatal(filter.FilterLogMessage(string.Format(format, arg0, arg1, arg2)));
		}

		public void FatalFormat(IFormatProvider provider, string format, params object[] args)
		{
			_ilog.Fatal(filter.FilterLogMessage(string.Format(provider, format, args)));
		}

		public void Info(object message)
		{
			_ilog.Info(filter.FilterLogMessage(message));
		}

		public void Info(object message, Exception exception)
		{
			_ilog.Info(filter.FilterLogMessage(message), exception);
		}

		public void InfoFormat(string format, params object[] args)
		{
			_ilog.Info(filter.FilterLogMessage(string.Format(format, args)));
		}

		public void InfoFormat(string format, object arg0)
		{
			_ilog.Info(filter.FilterLogMessage(string.Format(format, arg0)));
		}

		public void InfoFormat(string format, object arg0, object arg1)
		{
			_ilog.Info(filter.FilterLogMessage(string.Format(format, arg0, arg1)));
		}

		public void InfoFormat(string format, object arg0, object arg1, object arg2)
		{
			_ilog.Info(filter.FilterLogMessage(string.Format(format, arg0, arg1, arg2)));
		}

		public void InfoFormat(IFormatProvider provider, string format, params object[] args)
		{
			_ilog.Info(filter.FilterLogMessage(string.Format(provider, format, args)));
		}

		public void Warn(object message)
		{
			_ilog.Warn(filter.FilterLogMessage(message));
		}

		public void Warn(object message, Exception exception)
		{
			_ilog.Warn(filter.FilterLogMessage(message), exception);
		}

		public void WarnFormat(string format, params object[] args)
		{
			_ilog.Warn(filter.FilterLogMessage(string.Format(format, args)));
		}

		public void WarnFormat(string format, object arg0)
		{
			_ilog.Warn(filter.FilterLogMessage(string.Format(format, arg0)));
		}

		public void WarnFormat(string format, object arg0, object arg1)
		{
			_ilog.Warn(filter.FilterLogMessage(string.Format(format, arg0, arg1)));
		}

		public void WarnFormat(string format, object arg0, object arg1, object arg2)
		{
			_ilog.Warn(filter.FilterLogMessage(string.Format(format, arg0, arg1, arg2)));
		}

		/// <summary>
		/// As in every Format method here, string.Format and the filter run before log4net checks
		/// whether WARN is enabled.
		/// </summary>
		public void WarnFormat(IFormatProvider provider, string format, params object[] args)
		{
			_ilog.Warn(filter.FilterLogMessage(string.Format(provider, format, args)));
		}
	}
}
