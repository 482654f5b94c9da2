/*
 * Scrambles the buffer in place and returns the same array, XORing each byte with key byte 1, the
 * previous input byte plus three, and a linear congruential keystream; the key needs at least
 * three bytes.
 */
using System.Security.Cryptography;

internal static class KeystreamCipher
{
    public static byte[] ApplyKeystream(byte[] key, byte[] data) {
		var seedByte = key [1];
		var length = data.Length;
		var previous = (byte)(length + 11 ^ seedByte + 7);
		var state = (((uint)key [0]) | ((uint)key [2] << 8)) + ((uint)previous << 3);
		var stream = (ushort)0;
		for (var index = 0; index < length; index++) {
			// Each LCG step gives 16 bits, spent low byte first over two data bytes.
			if ((index & 1) == 0) {
				state = (214013u * state + 2531011u);
				stream = (ushort)(state >> 16);
			}
			var streamByte = (byte)stream;
			stream >>= 8;
			var current = data [index];
			data [index] = (byte)(current ^ seedByte ^ (previous + 3) ^ streamByte);
			previous = current;
		}
		return data;
	}
}
