/*
 * Encrypts and decrypts byte arrays and UTF-8 strings with Rijndael, using a 256-bit block and
 * key, CBC mode, zero padding and a fixed IV. Overloads turn hex keys or text into bytes and pass
 * them to Encrypt or Decrypt. The UTF-8 decrypt variants strip the trailing zero bytes that the
 * padding leaves. GetRandomBytes fills a buffer from the system random generator.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class CryptoHelper
{
	/// <summary>
	/// 32 bytes, matching the 256-bit block size set in GetCipherAlgorithm.
	/// </summary>
	static byte[] IV = HexHelper.HexStringToByteArray("85cd48da787d29846796982c5fea7d7d79b5efbaf19fdb56951f81ed621d3f02");

	public static byte[] GetRandomBytes(int size)
	{
		RandomNumberGenerator rng = RandomNumberGenerator.Create();
		byte[] key = new byte[size];
		rng.GetBytes(key);

		return key;
	}

	public static byte[] Encrypt(byte[] plainData, byte[] key)
	{
		using (SymmetricAlgorithm cipher = GetCipherAlgorithm())
		{
			MemoryStream encryptedStream = new MemoryStream();
			// Disposing the CryptoStream writes the final padded block, so ToArray must come after
			// the using block. Output is the input rounded up to a multiple of 32 bytes: 43 bytes
			// become 64.
			using (CryptoStream cs = new CryptoStream(encryptedStream, cipher.CreateEncryptor(key, IV), CryptoStreamMode.Write))
			{
				cs.Write(plainData, 0, plainData.Length);
			}

			return encryptedStream.ToArray();
		}
	}

	public static byte[] Encrypt(byte[] plainData, string hexKey)
	{
		byte[] key = HexHelper.HexStringToByteArray(hexKey);
		return Encrypt(plainData, key);
	}

	public static byte[] EncryptUTF8(string plainText, string hexKey)
	{
		byte[] plainData = Encoding.UTF8.GetBytes(plainText);
		byte[] key = HexHelper.HexStringToByteArray(hexKey);

		return Encrypt(plainData, key);
	}

	public static byte[] EncryptUTF8(string plainText, byte[] key)
	{
		byte[] plainData = Encoding.UTF8.GetBytes(plainText);
		return Encrypt(plainData, key);
	}

	public static byte[] Decrypt(byte[] encryptedData, byte[] key)
	{
		using (SymmetricAlgorithm cipher = GetCipherAlgorithm())
		{
			MemoryStream encryptedStream = new MemoryStream(encryptedData);

			// Sized to the ciphertext. With zero padding the decryptor leaves the padding bytes
			// in, so the result keeps the ciphertext length and ends in zeros.
			byte[] decryptedData = new byte[encryptedData.Length];
			using (CryptoStream cs = new CryptoStream(encryptedStream, cipher.CreateDecryptor(key, IV), CryptoStreamMode.Read))
			{
				int read = 0, n;
				while ((n = cs.Read(decryptedData, read, decryptedData.Length - read)) > 0) read += n;
			}
			return decryptedData;
		}
	}

	public static string DecryptUTF8(byte[] encryptedData, string hexKey)
	{
		var key = HexHelper.HexStringToByteArray(hexKey);
		var plainData = Decrypt(encryptedData, key);
		// Trimming NUL characters removes the padding, and also any NULs that ended the original
		// text; the 43-byte sample text comes back from 64 bytes with 21 zeros trimmed.
		return Encoding.UTF8.GetString(plainData).TrimEnd((char) 0);
	}

	public static string DecryptUTF8(byte[] encryptedData, byte[] key)
	{
		var plainData = Decrypt(encryptedData, key);
		return Encoding.UTF8.GetString(plainData).TrimEnd((char) 0);
	}

	private static SymmetricAlgorithm GetCipherAlgorithm()
	{
		SymmetricAlgorithm cipher = new RijndaelManaged();
		cipher.BlockSize = 256;
		cipher.KeySize = 256;
		cipher.Mode = CipherMode.CBC;
		cipher.Padding = PaddingMode.Zeros;
		return cipher;
	}

	public static string TestEncrypt(string hexInput, string hexKey)
	{
		var input = HexHelper.HexStringToByteArray(hexInput);
		var key = HexHelper.HexStringToByteArray(hexKey);

		var encryptedData = Encrypt(input, key);

		return HexHelper.ToHexString(encryptedData);
	}

	public static void TestEncryptDecrypt()
	{
		var plainText = "The quick brown fox jumps over the lazy dog";
		var hexKey = "05f32654445171081083ba7f21b2ca36d939001244f81dfbe82b2a89fa8fbfa1";
		var key = HexHelper.HexStringToByteArray(hexKey);

		var encryptedData = EncryptUTF8(plainText, key);
		var decryptedText = DecryptUTF8(encryptedData, key);

	}
}
