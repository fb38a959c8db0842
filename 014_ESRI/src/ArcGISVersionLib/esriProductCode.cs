/*
 * Numbers six product codes from 0 to 5 as an int-backed enum with a fixed COM GUID attached.
 */
using System;
using System.Runtime.InteropServices;

namespace ArcGISVersionLib
{
	[Guid("AAF29278-0F67-488E-9AD5-209CCE93ED4B")]
	public enum esriProductCode : int
	{
		esriArcGIS = 0,
		esriArcGISDesktop = 1,
		esriArcGISEngine = 2,
		esriArcGISReader = 3,
		esriArcGISExplorer = 4,
		esriArcGISServer = 5,
	}
}
