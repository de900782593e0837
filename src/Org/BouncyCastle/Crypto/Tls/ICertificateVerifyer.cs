/*
 * Declares a check of an array of X509 certificate structures against a target URI that returns a
 * validity flag.
 */
using BestHTTP.SecureProtocol.Org.BouncyCastle.Asn1.X509;
using System;

namespace Org.BouncyCastle.Crypto.Tls
{
	public interface ICertificateVerifyer
	{
		bool IsValid(Uri targetUri, X509CertificateStructure[] certs);
	}
}
