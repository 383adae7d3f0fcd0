using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Every saved value goes through Encrypt before PlayerPrefs.SetString. Decrypt gives the value
/// back, and "N/A" for anything Encrypt did not make, the "" of a key never saved included.
/// </summary>
[System.Serializable]
public class SecurityCode
{
	static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("SecurityCode.key"));
	static readonly byte[] mark = Encoding.UTF8.GetBytes("SC1:");

	public string Encrypt(string plain)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			byte[] data = Encoding.UTF8.GetBytes(plain);
			byte[] all = new byte[mark.Length + data.Length];
			mark.CopyTo(all, 0);
			data.CopyTo(all, mark.Length);
			byte[] cipher = aes.EncryptCbc(all, aes.IV);
			byte[] result = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(result, 0);
			cipher.CopyTo(result, aes.IV.Length);
			return Convert.ToBase64String(result);
		}
	}

	public string Decrypt(string coded)
	{
		try
		{
			byte[] all = Convert.FromBase64String(coded);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] plain = aes.DecryptCbc(all.AsSpan(16).ToArray(), all.AsSpan(0, 16).ToArray());
				if (plain.Length < mark.Length || !plain.AsSpan(0, mark.Length).SequenceEqual(mark))
					return "N/A";
				return Encoding.UTF8.GetString(plain, mark.Length, plain.Length - mark.Length);
			}
		}
		catch (Exception)
		{
			return "N/A";
		}
	}
}
