/*
 * Abstract description of a storage backend. Subclasses build connection strings with and without
 * credentials, validate their settings, and report their type and login. They may also list SQL
 * statements to run after the database is opened, which by default is an empty list created on
 * each access.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace bralemex.UserMgmt
{
public abstract class GeoOLEDB
{
	protected static readonly ILog logger = LogManager.GetLogger(typeof(GeoOLEDB));
	

	internal abstract string ConnectionString(bool bNewDatabase);
	/// <summary>
	/// Each parameterless overload passes false for bNewDatabase.
	/// </summary>
	internal string ConnectionString() {return ConnectionString(false);}
	internal abstract string ConnectionStringWithoutLogonCredentials(bool bNewDatabase);
	internal string ConnectionStringWithoutLogonCredentials() {return ConnectionStringWithoutLogonCredentials(false);}
	internal abstract void Validate(bool bNewDatabase);
	internal void Validate() {Validate(false);}
	/// <summary>
	/// Backend kinds that a subclass reports through Type().
	/// </summary>
	public enum GeoOLEDBType { XML, LDAP, ORACLE, MSSQL, MSACCESS, ADSLDAP, Postgresql, SQLite };
	internal abstract GeoOLEDBType Type();
	internal abstract void DebugInformation();

	internal abstract string DBLogin();

	internal abstract string DBPassword();
	
	/// <summary>
	/// Gets the additional SQL commands that need to executed after opening the database.
	/// </summary>
	internal virtual IList<string> PostOpenStatements => new List<string>();
}
}
