using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYNENIA.Handscanner;
using CYNENIA.IO;
using DALDARA.Mobile.IDReader;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// The scanner on a socat pty pair: the application opens one end, the test plays the device on the other.
	/// </summary>
	public class IDReaderTests : IDisposable
	{
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "idreader-" + Guid.NewGuid().ToString("N"));
		private readonly Process m_socat;

		public IDReaderTests()
		{
			Directory.CreateDirectory(m_dir);
			m_socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={AppEnd} pty,raw,echo=0,link={DeviceEnd}") { UseShellExecute = false });
			while (!File.Exists(AppEnd) || !File.Exists(DeviceEnd))
			{
				Thread.Sleep(20);
			}
		}

		private string AppEnd => Path.Combine(m_dir, "app");
		private string DeviceEnd => Path.Combine(m_dir, "device");

		public void Dispose()
		{
			IDReadController.StopAllReaders();
			m_socat.Kill();
			Directory.Delete(m_dir, true);
		}

		[Fact]
		public void ScannedLineAndPdf417EnvelopeReachOnReadId()
		{
			int guiThread = Gui.ThreadId;
			BlockingCollection<string> ids = new BlockingCollection<string>();
			// Reads arrive through MainDispatcher on the GUI thread.
			using (IDReadController.OnReadId.Connect(id => ids.Add(Thread.CurrentThread.ManagedThreadId == guiThread ? id : "not on the GUI thread")))
			using (Stream device = new FileStream(DeviceEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
			{
				foreach (string scan in new[] { "RACK-0042", "[)>\u001e06\u001dP1\u001e\u0004" })
				{
					// The connection path of ConnectionsForm, on the pty that Mono's SerialPort refuses.
					BluetoothSerialPort port = (BluetoothSerialPort)Activator.CreateInstance(typeof(VirtualSerialPort), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { AppEnd }, null);
					Assert.True(IDReadController.CyneniaBluetoothReader.Start(port));
					WaitForEventThread((Reader)typeof(CyneniaBluetoothReader).GetField("m_reader", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(IDReadController.CyneniaBluetoothReader));
					byte[] data = Encoding.ASCII.GetBytes(scan + "\r\n");
					device.Write(data, 0, data.Length);
					device.Flush();
					Assert.True(ids.TryTake(out string id, 5000));
					Assert.Equal(scan, id);
					// A new reader takes the next scan without the one-second gap.
					IDReadController.StopAllReaders();
				}
			}
		}

		[Fact]
		public void ReplyIsMatchedToItsCommandAndErrorReplyThrows()
		{
			using (Stream device = new FileStream(DeviceEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
			using (Stream fromApp = new FileStream(DeviceEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
			using (Reader reader = new Reader(TerminalStream.Open(new SerialPort(AppEnd))))
			{
				BlockingCollection<DataPacket> others = new BlockingCollection<DataPacket>();
				reader.Received += (sender, e) => others.Add(e.DataPacket);
				WaitForEventThread(reader);
				Thread caller = Thread.CurrentThread;
				// The device side has a thread of its own (LongRunning), so a busy thread pool doesn't delay its replies.
				Task<byte[]> deviceSide = Task.Factory.StartNew(() =>
				{
					byte[] command = ReadFrame(fromApp);
					CYNENIAPacket noted = WaitForReply(reader, caller, null);
					// A scan and the reply to another command come first; neither is the reply.
					byte[] scan = Encoding.ASCII.GetBytes("SCAN\r\n");
					device.Write(scan, 0, scan.Length);
					new CYNENIAPacket(0x01, 0x10, 0x00, new byte[0]).WriteToAndSend(device);
					new CYNENIAPacket(0x01, 0x01, 0x00, new byte[] { 0x05, 0x02, 0x01, 0x03, 0x00, 0x01 }).WriteToAndSend(device);
					ReadFrame(fromApp);
					WaitForReply(reader, caller, noted);
					new CYNENIAPacket(0x01, 0xB0, 0xFF, new byte[] { 0x03 }).WriteToAndSend(device);
					return command;
				}, TaskCreationOptions.LongRunning);

				Assert.Equal("Firmware v01.02,05 Bootloader v01.00.03", reader.Version());
				CYNENIAResponseException error = Assert.Throws<CYNENIAResponseException>(() => reader.Settings.ReadValue(Settings.ConfigurationParameter.TriggerMode));
				Assert.Equal("Command Not Recognised", error.Message);
				Assert.True(deviceSide.Wait(5000));
				Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x01, 0x01, 0x00, 0x03 }, deviceSide.Result);
				Assert.True(others.TryTake(out DataPacket first, 2000));
				Assert.Equal("SCAN", ((StringPacket)first).StringData);
				Assert.True(others.TryTake(out DataPacket second, 2000));
				Assert.Equal(0x10, ((CYNENIAPacket)second).Command);
				// an ISO15693 tag's 2048 bits are 64 blocks of 4 bytes
				Assert.Equal(64, new ISO15693Transponder(new byte[8]).BlockCount);
			}
		}

		/// <summary>
		/// Reader.Execute notes its command only after sending it; a reply is taken once the caller waits for it
		/// with a command other than the previous one noted. Returns the command noted.
		/// </summary>
		private static CYNENIAPacket WaitForReply(Reader reader, Thread caller, CYNENIAPacket previous)
		{
			FieldInfo noted = typeof(Reader).GetField("mCommand", BindingFlags.Instance | BindingFlags.NonPublic);
			while (noted.GetValue(reader) == previous || (caller.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == 0)
			{
				Thread.Sleep(1);
			}
			return (CYNENIAPacket)noted.GetValue(reader);
		}

		/// <summary>
		/// The Reader starts its event thread after its receiver; a packet that comes first is lost.
		/// </summary>
		private static void WaitForEventThread(Reader reader)
		{
			FieldInfo waitEvent = typeof(Reader).GetField("mWaitEvent", BindingFlags.Instance | BindingFlags.NonPublic);
			while (waitEvent.GetValue(reader) == null)
			{
				Thread.Sleep(10);
			}
		}

		private static byte[] ReadFrame(Stream device)
		{
			byte[] frame = new byte[7];
			for (int n = 0; n < frame.Length; )
			{
				n += device.Read(frame, n, frame.Length - n);
			}
			return frame;
		}
	}
}
