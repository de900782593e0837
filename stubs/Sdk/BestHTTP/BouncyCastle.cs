// Stand-in for the BouncyCastle types bundled with BestHTTP, named by src/Org: empty, nothing calls a member.
namespace BestHTTP.SecureProtocol.Org.BouncyCastle.Asn1.X509
{
    public class X509CertificateStructure
    {
    }
}

namespace BestHTTP.SecureProtocol.Org.BouncyCastle.Crypto.Tls
{
    public class TlsContext
    {
    }

    public class TlsCredentials
    {
    }

    public class CertificateRequest
    {
    }
}
