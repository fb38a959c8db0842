/*
 * Pairs a host with a SHA-256 fingerprint, subject and timestamp; OptIn serialization reads and
 * writes only the JsonProperty-marked members.
 */
using System;
using Newtonsoft.Json;

namespace Ixvetia.Shared.ServerCertificateManager
{
  [JsonObject(MemberSerialization.OptIn)]
  public class TrustedServerCertificate
  {
    [JsonProperty]
    public string Host { get; set; }

    [JsonProperty]
    public string Sha256Fingerprint { get; set; }

    [JsonProperty]
    public string Subject { get; set; }

    [JsonProperty]
    public DateTime TrustedAt { get; set; }
  }
}
