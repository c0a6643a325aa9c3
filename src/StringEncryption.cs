/*
 * Turns text into DES ciphertext in Base64 and back, using the key's UTF-8 bytes as both key and
 * IV, so only the same key string reverses EncryptDES. DES needs exactly 8 key bytes: with a key
 * of another length EncryptDES throws, while DecryptDES catches every exception and returns its
 * input.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES with an 8-character key (also the IV), Base64 text. A string that cannot be decrypted
/// comes back unchanged.
/// </summary>
public class StringEncryption {

	public static string EncryptDES(string text, string key){
		using(DES des = DES.Create()){
			byte[] k = Encoding.UTF8.GetBytes(key);
			byte[] data = Encoding.UTF8.GetBytes(text);
			using(MemoryStream ms = new MemoryStream())
			using(CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(k, k), CryptoStreamMode.Write)){
				cs.Write(data, 0, data.Length);
				cs.FlushFinalBlock();
				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	public static string DecryptDES(string text, string key){
		try{
			using(DES des = DES.Create()){
				byte[] k = Encoding.UTF8.GetBytes(key);
				byte[] data = Convert.FromBase64String(text);
				using(MemoryStream ms = new MemoryStream())
				using(CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(k, k), CryptoStreamMode.Write)){
					cs.Write(data, 0, data.Length);
					cs.FlushFinalBlock();
					return Encoding.UTF8.GetString(ms.ToArray());
				}
			}
		}catch(Exception){
			return text;
		}
	}
}
