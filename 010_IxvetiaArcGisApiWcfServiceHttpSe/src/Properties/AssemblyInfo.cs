using System.Runtime.CompilerServices;

// The first commit's tests call the internal mapper methods (WfsDtoMapper) and mock internal types.
[assembly: InternalsVisibleTo("Ixvetia.ArcGisApi.WcfService.HttpService.Tests")]
[assembly: InternalsVisibleTo("DynamicProxyGenAssembly2")]
