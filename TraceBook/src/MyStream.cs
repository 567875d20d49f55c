/*
 * Wraps a StreamReader as a TextReader that subtracts a fixed offset from every character returned
 * by Peek, Read and the buffered Read. End of stream (-1) is passed through unchanged.
 */
using System;
using System.IO;

namespace TraceBook
{
	/// <summary>
	/// 读取加密的教案文件：SaveDocument写入时每个字符加上偏移量，这里逐字符减去偏移量交给XmlTextReader
	/// </summary>
	public class MyStream : TextReader
	{
		private StreamReader m_reader;
		private int m_nOffset;

		public MyStream(StreamReader reader, int nOffset)
		{
			m_reader = reader;
			m_nOffset = nOffset;
		}

		public override int Peek()
		{
			int c = m_reader.Peek();
			// A negative result means end of stream and is returned as is; otherwise, with offset
			// 3, 'd' (100) reads as 'a' (97).
			return c < 0 ? c : (char)(c - m_nOffset);
		}

		public override int Read()
		{
			int c = m_reader.Read();
			return c < 0 ? c : (char)(c - m_nOffset);
		}

		public override int Read(char[] buffer, int index, int count)
		{
			int n = m_reader.Read(buffer, index, count);
			for (int i = index; i < index + n; i++)
			{
				buffer[i] = (char)(buffer[i] - m_nOffset);
			}
			return n;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_reader.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
