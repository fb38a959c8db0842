/*
 * Declares the IUnknown-based COM interface of a view that exposes its full extent, current
 * extent, screen display and focus map. Calls bind to vtable slots in declaration order, with two
 * slots for each read-write property and one for the read-only ScreenDisplay, so the member order
 * must stay as it is.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("DD94D76B-836D-11D0-87EC-080009EC732A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IActiveView
	{
		[DispId(1610678272)]
		ESRI.ArcGIS.Geometry.IEnvelope FullExtent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(1610678274)]
		ESRI.ArcGIS.Geometry.IEnvelope Extent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(1610678276)]
		ESRI.ArcGIS.Display.IScreenDisplay ScreenDisplay
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// ScreenDisplay has only a getter, so FocusMap's getter and setter take the two slots
		/// right after it.
		/// </summary>
		[DispId(1610678278)]
		ESRI.ArcGIS.Carto.IMap FocusMap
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
