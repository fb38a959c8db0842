/*
 * Declares a COM bookmark interface, derived from ISpatialBookmark, that exposes a name string and
 * an envelope location.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("EE53528D-41C9-11D1-880A-080009EC732A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAOIBookmark : ISpatialBookmark
	{
		/// <summary>
		/// Name is marshaled as a BSTR in both directions; it must stay ahead of Location because
		/// calls bind by declaration order in this IUnknown-based vtable.
		/// </summary>
		[DispId(1610678273)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1610743808)]
		ESRI.ArcGIS.Geometry.IEnvelope Location
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
	}
}
