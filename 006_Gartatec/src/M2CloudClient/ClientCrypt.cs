/*
 * Provides the client's crypto helpers: checking server-signed license text against an embedded
 * RSA public key, encrypting and decrypting strings with a fixed embedded AES key and IV, and
 * hashing files with MD5. Each method builds its own algorithm objects per call, so calls share no
 * state and need no setup order. Every method catches its exceptions and reports failure through
 * its return value.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

using Gartatec.M2CloudData;

namespace Gartatec.M2CloudClient
{
	public static class ClientCrypt
	{
		public static bool VerifyCloudSignature(IM2License lic)
		{
			if (null == lic)
				return false;
			return VerifyCloudSignature(lic.LicenseContent, lic.Signature);
		}

		/// <summary>
		/// The content is encoded as UTF-8, hashed with SHA-256 and checked with RSA against the
		/// base64-decoded signature. A null argument, malformed base64 or any other exception gives
		/// false, so false covers both tampered and unreadable input.
		/// </summary>
		public static bool VerifyCloudSignature(string str, string signature)
		{
			if (null == str || null == signature)
				return false;
			try
			{
				using (var myRSA = new RSACryptoServiceProvider())
				{
					using (var mySHA256 = new SHA256Managed())
					{
						myRSA.FromXmlString(
@"<RSAKeyValue><Modulus>qskevCSFEtXzNR5jXWFnXHYhsiEHZda6FsWXVVA0k6iajECHvodPpi3FvxJ1mt/XbOsR6sag0QEop/1fhyy9RFAQeuKd0BlhuHZPPOvu01BD3AOw8lrW3HzCJ7vWLkE4AWS6EifrDXNWqyUsp9V58T9/GYMVEJXSqjfNpJeapPk=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
						byte[] cldSign = Convert.FromBase64String(signature);
						byte[] plainText = Encoding.UTF8.GetBytes(str);
						return myRSA.VerifyData(plainText, mySHA256, cldSign);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		#region Employee License
		/// <summary>
		/// Both transforms come from the same key and IV, so text from EncryptString only decrypts
		/// through DecryptString with these values; each caller uses one transform and ignores the
		/// other.
		/// </summary>
		private static void InitRijndael(out ICryptoTransform encTrans, out ICryptoTransform decTrans)
		{
			var strKey = @"BASE64_AES_KEY_PLACEHOLDER";
			var aryKey = Convert.FromBase64String(strKey);
			var strIV = @"BASE64_AES_IV_PLACEHOLDER";
			var aryIV = Convert.FromBase64String(strIV);
			var eAlg = new RijndaelManaged();
			encTrans = eAlg.CreateEncryptor(aryKey, aryIV);
			decTrans = eAlg.CreateDecryptor(aryKey, aryIV);
		}

		public static string EncryptString(string str)
		{
			try
			{
				ICryptoTransform encryptor, dectyptor;
				InitRijndael(out encryptor, out dectyptor);
				using (var msEncrypt = new MemoryStream())
				{
					using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
					{
						using (var swEncrypt = new StreamWriter(csEncrypt))
						{
							swEncrypt.Write(str);
						}
					}
					// ToArray runs after the CryptoStream is disposed, which flushes the final
					// padded block; reading the buffer inside the inner usings would lose that
					// block.
					return Convert.ToBase64String(msEncrypt.ToArray());
				}
			}
			catch (Exception e)
			{
				LogCldClient.LogError(e);
				return string.Empty;
			}
		}

		public static string DecryptString(string str)
		{
			// Empty input and any failure, such as bad base64 or wrong padding, both return
			// string.Empty, so callers cannot tell them apart.
			if (string.IsNullOrEmpty(str))
				return string.Empty;
			try
			{
				ICryptoTransform encryptor, dectyptor;
				InitRijndael(out encryptor, out dectyptor);
				var encBytes = Convert.FromBase64String(str);
				using (var msDecrypt = new MemoryStream(encBytes))
				{
					using (var csDecrypt = new CryptoStream(msDecrypt, dectyptor, CryptoStreamMode.Read))
					{
						using (var srDecrypt = new StreamReader(csDecrypt))
						{
							return srDecrypt.ReadToEnd();
						}
					}
				}
			}
			catch (Exception e)
			{
				LogCldClient.LogError(e);
				return string.Empty;
			}
		}
		#endregion

		#region other
		public static string GetFileMD5(string path)
		{
			try
			{
				using (var md5 = MD5.Create())
				{
					using (var stream = File.OpenRead(path))
					{
						// MD5 yields 16 bytes, so the result is a 24-character base64 string;
						// unlike the other helpers, a failure such as a missing file returns null.
						return Convert.ToBase64String(md5.ComputeHash(stream));
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion
	}
}
