/*
 * Plain data holder for one server certificate: URL and host, subject, issuer, expiry, SHA-256
 * fingerprint in two forms, and error text.
 */
namespace Ixvetia.Shared.ServerCertificateManager
{
  public class ServerCertificateInfo
  {
    public string Url { get; set; }
    public string Host { get; set; }
    public string Subject { get; set; }
    public string Issuer { get; set; }
    public string ValidUntil { get; set; }
    public string Sha256Fingerprint { get; set; }
    public string Sha256FingerprintFormatted { get; set; }
    public string Errors { get; set; }
  }
}
