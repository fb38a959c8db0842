/*
 * Three-member enum; implicit values run 0 to 2 in declaration order.
 */
namespace Ixvetia.Shared.CLib
{
	public enum Environment
	{
		WO_ADMIN,
		WO_USER,
		WO_UMDB
	}
}
