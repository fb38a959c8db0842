/*
 * Two workflow kinds, which Json.NET writes as their member names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.Shared.Enums
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum WorkflowType
	{
		WorkflowDirect,
		WorkflowPublished
	}
}
