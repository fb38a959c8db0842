/*
 * Declares an IUnknown-based COM enumerator with Next, which returns each ILayer as an interface
 * pointer, and Reset, bound to vtable slots in this order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("95D967B0-4EEA-11D0-98BE-00805F7CED21")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumLayer
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ESRI.ArcGIS.Carto.ILayer Next();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();
	}
}
