/*
 * Declares a COM collection interface with a Count and an integer indexer that returns IFieldInfo
 * items.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
	[ComImport]
	[Guid("D8D8C2C1-C003-452C-A66C-AA9B333D3489")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IFieldInfoSet
	{
		[DispId(1610678272)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// IndexerName makes the indexer's accessor get_FieldInfo, while C# callers still write
		/// fieldInfoSet[i].
		/// </summary>
		[IndexerName("FieldInfo")]
		[DispId(1610678273)]
		ESRI.ArcGIS.Geodatabase.IFieldInfo this[[In] int Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
