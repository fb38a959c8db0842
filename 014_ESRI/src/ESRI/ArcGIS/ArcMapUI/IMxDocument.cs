/*
 * Declares the COM interface for reaching a document's page layout, active and activated views,
 * map collection and focus map. It is IUnknown-based, so each call goes to the vtable slot given
 * by declaration order, and the DispIds play no part in binding. Reordering, adding or removing
 * members, including the placeholder methods, shifts every later slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Display;

namespace ESRI.ArcGIS.ArcMapUI
{
    [ComImport]
    [Guid("0522A5F1-487C-11D0-98BD-00805F7CED21")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMxDocument
    {
		[DispId(1610678272)]
		ESRI.ArcGIS.Carto.IPageLayout PageLayout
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
		ESRI.ArcGIS.Carto.IActiveView ActiveView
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
		ESRI.ArcGIS.Carto.IActiveView ActivatedView
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// UpdateContents sits in slot 5, after the five accessors declared before it: two each for
		/// PageLayout and ActiveView and one for ActivatedView.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UpdateContents();

		/// <summary>
		/// Slots 6 to 18 are not used here. These placeholders keep Maps at its own slot 19
		/// (DispId 1610678291); they must never be called.
		/// </summary>
		void UnusedSlot6();
		void UnusedSlot7();
		void UnusedSlot8();
		void UnusedSlot9();
		void UnusedSlot10();
		void UnusedSlot11();
		void UnusedSlot12();
		void UnusedSlot13();
		void UnusedSlot14();
		void UnusedSlot15();
		void UnusedSlot16();
		void UnusedSlot17();
		void UnusedSlot18();

		[DispId(1610678291)]
		ESRI.ArcGIS.Carto.IMaps Maps
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// FocusMap carries no attributes; since it is declared right after Maps, its getter binds
		/// to slot 20.
		/// </summary>
		ESRI.ArcGIS.Carto.IMap FocusMap { get; }
	}

}
