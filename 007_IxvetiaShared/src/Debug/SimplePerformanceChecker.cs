/*
 * Collects call counts and total durations per method name and writes them to a log4net logger,
 * slowest first. Callers get a MethodExecution from Method and hand it back to Log. Log adds it to
 * a dictionary keyed by method name, under a lock on that dictionary. The most recently
 * constructed checker becomes the static Instance. Dispose writes the log and then clears the
 * collected data.
 */
namespace Ixvetia.Shared.Debug
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.Linq;
  using log4net;

  #endregion

  public class SimplePerformanceChecker : IDisposable
  {
    #region Static Fields

    private static SimplePerformanceChecker instance;

    #endregion

    #region Fields

    private readonly ILog logger;

    private readonly Dictionary<string, MethodExecutionInfo> methods = new Dictionary<string, MethodExecutionInfo>();

    #endregion

    #region Constructors and Destructors

    public SimplePerformanceChecker(ILog log)
    {
      // Each construction replaces the shared instance, so the last one created wins.
      instance = this;
      this.logger = log;
    }

    #endregion

    #region Public Properties

    public static SimplePerformanceChecker Instance
    {
      get
      {
        // The fallback instance has no logger, so its totals are collected but WriteLog never
        // outputs them.
        return instance ?? (instance = new SimplePerformanceChecker(null));
      }
    }

    #endregion

    #region Public Methods and Operators

    public MethodExecution Method(string name)
    {
      return new MethodExecution(name, this);
    }

    public void Log(MethodExecution execution)
    {
      lock (this.methods)
      {
        MethodExecutionInfo info = null;
        // The first execution of a name creates its entry; later executions add their duration to
        // the same entry.
        if (!this.methods.TryGetValue(execution.MethodName, out info))
        {
          info = new MethodExecutionInfo(execution.MethodName);
          this.methods.Add(execution.MethodName, info);
        }
        info.Increase(execution.Duration);
      }
    }

    public void WriteLog()
    {
      if (this.logger == null)
      {
        return;
      }

      lock (this.methods)
      {
        // Sorting descending by total Duration puts the methods that used the most time first.
        List<MethodExecutionInfo> l = this.methods.OrderByDescending(executionInfo => executionInfo.Value.Duration)
                                      .Select(j => j.Value)
                                      .ToList();
        
        this.logger.Debug("Methoden-Performance");
        foreach (var info in l)
        {
          this.logger.Debug($"Methode: {info.MethodName} {info.Count} mal aufgerufen, Gesamtzeit: {info.Duration.TotalMilliseconds}ms");
        }
      }
    }

    #endregion

    #region Implemented Interfaces

    #region IDisposable

    public void Dispose()
    {
      this.WriteLog();
      // After this the object is still usable; a later WriteLog starts from an empty table.
      this.methods.Clear();
    }

    #endregion

    #endregion
  }
}
