using System;
using Newtonsoft.Json;
using RestSharp.Serializers;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Client
{
    /// <summary>
    /// Representing a Api accessor
    /// </summary>
    public delegate Exception ExceptionFactory(string methodName, RestSharp.IRestResponse response);




    /// <summary>
    /// Used to configure api, http call, serializer, deserializer, etc
    /// </summary>
    public interface IApiAccessor
    {
        #region Properties
        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        Configuration Configuration { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        String GetBasePath();


        /// <summary>
        /// Gets or sets an instance of the IApi
        /// </summary>
        /// <value>An instance of the IApiAccessor</value>
        ExceptionFactory ExceptionFactory { get; set; }
        #endregion
    }

}
