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
		/// The COM property "Layer" takes an index, so it is called as get_Layer(i).
		/// </summary>
		[DispId(1610678273)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ESRI.ArcGIS.Carto.ILayer get_Layer([In] int Index);
	}
}
