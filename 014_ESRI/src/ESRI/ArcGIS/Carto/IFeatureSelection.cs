/*
 * Declares an IUnknown-based COM interface for reading and replacing a selection color and a
 * selection symbol.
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
	[Guid("9336A280-C9A3-11D1-847E-0000F875B9C6")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IFeatureSelection
	{
		/// <summary>
		/// Only these two properties are declared, so SelectionColor's accessors take the first two
		/// vtable slots and SelectionSymbol's the next two, whatever their DispIds.
		/// </summary>
		[DispId(1610678280)]
		ESRI.ArcGIS.Display.IColor SelectionColor
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(1610678282)]
		ESRI.ArcGIS.Display.ISymbol SelectionSymbol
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
