/*
 * Enum of fifteen map kinds, marked serialisable and written by Json.NET as member names rather
 * than integers, so renaming a member changes stored JSON.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.Shared.Enums
{
	[Serializable]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum MapType
	{
		ProMap2D,
		ProScene,
		ProBasemap,
		ProNetworkDiagram,
		ProContainmentMap,
		ArcMapMap2D,
		ArcGisRestMap,
		WfsMap,
		OsmMap,
		BingMap,
		WmtsMap,
		WmsMap,
		JdbcTableMap,
		Connectors,
		WebConnectors
	}
}
