/*
 * Declares a COM feature-layer interface, derived from IFeatureLayer, that adds a read-only
 * DisplayFeatureClass property separate from the inherited FeatureClass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("E156D7E5-22AF-11D3-9F99-00C04F6BC78E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IGeoFeatureLayer : IFeatureLayer
	{
		[DispId(1610809357)]
		ESRI.ArcGIS.Geodatabase.IFeatureClass DisplayFeatureClass
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
