/*
 * Base class for stored user-management objects, holding the owning manager, a GUID identity and a
 * two-part state. State records the object's lifecycle. Its setter derives DBState from it and
 * raises the manager's data-changed flag on Changed or Deleted. Subclasses check IsSaveNecessary
 * and IsDeleteNecessary to decide what to write. Equality and hashing use only the GUID.
 */
using System;
using System.Text;
using log4net;

namespace bralemex.UserMgmt
{
public abstract class GeoObject : System.IComparable
{
	private static readonly ILog logger = LogManager.GetLogger(typeof(GeoObject));
	internal static string umGUID = "umGUID";
	internal static string sqlGUID = "ID";
	internal enum GeoObjectState { Initiated = 1, Changed = 2, Deleted = 3, Loaded = 4, Saved = 5, Destroyed = 6, Unknown = 99 };
	internal enum GeoObjectDBState { Saved = 1, Unsaved = 2, Unknown = 99 };

	internal GeoUserMgmt mUserMgmt;
	private GeoObjectState pState = GeoObjectState.Initiated;
	private GeoObjectDBState pDBState = GeoObjectDBState.Unknown;
	protected string strGUID = "";

	internal GeoObject()
	{
	}

	internal GeoObjectState State
	{
		get
		{
			return pState;
		}
		set
		{
			pState = value;

			// Changed and Deleted read mUserMgmt, so it must be set before these states are
			// assigned, or a NullReferenceException follows.
			if (value.Equals(GeoObjectState.Changed) || value.Equals(GeoObjectState.Deleted))
			{
				if (mUserMgmt.DataChanged == false)
				{
					mUserMgmt.bDataChanged = true;
				}
			}
			else if (value.Equals(GeoObjectState.Loaded))
			{
				// Loaded and Saved mean the row exists in storage; Initiated means it does not
				// exist yet.
				DBState = GeoObjectDBState.Saved;
			}
			else if (value.Equals(GeoObjectState.Initiated))
			{
				DBState = GeoObjectDBState.Unsaved;
			}
			else if (value.Equals(GeoObjectState.Saved))
			{
				DBState = GeoObjectDBState.Saved;
			}
		}
	}

	internal GeoObjectDBState DBState
	{
		get
		{
			return pDBState;
		}
		set
		{
			pDBState = value;
		}
	}

	internal Boolean IsDeleteNecessary
	{
		get
		{
			// A delete is needed only for a Deleted object that exists in storage; an object that
			// was never saved needs none.
			return (pState.Equals(GeoObjectState.Deleted) && pDBState.Equals(GeoObjectDBState.Saved));
		}
	}

	internal Boolean IsSaveNecessary
	{
		get
		{
			return pState.Equals(GeoObjectState.Changed);
		}
	}

	internal Boolean IsSaveChildrenNecessary
	{
		get
		{
			return true;
		}
	}

	internal Boolean isUp2Date()
	{
		return (false);
	}

	internal static string NewGUID()
	{
		return (Guid.NewGuid().ToString());
	}

	public string GUID
	{
		get
		{
			return strGUID;
		}
	}
	public override bool Equals(object obj)
	{
		if (obj == null || !(obj is GeoObject))
		{
			return (false);
		}
		return GUID == ((GeoObject)obj).GUID;
	}
	public override int GetHashCode()
	{
		// Hashes the GUID string, which keeps hashing consistent with Equals comparing GUIDs.
		return new StringBuilder().AppendFormat("{0}", this.strGUID).ToString().GetHashCode();
	}

	internal static string GetLDAPCompatibleDN(string strName)
	{
		// Backslashes are escaped first so that the backslashes added by later replacements are
		// not doubled; for example "a,b" becomes "a\,b".
		strName = strName.Replace("\\", "\\\\");
		strName = strName.Replace("#", "\\#");
		strName = strName.Replace(",", "\\,");
		strName = strName.Replace("+", "\\+");
		strName = strName.Replace("\"", "\\\"");
		strName = strName.Replace(";", "\\;");
		strName = strName.Replace("<", "\\<");
		strName = strName.Replace(">", "\\>");
		strName = strName.Replace("=", "\\3D");
		return strName;
	}
	internal static string GetLDAPCompatibleSearchCriteria(string strCriteria)
	{
		strCriteria = strCriteria.Replace("(", "\\28");
		strCriteria = strCriteria.Replace(")", "\\29");
		return strCriteria;
	}
	internal static bool ContainsWildCards(string strString)
	{
		// Both * and % count as wildcards.
		return ((strString.IndexOf("*") >= 0) || (strString.IndexOf("%") >= 0));
	}
	public abstract void Delete();
	public abstract int CompareTo(object obj);
	public abstract string DisplayName(bool bDisplayname);

}
}
