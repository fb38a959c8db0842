/*
 * Declares a COM interface whose FindFrame takes any object, marshaled as a VARIANT by
 * UnmanagedType.Struct, and returns an IFrameElement interface pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("D09411D1-4BB4-11D1-B6CC-080009B996CC")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IGraphicsContainer
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ESRI.ArcGIS.Carto.IFrameElement FindFrame([In] [MarshalAs(UnmanagedType.Struct)] object frameObject);
	}
}
