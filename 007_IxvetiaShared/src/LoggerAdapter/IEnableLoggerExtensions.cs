using log4net;
using log4net.Core;
using System;
using System.Collections.Generic;

namespace Ixvetia.Shared.LoggerAdapter
{
	public static class IEnableLoggerExtensions
	{
		/// <summary>
		/// Keyed by the static type T, so a derived class called through a base-typed variable
		/// shares the base class's logger. Entries are never removed. All access must hold the
		/// lock, because Dictionary is not safe for concurrent use.
		/// </summary>
		static readonly Dictionary<Type, ILog> LogRepository = new Dictionary<Type, ILog>();

		/// <summary>
		/// Provides a shared context agnostic logger extension for 1:1 mapping of logger
		/// contexts in the application.  Please only use this if your class only needs one
		/// instance of a logger for the class.
		/// </summary>
		/// <typeparam name="T">Type that must support IEnableLogger</typeparam>
		/// <param name="logClassInstance">Instance of the class</param>
		/// <returns>ILog instance that is strongly tied to the calling class</returns>
		public static ILog Log<T>(this T logClassInstance) where T : IEnableLogger
		{
			ILog log = null;
			// Lookup and add happen under one lock, so two threads can never both create a logger
			// for the same type; Add would throw on the second.
			lock (LogRepository)
			{
				if (LogRepository.TryGetValue(typeof(T), out log))
				{
					return log;
				}

				log = new DefaultLoggerAdapter(typeof (T));
				LogRepository.Add(typeof(T), log);

				return log;
			}
		}
	}
}
