using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// UNAUTHORIZED reply naming where a bearer token is to be requested
    /// </summary>
    [DataContract]
    public class OAuthChallengeDto
    { 
        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="error", EmitDefaultValue=false)]
        public ErrorDto Error { get; set; }
        /// <summary>
        /// Gets or Sets AuthorizationUrl
        /// </summary>
        [DataMember(Name="authorization_url", EmitDefaultValue=false)]
        public string AuthorizationUrl { get; set; }
        /// <summary>
        /// Gets or Sets ReplayJwt
        /// </summary>
        [DataMember(Name="replay_jwt", EmitDefaultValue=false)]
        public string ReplayJwt { get; set; }
    }

}
