/*
 * Declares a one-member COM interface whose read-only DisplayTable property returns an ITable
 * interface pointer, bound through the IUnknown vtable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("CCE71A6D-6135-46CD-BBED-616A74831B30")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDisplayTable
	{
		[DispId(1610678272)]
		ESRI.ArcGIS.Geodatabase.ITable DisplayTable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
