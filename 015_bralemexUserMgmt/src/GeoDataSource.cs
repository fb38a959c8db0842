using System;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Base for all datasource kinds. Subclasses supply persistence (DBWrite, DBValidate) and the
	/// fixed type. strNameOrig holds the name as last loaded from or saved to the database.
	/// </summary>
	public abstract class GeoDataSource : GeoObject
	{
  private static readonly ILog logger = LogManager.GetLogger(typeof(GeoDataSource));
  internal static string sqlTable = "UM_DATASOURCE";
  internal static string sqlDataSourceName = "NAME";
  internal static string sqlDataSourceType = "DATASOURCETYPE";
  protected string strName = "";
  protected string strNameOrig = "";
  protected GeoDataSource() : base()
  {
  }
  internal abstract bool DBWrite();
  internal abstract bool DBValidate();
  public abstract GeoDataSourceType DataSourceType {get;}
  ///<summary>
		/// Name of this datasource
		///</summary>
		public string Name
		{
			set
			{
    if (value == null)
    {
     throw new GeoException(GeoException.A_NULLREFERENCE, "GeoDataSource-Name");
    }
    if (value.Equals(""))
    {
     throw new GeoException(GeoException.A_NULLREFERENCE, "GeoDataSource-Name");
    }
    // Reassigning the current name skips both the duplicate lookup and the write, so it causes no
    // database traffic.
    if (!value.Equals(strName))
    {
     // The lookup spans all datasource types, so a name already used by a datasource of any kind
     // is rejected.
     if (mUserMgmt.GeoConnector.FindGeoDataSource(value, GeoDataSourceType.Unknown, "").Count > 0)
     {
      throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, value);
 					}
     // The name is assigned only after the duplicate check passes, so a rejected value leaves the
     // old name in place.
     strName = value;
     // State must be Changed before DBWrite, because the subclass writes save only when
     // IsSaveNecessary holds.
     State = GeoObject.GeoObjectState.Changed;
     DBWrite();
    }
			}
			get { return strName; }
		}

		/// <summary>
		/// Original value of Name Property (Database Value)
		/// </summary>
		internal string NameOrig
		{
			get { return strNameOrig; }
		}
  /// <summary>
		/// Encodes the specified Password
		/// in accordance with the Encryption mechanism implemented within this class
		/// </summary>
		/// <param name="pPassword">Password to be encoded</param>
		/// <returns>encoded Password</returns>
		protected string EncodePassword(string pPassword)
		{
			return pPassword;
		}

		/// <summary>
		/// Decodes the specified Password
		/// in accordance with the Encryption mechanism implemented within this class
		/// </summary>
		/// <param name="pPasswordEncoded">Password to be decoded</param>
		/// <returns>decoded Password</returns>
		protected string DecodePassword(string pPasswordEncoded)
		{
			return pPasswordEncoded;
		}

		/// <summary>
		/// Deletes this instance of GeoDataSource
		/// </summary>
		public override void Delete()
		{
			try
			{
				// The finally block always closes the connection opened here, even when the
				// consistency checks in Delete_Internal throw.
				mUserMgmt.CheckDBConnection();
				Delete_Internal();
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}

		/// <summary>
		/// Internal procedure for deleting this datasource
		/// </summary>
		internal void Delete_Internal()
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start Delete");
			}
			// Check Consistency
			// Featureclass
			if (logger.IsDebugEnabled)
			{
				logger.Debug("Start Check for Consistency - Featureclass");
			}
			// Deletion is refused while any feature class or table still refers to this
			// datasource's GUID. The exception reports the count and the first referencing item.
			GeoFeatureClass[] lstFC = mUserMgmt.FindFeatureClasses_Internal(strGUID);
			if (lstFC.Length > 0)
			{
				throw new GeoException(GeoException.DS_DELETE_CONSISTENCY_ERROR, Convert.ToString(lstFC.Length), lstFC[0].Name, lstFC[0].GUID);
			}
			System.Collections.Generic.IDictionary<string, GeoTable> dicTables = mUserMgmt.GeoConnector.FindGeoTables("", "", "", strGUID, "", false);
			if (dicTables.Count > 0)
			{
				throw new GeoException(GeoException.DS_DELETE_CONSISTENCY_ERROR_TABLE, Convert.ToString(dicTables.Count), System.Linq.Enumerable.First(dicTables.Values).Name, System.Linq.Enumerable.First(dicTables.Values).GUID);
			}
			if (logger.IsDebugEnabled)
			{
				logger.Debug("End Check for Consistency - Featureclass");
			}
			// State becomes Deleted only after both consistency checks have passed.
			State = GeoObject.GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(this);
			if (logger.IsInfoEnabled)
			{
				logger.Info("End Delete");
			}
		}

		public override int CompareTo(object obj)
		{
			if (obj is GeoDataSource)
			{
				// Datasources sort by Name. A non-GeoDataSource argument, including null, throws
				// instead of ordering.
				return Name.CompareTo(((GeoDataSource)obj).Name);
			}
			else
			{
				throw new Exception("Object for Comparison is not an GeoDataSource");
			}
		}

		/// <summary>
		/// The display name to use when showing the items in this non-hierarchical class
		/// A "ToString" method could also be used instead of this if the items shown are always in a single level list
		/// </summary>
		/// <param name="bToolTip">bToolTip true if a tooltip is requesting this name, false if the normal displayname is requested
		/// Overriding methods must check this flag in order to decide whether a "long" or "short" (normal) name is slightes</param>
		/// <returns>the display name</returns>
		public override string DisplayName(bool bToolTip)
		{
			// For example, "Roads (FGDB)".
			return Name + " (" + DataSourceType.ToString() + ")";
		}
	}
}
