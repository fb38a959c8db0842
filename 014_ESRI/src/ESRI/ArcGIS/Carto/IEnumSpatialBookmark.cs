/*
 * Declares an IUnknown-based COM enumerator over ISpatialBookmark items, with Next returning an
 * interface pointer and Reset, bound by vtable order as declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("EE535290-41C9-11D1-880A-080009EC732A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumSpatialBookmark
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ESRI.ArcGIS.Carto.ISpatialBookmark Next();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();
	}
}
