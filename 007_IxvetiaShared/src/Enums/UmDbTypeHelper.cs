/*
 * Converts between UmDbType values and their display names. StringToUmDbType reverses
 * UmDbTypeToString by trying every enum value, so both directions depend on the single switch
 * below.
 */
namespace Ixvetia.Shared.Enums
{
  #region Using Directives

  using System;

  #endregion

  public static class UmDbTypeHelper
  {
    public static UmDbType? StringToUmDbType(string type)
    {
      if (type == null)
      {
        return null;
      }
      foreach (var umDbType in Enum.GetValues(typeof(UmDbType)))
      {
        // string.Equals is ordinal and case-sensitive, so "mssql" does not match "MSSQL" and
        // yields null.
        if (UmDbTypeToString((UmDbType)umDbType).Equals(type))
        {
          return (UmDbType)umDbType;
        }
      }
      return null;
    }

    public static string UmDbTypeToString(UmDbType? type)
    {
      if (type != null)
      {
        switch (type.Value)
        {
            case UmDbType.MSSQL:
            return "MSSQL";
          case UmDbType.Oracle:
            return "Oracle";
          case UmDbType.PostgreSQL:
            return "PostgreSQL";
          case UmDbType.SQLite:
            return "SQLite";
        }
      }
      // Null, and any value without a case, map to "-".
      return "-";
    }
  }
}
