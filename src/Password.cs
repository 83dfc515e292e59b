/*
 * Folds a byte array into newSize slots; {1,2,3} to size 2 gives {1^3, 2} = {2, 2}.
 */
using System;

namespace Lanrivo.WinUI
{
	public partial class Password
	{
		/// <summary>
		/// 共有キーの長さにバイト配列を合わせます (短ければ 0 で埋め、長ければ先頭から XOR で畳み込む)。
		/// </summary>
		private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
		{
			byte[] newBytes = new byte[newSize];
			for (int i = 0; i < bytes.Length; i++)
			{
				newBytes[i % newSize] ^= bytes[i];
			}
			return newBytes;
		}
	}
}
