/*
 * Declares a COM group-layer interface, derived from ILayer, with a read-write Expanded flag whose
 * getter and setter occupy consecutive vtable slots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("EDAD6644-1810-11D1-86AE-0000F8751720")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IGroupLayer : ILayer
	{
		[DispId(1610743811)]
		bool Expanded
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
