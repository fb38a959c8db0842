/*
 * Declares a COM layer interface, derived from ILayer, that adds a read-write FeatureClass
 * property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("40A9E885-5533-11D0-98BE-00805F7CED21")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IFeatureLayer : ILayer
	{
		/// <summary>
		/// The getter and setter take consecutive vtable slots in this order and marshal the
		/// feature class as an interface pointer.
		/// </summary>
		[DispId(1610743808)]
		ESRI.ArcGIS.Geodatabase.IFeatureClass FeatureClass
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
