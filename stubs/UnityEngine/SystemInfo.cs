// Headless stand-in for Unity's SystemInfo: a device id derived from this machine and user.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		static string deviceId;

		public static string deviceUniqueIdentifier
		{
			get
			{
				if (deviceId == null) {
					byte[] hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					deviceId = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
				}
				return deviceId;
			}
		}
	}
}
