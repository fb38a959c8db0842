using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// UNAUTHORIZED reply naming where a bearer token is to be requested
    /// </summary>
    [DataContract]
    public class OAuthChallengeDto :  IEquatable<OAuthChallengeDto>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthChallengeDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="AuthorizationUrl">AuthorizationUrl.</param>
        /// <param name="ReplayJwt">ReplayJwt.</param>
        public OAuthChallengeDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), string AuthorizationUrl = default(string), string ReplayJwt = default(string))
        {
            this.Error = Error;
            this.Warnings = Warnings;
            this.AuthorizationUrl = AuthorizationUrl;
            this.ReplayJwt = ReplayJwt;
        }

        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="error", EmitDefaultValue=false)]
        public ErrorDto Error { get; set; }
        /// <summary>
        /// Gets or Sets Warnings
        /// </summary>
        [DataMember(Name="warnings", EmitDefaultValue=false)]
        public List<WarningDto> Warnings { get; set; }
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
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class OAuthChallengeDto {\n");
            sb.Append("  Error: ").Append(Error).Append("\n");
            sb.Append("  Warnings: ").Append(Warnings).Append("\n");
            sb.Append("  AuthorizationUrl: ").Append(AuthorizationUrl).Append("\n");
            sb.Append("  ReplayJwt: ").Append(ReplayJwt).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as OAuthChallengeDto);
        }

        /// <summary>
        /// Returns true if OAuthChallengeDto instances are equal
        /// </summary>
        /// <param name="other">Instance of OAuthChallengeDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OAuthChallengeDto other)
        {
            if (other == null)
                return false;

            return (
                    this.Error == other.Error ||
                    this.Error != null &&
                    this.Error.Equals(other.Error)
                ) && 
                (
                    this.Warnings == other.Warnings ||
                    this.Warnings != null &&
                    this.Warnings.SequenceEqual(other.Warnings)
                ) && 
                (
                    this.AuthorizationUrl == other.AuthorizationUrl ||
                    this.AuthorizationUrl != null &&
                    this.AuthorizationUrl.Equals(other.AuthorizationUrl)
                ) && 
                (
                    this.ReplayJwt == other.ReplayJwt ||
                    this.ReplayJwt != null &&
                    this.ReplayJwt.Equals(other.ReplayJwt)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                if (this.Error != null)
                    hash = hash * 59 + this.Error.GetHashCode();
                if (this.Warnings != null)
                    hash = hash * 59 + this.Warnings.GetHashCode();
                if (this.AuthorizationUrl != null)
                    hash = hash * 59 + this.AuthorizationUrl.GetHashCode();
                if (this.ReplayJwt != null)
                    hash = hash * 59 + this.ReplayJwt.GetHashCode();
                return hash;
            }
        }
    }

}
