/*
 * Writes a subscription file next to the test binaries, signed or not. It checks that InitSettings
 * accepts the file only when the signature is intact and its certificate is in the current user's
 * root store, and keeps earlier values otherwise. xUnit builds a fresh instance per test, so each
 * test adds and then removes the certificate.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Rendavan.Util;
using Xunit;

public class SubscriptionFileTests : IDisposable
{
	private readonly string localFile = Path.Combine(AppContext.BaseDirectory, "systemupdatesubscription.xml");
	private readonly X509Certificate2 trusted = MakeCertificate("CN=Trusted Signer");
	private readonly X509Store root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);

	public SubscriptionFileTests()
	{
		root.Open(OpenFlags.ReadWrite);
		// Only the public certificate, reloaded from its raw bytes, goes into the root store, so
		// chains from this signer are trusted.
		root.Add(X509CertificateLoader.LoadCertificate(trusted.RawData));
	}

	public void Dispose()
	{
		root.Remove(trusted);
		root.Close();
		File.Delete(localFile);
	}

	private static X509Certificate2 MakeCertificate(string name)
	{
		CertificateRequest request = new CertificateRequest(name, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		// Validity from a day before to a day after now keeps the certificate current while the
		// test runs.
		return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
	}

	private void WriteFile(string color, X509Certificate2 signer)
	{
		XmlDocument document = new XmlDocument { PreserveWhitespace = true };
		// Color appears twice, and the first value is the one expected back.
		document.LoadXml("<SystemUpdateSubscription dateCreated=\"2026-12-01\"><SettingList><Setting key=\"Color\">" + color
			+ "</Setting><Setting key=\"Size\">10</Setting><Setting key=\"Color\">green</Setting></SettingList></SystemUpdateSubscription>");
		if (signer != null)
		{
			SignedXml signedXml = new SignedXml(document) { SigningKey = signer.GetRSAPrivateKey() };
			Reference reference = new Reference("");
			// An empty URI signs the whole document, and the enveloped transform leaves the
			// signature itself out of the digest.
			reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
			signedXml.AddReference(reference);
			// Embeds the signer's certificate so the reader can find it in KeyInfo.
			signedXml.KeyInfo.AddClause(new KeyInfoX509Data(signer));
			signedXml.ComputeSignature();
			document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
		}
		document.Save(localFile);
	}

	[Fact]
	public void InitSettingsLoadsTrustedFile()
	{
		WriteFile("blue", trusted);

		Assert.True(SubscriptionFile.InitSettings());
		Assert.Equal("blue", SubscriptionFile.GetSetting("Color"));
		Assert.Equal("10", SubscriptionFile.GetSetting("Size"));
		Assert.Equal("", SubscriptionFile.GetSetting("Missing"));
	}

	[Fact]
	public void InitSettingsRejectsBadFilesAndKeepsEarlierValues()
	{
		WriteFile("blue", trusted);
		Assert.True(SubscriptionFile.InitSettings());

		WriteFile("blue", trusted);
		// Editing the text after signing breaks the digest.
		File.WriteAllText(localFile, File.ReadAllText(localFile).Replace("blue", "red"));
		Assert.False(SubscriptionFile.InitSettings());
		// A valid signature from a certificate outside the root store is rejected as well, and so
		// is an unsigned file.
		WriteFile("red", MakeCertificate("CN=Unknown Signer"));
		Assert.False(SubscriptionFile.InitSettings());
		WriteFile("red", null);
		Assert.False(SubscriptionFile.InitSettings());

		Assert.Equal("blue", SubscriptionFile.GetSetting("Color"));
	}
}
