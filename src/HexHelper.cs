/*
 * Converts between byte arrays and hexadecimal strings, high nibble first.
 */
using UnityEngine;

public class HexHelper
{

  public static byte[] HexStringToByteArray(string hex)
  {
    if (hex.Length % 2 != 0)
    {
      throw new System.ArgumentException
        ("hex string must contain an even number of digits");
    }
    byte[] array = new byte[hex.Length >> 1];
    for (int i = 0; i < (hex.Length >> 1); ++i)
    {
      array[i] = (byte)((GetHexValue(hex[i << 1]) << 4) + (GetHexValue(hex[(i << 1) + 1])));
    }
    return array;
  }

  /// <summary>
  /// Maps '0'-'9', 'A'-'F' and 'a'-'f' to 0-15 by character code; other characters are not checked.
  /// </summary>
  private static int GetHexValue(char hex)
  {
    int val = hex;
    return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
  }
  
  /// <summary>
  /// Output is uppercase with two digits per byte, so 0x3C gives "3C".
  /// </summary>
  public static string ToHexString(byte[] bytes)
  {
    char[] array = new char[bytes.Length * 2];
    for (int i = 0; i < bytes.Length; ++i)
    {
      uint nibble = (uint)(bytes[i] >> 4);
      array[i * 2] = (char)(nibble > 9 ? nibble + 0x37 : nibble + 0x30);
      nibble = (uint)(bytes[i] & 0xF);
      array[i * 2 + 1] = (char)(nibble > 9 ? nibble + 0x37 : nibble + 0x30);
    }
    return new string(array);
  }

}
