/*
 * Turns text or streams into lowercase hex digests with MD5 or the SHA family, and encrypts or
 * decrypts bytes with Rijndael under a key taken from a password. Each string overload defaults to
 * UTF-8 and leads to one of two generic helpers, one for text and one for streams. The encryption
 * pair derives its key and IV the same way from the password and one fixed salt, so decryption
 * only works with the same password.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.IO;

#pragma warning disable SYSLIB0021 // Type or member is obsolete: MD5/SHA1

namespace Rage
{
	public static class CryptographyHelper
	{
		/// <summary>
		/// Set once in the static constructor and shared by both Rijndael methods; changing it
		/// makes data encrypted earlier impossible to decrypt.
		/// </summary>
		static readonly byte[] saltBytes;

		static CryptographyHelper()
		{
			saltBytes = Encoding.ASCII.GetBytes("<SALT_PLACEHOLDER>");
		}

		public static string GenerateMD5Hash(string text, Encoding encoding)
		{
			return GenerateHash<MD5CryptoServiceProvider>(text, encoding);
		}

		public static string GenerateMD5Hash(string text)
		{
			return GenerateMD5Hash(text, Encoding.UTF8);
		}

		public static string GenerateMD5Hash(Stream stream)
		{
			return GenerateHash<MD5CryptoServiceProvider>(stream);
		}

		public static string GenerateSHA1Hash(string text, Encoding encoding)
		{
			return GenerateHash<SHA1Managed>(text, encoding);
		}

		public static string GenerateSHA1Hash(string text)
		{
			return GenerateSHA1Hash(text, Encoding.UTF8);
		}

		public static string GenerateSHA1Hash(Stream stream)
		{
			return GenerateHash<SHA1Managed>(stream);
		}

		public static string GenerateSHA256Hash(string text, Encoding encoding)
		{
			return GenerateHash<SHA256Managed>(text, encoding);
		}

		public static string GenerateSHA256Hash(string text)
		{
			return GenerateSHA256Hash(text, Encoding.UTF8);
		}

		public static string GenerateSHA256Hash(Stream stream)
		{
			return GenerateHash<SHA256Managed>(stream);
		}

		public static string GenerateSHA384Hash(string text, Encoding encoding)
		{
			return GenerateHash<SHA384Managed>(text, encoding);
		}

		public static string GenerateSHA384Hash(string text)
		{
			return GenerateSHA384Hash(text, Encoding.UTF8);
		}

		public static string GenerateSHA384Hash(Stream stream)
		{
			return GenerateHash<SHA384Managed>(stream);
		}

		public static string GenerateSHA512Hash(string text, Encoding encoding)
		{
			return GenerateHash<SHA512Managed>(text, encoding);
		}

		public static string GenerateSHA512Hash(string text)
		{
			return GenerateSHA512Hash(text, Encoding.UTF8);
		}

		public static string GenerateSHA512Hash(Stream stream)
		{
			return GenerateHash<SHA512Managed>(stream);
		}

		/// <summary>
		/// Each byte becomes two hex digits, so MD5's 16 bytes give 32 characters and SHA-256 gives
		/// 64; byte 0x0A becomes "0a".
		/// </summary>
		static string GenerateHash<T>(string text, Encoding encoding) where T : HashAlgorithm, new()
		{
			byte[] hashBytes;
			using (var algorithm = new T())
			{
				hashBytes = algorithm.ComputeHash(encoding.GetBytes(text));
			}

			var sb = new StringBuilder();
			foreach (var item in hashBytes)
			{
				sb.Append(item.ToString("x2"));
			}

			return sb.ToString();
		}

		/// <summary>
		/// ComputeHash reads from the stream's current position to its end, so a stream that has
		/// already been read only partly hashes just what remains.
		/// </summary>
		static string GenerateHash<T>(Stream stream) where T : HashAlgorithm, new()
		{
			byte[] hashBytes;
			using (var algorithm = new T())
			{
				hashBytes = algorithm.ComputeHash(stream);
			}

			var sb = new StringBuilder();
			foreach (var item in hashBytes)
			{
				sb.Append(item.ToString("x2"));
			}

			return sb.ToString();
		}

		public static byte[] EncryptRijndael(byte[] valueBytes, string password)
		{
			using (var provider = Rijndael.Create())
			{
				provider.Padding = PaddingMode.PKCS7;

				// PBKDF2 with the fixed salt; the same password always gives the same key and IV,
				// so the same input always encrypts to the same output.
				var pdb = new Rfc2898DeriveBytes(password, saltBytes);

				// The order matters: the first 32 bytes form the 256-bit key and the next 16 form
				// the IV, and DecryptRijndael has to read them in the same order.
				using (var transform = provider.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16)))
				{
					using (var stream = new MemoryStream())
					{
						var cryptStream = new CryptoStream(stream, transform, CryptoStreamMode.Write);
						cryptStream.Write(valueBytes, 0, valueBytes.Length);
						// Closing writes the final padded block; without it the output would lack
						// its last block. With PKCS7, 20 input bytes give 32 output bytes, and 16
						// give 32.
						cryptStream.Close();

						return stream.ToArray();
					}
				}
			}
		}

		public static byte[] DecryptRijndael(byte[] valueBytes, string password)
		{
			using (var provider = Rijndael.Create())
			{
				provider.Padding = PaddingMode.PKCS7;

				var pdb = new Rfc2898DeriveBytes(password, saltBytes);

				using (var transform = provider.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16)))
				{
					using (var stream = new MemoryStream(valueBytes))
					{
						var cryptStream = new CryptoStream(stream, transform, CryptoStreamMode.Read);
						// In read mode CanRead is true, so this is just a 4096-byte starting
						// capacity that grows as needed.
						using (var resultsStream = new MemoryStream(cryptStream.CanRead ? 4096 : (int)stream.Length))
						{
							// Padding is checked and removed as the last block is read, so the
							// result has the original length.
							cryptStream.CopyTo(resultsStream);
							return resultsStream.ToArray();
						}
					}
				}
			}   
		}

	}
}
