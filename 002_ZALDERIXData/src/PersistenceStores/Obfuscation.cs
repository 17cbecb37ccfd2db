using System;
using System.IO;
using System.Security.Cryptography;

namespace ZALDERIX.Data.PersistenceStores;

/// <summary>
/// Provides encryption/decryption support.
/// </summary>
public static class Obfuscation
{
	public static CryptoStream CreateAesObfuscator(Stream outgoingObfuscatedStream, byte[] key)
	{
		if (outgoingObfuscatedStream == null)
		{
			throw new ArgumentNullException(nameof(outgoingObfuscatedStream));
		}

		if (key == null)
		{
			throw new ArgumentNullException(nameof(key));
		}

		// Only 16-, 24- or 32-byte keys pass the switch; a 32-byte key gives 256 bits, while a
		// 20-byte key gives 160 and reaches the ArgumentException.
		long bitLength = key.Length * 8;

		switch (bitLength)
		{
			case 128:
			case 192:
			case 256:
				var aes = new AesCryptoServiceProvider()
				{
					Key = key,
					IV = new byte[ 16 ],
					Mode = CipherMode.CBC,
					Padding = PaddingMode.PKCS7
				};

				var encryptor = aes.CreateEncryptor();

				// PKCS7 always pads, so 100 plaintext bytes become 112 ciphertext bytes, and so do
				// 96.
				return new CryptoStream(outgoingObfuscatedStream, encryptor, CryptoStreamMode.Write);
		}

		throw new ArgumentException("Key size must be 128, 192, or 256 bits", nameof(key));
	}

	public static CryptoStream CreateAesDeobfuscator(Stream outgoingCleartextStream, byte[] key)
	{
		if (outgoingCleartextStream == null)
		{
			throw new ArgumentNullException(nameof(outgoingCleartextStream));
		}

		if (key == null)
		{
			throw new ArgumentNullException(nameof(key));
		}

		long bitLength = key.Length * 8;

		switch (bitLength)
		{
			case 128:
			case 192:
			case 256:
				var aes = new AesCryptoServiceProvider()
				{
					Key = key,
					IV = new byte[ 16 ],
					Mode = CipherMode.CBC,
					Padding = PaddingMode.PKCS7
				};

				var encryptor = aes.CreateDecryptor();

				return new CryptoStream(outgoingCleartextStream, encryptor, CryptoStreamMode.Read);
		}

		throw new ArgumentException("Key size must be 128, 192, or 256 bits", nameof(key));
	}
}
