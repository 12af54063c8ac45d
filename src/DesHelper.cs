/*
 * Computes a 4-byte MAC with single DES. A working key is made by DES-encrypting the 8-character
 * terminal ID under the master key. The input is then encrypted under that key with a zero IV and
 * zero padding, and four bytes of the last block form the MAC.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class DesHelper
{
	private static byte[] zeroIv = HexHelper.HexStringToByteArray("0000000000000000");

	public static byte[] CalculateMac(byte[] input, byte[] masterKey, string terminalId)
	{
		var workingKey = GetWorkingKey(masterKey, terminalId);
		var encryptedData = Encrypt(input, workingKey);

		var mac = new byte[4];

		// Takes the first four bytes of the last 8-byte block; a 20-byte input pads to 24, so
		// bytes 16 to 19 are used.
		Array.Copy(encryptedData, encryptedData.Length - 8, mac, 0, 4);

		return mac;
	}

	public static byte[] GetWorkingKey(byte[] masterKey, string terminalId)
	{
		var terminalIdBytes = Encoding.ASCII.GetBytes(terminalId);

		// Eight characters give one 8-byte block, whose ciphertext is exactly the 8-byte DES key
		// length. The check counts characters, not digits.
		if (terminalId.Length != 8)
		{
			throw new ArgumentException("terminalId must be 8 digits");
		}

		return Encrypt(terminalIdBytes, masterKey);
	}

	public static byte[] Encrypt(byte[] plainData, byte[] key)
	{
		// DES defaults to CBC, so with the zero IV each block depends on all the blocks before it,
		// and the last block reflects the whole input.
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		des.Padding = PaddingMode.Zeros;

		MemoryStream encryptedStream = new MemoryStream();
		using (CryptoStream cs = new CryptoStream(encryptedStream, des.CreateEncryptor(key, zeroIv), CryptoStreamMode.Write))
		{
			cs.Write(plainData, 0, plainData.Length);
		}

		return encryptedStream.ToArray();
	}

	public static void TestMac()
	{
		var terminalId = "00000001";
		var masterKey = HexHelper.HexStringToByteArray("0123456789ABCDEF");
		var input = HexHelper.HexStringToByteArray("32303830313933303033313231313801010400850B0335560005037265636861726765001D0332303037303130323132303630300006033030303030303031000F0331323334001003303033001103313233001203333831363431323433313435001303313030302E303000140332000131323334");

		var mac = DesHelper.CalculateMac(input, masterKey, terminalId);
		var hex = HexHelper.ToHexString(mac);

		// Throws when the computed MAC differs from the expected value.
		if (hex != "BB2F9D99")
		{
			throw new ApplicationException("MAC test failed");
		}

	}

	public static string TestEncrypt(string hexInput, string hexKey)
	{
		var input = HexHelper.HexStringToByteArray(hexInput);
		var key = HexHelper.HexStringToByteArray(hexKey);

		var encryptedData = Encrypt(input, key);

		return HexHelper.ToHexString(encryptedData);
	}

}
