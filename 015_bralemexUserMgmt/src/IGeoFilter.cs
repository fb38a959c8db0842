/*
 * Named base interface extended by the extent and query filters.
 */
using System;

namespace bralemex.UserMgmt {
  public interface IGeoFilter {
    String Name { get; }
  }
}
