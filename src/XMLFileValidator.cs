/*
 * Classifies an XML file by its XML-DSig signature. A file with no signature or no embedded
 * certificate is NOT_SIGNED; otherwise the signature is checked against the first embedded X.509
 * certificate.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Lenovo.CertificateValidation
{
	public enum TrustStatus { TRUSTED, NOT_SIGNED, UNTRUSTED };

	public class XMLFileValidator
	{
		/// <summary>
		/// TRUSTED only when the enveloped signature matches the content and its X.509 certificate chains to a trusted root.
		/// </summary>
		public TrustStatus GetTrustStatus(string filePath)
		{
			XmlDocument document = new XmlDocument();
			// Whitespace is kept so the digested bytes match the signed ones; normalising it would
			// make valid files fail.
			document.PreserveWhitespace = true;
			document.Load(filePath);

			XmlNodeList signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
			if (signatures.Count == 0)
			{
				return TrustStatus.NOT_SIGNED;
			}
			SignedXml signedXml = new SignedXml(document);
			signedXml.LoadXml((XmlElement)signatures[0]);

			X509Certificate2 certificate = null;
			foreach (KeyInfoClause clause in signedXml.KeyInfo)
			{
				KeyInfoX509Data data = clause as KeyInfoX509Data;
				if (data != null && data.Certificates != null && data.Certificates.Count > 0)
				{
					certificate = (X509Certificate2)data.Certificates[0];
					break;
				}
			}
			// A signature with no embedded certificate counts as unsigned rather than untrusted.
			if (certificate == null)
			{
				return TrustStatus.NOT_SIGNED;
			}
			// Passing false makes the check also validate the certificate's chain, not just the
			// signature value.
			return signedXml.CheckSignature(certificate, false) ? TrustStatus.TRUSTED : TrustStatus.UNTRUSTED;
		}
	}
}
