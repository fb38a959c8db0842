/*
 * Three connector kinds, which Json.NET writes as member names rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.Shared.Enums
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum ConnectorType
	{
		ArcgisPro,
		ArcMap,
		HTTP
	}
}
