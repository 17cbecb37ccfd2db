using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

namespace ZALDERIX.Data.PersistenceStores;

public class AuthorizationProfileV1EntityStore : EntityStore<AuthorizationProfile>
{
	private static readonly byte[] SecretKey = new byte[32];

	public AuthorizationProfileV1EntityStore(string filename) : base(filename) { }

	private void EncryptWrite(Stream outgoingStoreStream, AuthorizationProfile implModel)
	{
		var encryptedOutStream = Obfuscation.CreateAesObfuscator(outgoingStoreStream, SecretKey);
		var memStreamWriter = new StreamWriter(encryptedOutStream);
		var serializer = new XmlSerializer(typeof(AuthorizationProfile));
		serializer.Serialize(memStreamWriter, implModel);
		// The writer's buffered characters must reach the crypto stream before FlushFinalBlock
		// pads and emits the last 16-byte block; skipping either step cuts the ciphertext short,
		// and ReadInternal could not decrypt it.
		memStreamWriter.Flush();
		encryptedOutStream.FlushFinalBlock();
	}

	protected override AuthorizationProfile ReadInternal()
	{
		var encryptedStream = Obfuscation.CreateAesDeobfuscator(Stream, SecretKey);
		var reader = XmlReader.Create(new StreamReader(encryptedStream));
		var serializer = new XmlSerializer(typeof(AuthorizationProfile));
		return (AuthorizationProfile) serializer.Deserialize(reader);
	}

	protected override void WriteInternal(AuthorizationProfile model)
	{
		using (var outStream = new MemoryStream())
		{
			EncryptWrite(outStream, model);
			var binaryOut = outStream.ToArray();
			Stream.Write(binaryOut, 0, binaryOut.Length);
		}
	}
}
