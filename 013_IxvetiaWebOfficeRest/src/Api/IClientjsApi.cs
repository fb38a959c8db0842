using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IClientjsApi : IApiAccessor
    {
    }
}
