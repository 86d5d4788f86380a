/*
 * Opens a serial port as a stream. A pseudo-terminal, such as one end of a socat pair, has no modem
 * lines, so Mono refuses to open it as a serial port ("Inappropriate ioctl for device"); it is
 * opened as a plain Unix terminal file instead, read with a timeout like a port.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace DALDARA.Mobile.IDReader
{
	internal sealed class TerminalStream : Stream
	{
		// private members
		private const int O_RDWR = 2;
		private const int O_NOCTTY = 0x100;
		private const short POLLIN = 1;
		private const int TIOCMGET = 0x5415;
		private int m_fd;
		private int m_readTimeout = -1;

		private TerminalStream(string path)
		{
			m_fd = open(path, O_RDWR | O_NOCTTY);
			if (m_fd < 0)
			{
				throw new IOException(path, new Win32Exception(Marshal.GetLastWin32Error()));
			}
		}

		// internal static members
		/// <summary>
		/// Opens the port and returns its stream. On Unix a terminal without modem lines (a
		/// pseudo-terminal) is kept open as a file, since opening it as a serial port fails.
		/// </summary>
		internal static Stream Open(SerialPort port)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				TerminalStream terminal = new TerminalStream(port.PortName);
				if (ioctl(terminal.m_fd, TIOCMGET, out int lines) != 0)
				{
					return terminal;
				}
				terminal.Dispose();
			}

			port.Open();
			return port.BaseStream;
		}

		// public members
		public override bool CanRead => true;
		public override bool CanWrite => true;
		public override bool CanSeek => false;
		public override bool CanTimeout => true;

		public override int ReadTimeout
		{
			get { return m_readTimeout; }
			set { m_readTimeout = value; }
		}

		public override unsafe int Read(byte[] buffer, int offset, int count)
		{
			PollFd pollFd = new PollFd { fd = m_fd, events = POLLIN };
			if (m_fd < 0 || poll(ref pollFd, 1, m_readTimeout) <= 0)
			{
				throw new TimeoutException();
			}

			fixed (byte* p = buffer)
			{
				long n = read(m_fd, p + offset, (IntPtr)count).ToInt64();
				if (n < 0)
				{
					throw new IOException("read", new Win32Exception(Marshal.GetLastWin32Error()));
				}
				return (int)n;
			}
		}

		public override unsafe void Write(byte[] buffer, int offset, int count)
		{
			fixed (byte* p = buffer)
			{
				while (count > 0)
				{
					long n = write(m_fd, p + offset, (IntPtr)count).ToInt64();
					if (n < 0)
					{
						throw new IOException("write", new Win32Exception(Marshal.GetLastWin32Error()));
					}
					offset += (int)n;
					count -= (int)n;
				}
			}
		}

		public override void Flush()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (m_fd >= 0)
			{
				close(m_fd);
				m_fd = -1;
			}
			base.Dispose(disposing);
		}

		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();

		// native members
		[StructLayout(LayoutKind.Sequential)]
		private struct PollFd
		{
			public int fd;
			public short events;
			public short revents;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags);

		[DllImport("libc", SetLastError = true)]
		private static extern int poll(ref PollFd fds, uint nfds, int timeout);

		[DllImport("libc", SetLastError = true)]
		private static extern unsafe IntPtr read(int fd, byte* buffer, IntPtr count);

		[DllImport("libc", SetLastError = true)]
		private static extern unsafe IntPtr write(int fd, byte* buffer, IntPtr count);

		[DllImport("libc")]
		private static extern int close(int fd);

		[DllImport("libc")]
		private static extern int ioctl(int fd, int request, out int value);
	}
}
