using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;

namespace ESRI.ArcGIS.Carto
{
	/// <summary>
	/// Child layers are read by index from 0 to Count - 1.
	/// </summary>
	[ComImport]
	[Guid("BA119BC4-939A-11D2-A2F4-080009B6F22B")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICompositeLayer
	{
		[DispId(1610678272)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// IndexerName keeps the COM property name "Layer" for the indexer.
		/// </summary>
		[IndexerName("Layer")]
		[DispId(1610678273)]
		ESRI.ArcGIS.Carto.ILayer this[[In] int Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
