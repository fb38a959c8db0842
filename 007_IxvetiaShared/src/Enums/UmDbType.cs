/*
 * Four database kinds with implicit values 0 to 3 in declaration order.
 */
namespace Ixvetia.Shared.Enums
{
	public enum UmDbType
	{
		MSSQL,
		Oracle,
		PostgreSQL,
		SQLite
	}
}
