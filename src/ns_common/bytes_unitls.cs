/*
 * Static helpers for building and reading binary messages: marshalling structs to and from byte
 * arrays, joining and slicing arrays, searching for a byte pattern, converting between bytes and
 * hex or decimal text, and packing integers in little- or big-endian order. No method keeps state
 * between calls; each returns a new array or string. common builds TEA output with bytes_bind and
 * the big-endian int packers, and socket_read uses bytescut to append received data.
 */
using System;

using System.Runtime.InteropServices;

namespace ns_common
{
	using System.Collections.Generic;

	public class bytes_unitls
	{
		/// <summary>
		/// 结构体转byte[]
		/// </summary>
		/// <param name="structure"></param>
		/// <returns></returns>
		public static byte[] StructToBytes(Object structure)
		{
			// The size is the unmanaged layout size. The struct is copied into a temporary
			// unmanaged block and read back as bytes, and the block is freed in finally even if
			// marshalling throws.
			int rawsize = Marshal.SizeOf(structure);
			Console.WriteLine(rawsize);
			IntPtr buffer = Marshal.AllocHGlobal(rawsize);
			try
			{
				Marshal.StructureToPtr(structure, buffer, false);

				byte[] rawdatas = new byte[rawsize];

				Marshal.Copy(buffer, rawdatas, 0, rawsize);
				return rawdatas;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		public static byte[] decStringToBytes(string decString)
		{
			// Splits on spaces and ignores runs of them, so "1  2 255" yields {1, 2, 255}. The
			// cast keeps only the low eight bits, so "256" becomes 0.
			string[] readBufArr = decString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			byte[] data = new byte[readBufArr.Length];
			for (int j = 0; j < readBufArr.Length; j++)
			{
				data[j] = (byte)Convert.ToInt32(readBufArr[j]);
			}
			return data;
		}

		public static string byteToDecString(byte[] data)
		{
			// Every byte, including the last, is followed by a space: {1, 2} gives "1 2 ", which
			// decStringToBytes reads back to the same array.
			string decString = "";
			for (int i = 0; i < data.Length; i++)
			{
				decString = decString + data[i].ToString() + " ";
			}
			return decString;
		}

		/// <summary>
		/// [系统]byte[] 转结构体
		/// </summary>
		/// <param name="bytes">byte[]</param>
		/// <param name="strcutType">结构体</param>
		/// <returns></returns>
		public static Object bytesToStruct1(Byte[] bytes, Type strcutType)
		{
			// Exactly SizeOf(strcutType) bytes are read from the start of bytes, so the array must
			// be at least that long; extra bytes are ignored.
			int size = Marshal.SizeOf(strcutType);
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.Copy(bytes, 0, buffer, size);
				return Marshal.PtrToStructure(buffer, strcutType);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>
		/// [自定义]byte[] 绑定
		/// </summary>
		/// <param name="a">绑定者</param>
		/// <param name="b">被绑定者</param>
		/// <returns></returns>
		public static byte[] bytes_bind(byte[] a, byte[] b)
		{
			// The result is a fresh array holding a followed by b; neither input is changed.
			byte[] result = new byte[a.Length + b.Length];
			a.CopyTo(result, 0);
			b.CopyTo(result, a.Length);
			return result;
		}

		public static byte[] bytes_bind(byte[] a, byte append)
		{
			byte[] b = new byte[1];
			b[0] = append;
			byte[] result = new byte[a.Length + b.Length];
			a.CopyTo(result, 0);
			b.CopyTo(result, a.Length);
			return result;
		}


		/// <summary>
		/// [自定义]字符串转 byte[]
		/// </summary>
		/// <param name="hexString">HEX字符串</param>
		/// <returns></returns>
		public static byte[] strToToHexByte(string hexString)
		{
			hexString = hexString.Replace(" ", "");
			// An odd-length string gets a 0 inserted before its last digit, so "ABC" becomes
			// "AB0C" and yields {0xAB, 0x0C}.
			if ((hexString.Length % 2) != 0)
				hexString = hexString.Insert(hexString.Length - 1, "0");
			byte[] returnBytes = new byte[hexString.Length / 2];
			for (int i = 0; i < returnBytes.Length; i++)
				returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
			return returnBytes;
		}

		/// <summary>
		/// [自定义]byte[] 转 HEX字符串
		/// </summary>
		/// <param name="bytes">byte[]</param>
		/// <returns></returns>
		public static string byteToHexStr(byte[] bytes)
		{
			// {0x1A, 0x02} becomes "0x1A,0x02"; a null or empty array gives just "0x".
			string returnStr = "0x";
			if (bytes != null)
			{
				for (int i = 0; i < bytes.Length; i++)
				{
					returnStr += bytes[i].ToString("X2");
					if (i < (bytes.Length - 1))
						returnStr += ",0x";
				}
			}
			return returnStr;
		}


		/// <summary>
		/// [自定义]byte 转 HEX字符串
		/// </summary>
		/// <param name="bytes">byte</param>
		/// <returns></returns>
		public static string byteToHexStr(byte bytes)
		{
			return "0x" + bytes.ToString("X2");
		}

		public static string byteToHexStr_nox(byte[] bytes)
		{
			// Same uppercase two-digit hex, but with no prefixes and with single spaces between
			// bytes, e.g. "1A 02"; null or empty gives an empty string.
			string returnStr = "";
			if (bytes != null)
			{
				for (int i = 0; i < bytes.Length; i++)
				{
					returnStr += bytes[i].ToString("X2");
					if (i < (bytes.Length - 1))
						returnStr += " ";
				}
			}
			return returnStr;
		}

		public static string byteToHexStr_nox(byte bytes)
		{
			return bytes.ToString("X2");
		}


		/// <summary>
		/// 整数转换成数组（小端）
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public static byte[] inttobytes(int v)
		{
			// 0x12345678 becomes {0x78, 0x56, 0x34, 0x12}.
			byte[] bytes = new byte[4];
			bytes[0] = (byte)(v & 0xFF);
			bytes[1] = (byte)((v >> 8) & 0xFF);
			bytes[2] = (byte)((v >> 16) & 0xFF);
			bytes[3] = (byte)((v >> 24) & 0xFF);
			return bytes;
		}

		public static byte[] ushortToBytes(ushort v)
		{
			byte[] bytes = new byte[2];
			bytes[0] = (byte)(v & 0xFF);
			bytes[1] = (byte)((v >> 8) & 0xFF);
			return bytes;
		}

		/// <summary>
		/// 整数转换成数组（大端）
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public static byte[] inttobytesBigEnd(int v)
		{
			// 0x12345678 becomes {0x12, 0x34, 0x56, 0x78}; these are the bytes teaEncrypt and
			// teaDecrypt emit for each 32-bit half-block.
			byte[] bytes = new byte[4];
			bytes[0] = (byte)((v >> 24) & 0xFF);
			bytes[1] = (byte)((v >> 16) & 0xFF);
			bytes[2] = (byte)((v >> 8) & 0xFF);
			bytes[3] = (byte)(v & 0xFF);
			return bytes;
		}

		public static byte[] ushortToBytesBigEnd(ushort v)
		{
			byte[] bytes = new byte[2];
			bytes[0] = (byte)((v >> 8) & 0xFF);
			bytes[1] = (byte)(v & 0xFF);
			return bytes;
		}

		/// <summary>
		/// 数组转换成整数（小端）
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public static int bytestoint(byte[] v)
		{
			// Reads only v[0] to v[3], so v needs at least four bytes. {0x78, 0x56, 0x34, 0x12}
			// gives 0x12345678, and a last byte of 0x80 or more gives a negative int.
			return ((v[0] & 0xFF) +
				 ((v[1] << 8) & 0xFF00) +
				 ((v[2] << 16) & 0xFF0000) +
				 (int)((v[3] << 24) & 0xFF000000));
		}

		/// <summary>
		/// 数组转换成整数（大端）
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public static int bytestoBigEndint(byte[] v)
		{
			return ((v[3] & 0xFF) +
				 ((v[2] << 8) & 0xFF00) +
				 ((v[1] << 16) & 0xFF0000) +
				 (int)((v[0] << 24) & 0xFF000000));
		}

		private static bool IsString(byte[] str)
		{
			// Null or empty input returns false.
			if (str == null || str.Length == 0)
				return false;

			foreach (byte c in str)
			{
				if (c < 48 || c > 57)
				{
					return false;
				}
				if (c < 97 || c > 122)
				{
					return false;
				}
				if (c < 65 || c > 90)
				{
					return false;
				}
			}
			return true;
		}

		public static ushort bytesToUshort(byte[] v)
		{
			// {0x34, 0x12} gives 0x1234; only the first two bytes are read.
			return (ushort)((v[0] & 0xFF) +
				 (v[1] << 8));
		}

		public static ushort bytesToUshortBigEnd(byte[] v)
		{
			// {0x12, 0x34} gives 0x1234.
			return (ushort)((v[1] & 0xFF) +
				 (v[0] << 8));
		}

		/// <summary>
		/// [自定义]byte[] 截取
		/// </summary>
		/// <param name="source">源byte数组</param>
		/// <param name="start">截取开始位置</param>
		/// <param name="count">截取字符数</param>
		/// <returns></returns>
		public static byte[] bytescut(byte[] source, int start, int count)
		{
			// Copies source[start] through source[start + count - 1]; an index past the end of
			// source throws.
			byte[] cuted = new byte[count];
			List<byte> tmp = new List<byte>();
			for (int i = start + count, j = start; j < i; j++)
				tmp.Add(source[j]);
			tmp.CopyTo(cuted, 0);
			return cuted;
		}

		/// <summary>
		/// [自定义] 判断两个byte数组中索引
		/// </summary>
		/// <param name="source">源byte数组</param>
		/// <param name="subbyte">判断是否存在源字符数组中</param>
		/// <returns></returns>
		public static int bytesfind(byte[] source, byte[] subbyte)
		{
			// Each start position is compared byte by byte until a mismatch or the end of source.
			// With source {1, 2, 3, 2, 3} and subbyte {2, 3} it returns 1, the first match. No
			// match, or an empty subbyte, gives -1.
			int ret = -1;
			for (int i = 0; i < source.Length; i++)
			{
				for (int j = 0; j < subbyte.Length; j++)
				{
					if ((i + j) > (source.Length - 1) || source[i + j] != subbyte[j])
					{
						break;
					}
					if (j == (subbyte.Length - 1))
					{
						ret = i;
						return ret;
					}
				}
			}
			return ret;
		}


		/// <summary>
		/// [自定义] 判断两个byte数组中索引
		/// </summary>
		/// <param name="source">源byte数组</param>
		/// <param name="_subbyte">判断是否存在源字符数组中</param>
		/// <returns></returns>
		public static int bytesfind(byte[] source, byte _subbyte)
		{
			// Wraps the byte as a one-element pattern, so the result is the first index of that
			// byte in source, or -1.
			byte[] subbyte = new byte[1];
			subbyte[0] = _subbyte;
			int ret = -1;
			for (int i = 0; i < source.Length; i++)
			{
				for (int j = 0; j < subbyte.Length; j++)
				{
					if ((i + j) > (source.Length - 1) || source[i + j] != subbyte[j])
					{
						break;
					}
					if (j == (subbyte.Length - 1))
					{
						ret = i;
						return ret;
					}
				}
			}
			return ret;
		}
	}
}
