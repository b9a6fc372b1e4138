/*
 * Builds a name-based version 5 UUID. It hashes the namespace bytes followed by the UTF-8 name
 * with SHA-1, keeps the first 16 bytes and sets the version and variant bits. The same namespace
 * and value always give the same Guid.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GarveNor.CodeContracts;

namespace GarveNor.Helpers
{
	/// <summary>
	/// Generates a deterministic guid based on a given guid and a string.
	/// </summary>
	public static class DeterministicGuidHelper
	{
		public static Guid Create(Guid namespaceId, string value)
		{
			Guard.IsNotEmpty(namespaceId, nameof(namespaceId));
			Guard.IsNotNullOrWhiteSpace(value, nameof(value));

			const int version = 5;

			byte[] nameBytes = Encoding.UTF8.GetBytes(value);
			byte[] namespaceBytes = namespaceId.ToByteArray();

			// Guid.ToByteArray stores the first three fields little-endian; swapping gives the
			// big-endian order the hash input uses.
			SwapByteOrder(namespaceBytes);

			byte[] data = namespaceBytes.Concat(nameBytes)
										.ToArray();

			byte[] hash;

			using (SHA1 sha1 = SHA1.Create())
			{
				hash = sha1.ComputeHash(data);
			}

			byte[] newGuid = new byte[16];
			Array.Copy(hash, 0, newGuid, 0, 16);

			// Clears the high nibble of byte 6 and sets it to 5.
			newGuid[6] = (byte) ((newGuid[6] & 0xF) | (version << 4));
			// Forces the top two bits of byte 8 to binary 10, the RFC 4122 variant.
			newGuid[8] = (byte) ((newGuid[8] & 0x3F) | 0x80);

			// Swaps back so the Guid constructor reads the fields in the order they were hashed.
			SwapByteOrder(newGuid);
			return new Guid(newGuid);
		}

		private static void SwapByteOrder(byte[] guid)
		{
			SwapBytes(guid, 0, 3);
			SwapBytes(guid, 1, 2);
			SwapBytes(guid, 4, 5);
			SwapBytes(guid, 6, 7);
		}

		private static void SwapBytes(byte[] guid, int left, int right)
		{
			byte temp = guid[left];
			guid[left] = guid[right];
			guid[right] = temp;
		}
	}
}
