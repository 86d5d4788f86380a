/*
 * Stand-in for the Bluetooth CYNENIA hand scanner (barcode and ISO15693 RFID) at the other end of
 * a serial port. It starts a socat pty pair, links the application's end where the port list finds
 * it (default /dev/ttyUSB9), sends each line typed on standard input as a scan ending in CR LF, and
 * answers the reader's commands (version, carrier, settings, inventory, select, read one or several
 * blocks, write block) in CYNENIA frames for two simulated tags.
 * Usage: mono HandScanner.exe [port link]
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CYNENIA.IO;

namespace HandScanner
{
	internal static class Program
	{
		private static readonly byte[] Version = { 0x05, 0x02, 0x01, 0x03, 0x00, 0x01 };
		private static readonly Dictionary<byte, byte[]> Factory = new Dictionary<byte, byte[]>
		{
			{ 0xB0, new byte[] { 0 } }, { 0xB1, new byte[] { 0 } }, { 0xB2, new byte[] { 5 } }, { 0xB3, new byte[] { 0 } },
			{ 0xB4, new byte[] { 1 } }, { 0xB5, new byte[] { 1 } }, { 0xB6, new byte[] { 1 } }, { 0xB7, new byte[] { 1 } },
			{ 0xB8, new byte[] { 1 } }, { 0xB9, new byte[] { 1 } }, { 0xBA, new byte[] { 3 } }, { 0xBB, Encoding.ASCII.GetBytes("\r\n") },
			{ 0xC0, new byte[] { 0 } }, { 0xC1, new byte[] { 1 } }, { 0xC2, new byte[] { 0 } }, { 0xC3, new byte[] { 1 } },
			{ 0xC4, new byte[] { 0 } }, { 0xC5, new byte[] { 1 } }, { 0xC6, new byte[0] }, { 0xC7, new byte[0] },
			{ 0xC8, new byte[0] }, { 0xC9, new byte[0] },
		};
		private static Dictionary<byte, byte[]> s_user = new Dictionary<byte, byte[]>(Factory);
		private static Dictionary<byte, byte[]> s_settings = new Dictionary<byte, byte[]>(Factory);
		private static bool s_carrier;
		// Tags by UID, least significant byte first (as sent in an inventory), each with 64 blocks of 4 bytes (2048 bits).
		private static readonly Dictionary<string, byte[]> s_tags = new Dictionary<string, byte[]>
		{
			{ "07F0CA11000104E0", new byte[256] }, { "17F0CA11000104E0", new byte[256] },
		};
		private static string s_selected;
		private static Stream s_out;

		private static void Main(string[] args)
		{
			string link = args.Length > 0 ? args[0] : "/dev/ttyUSB9";
			string own = Path.Combine(Path.GetTempPath(), "handscanner-" + Process.GetCurrentProcess().Id);
			File.Delete(link);
			Process socat = Process.Start("socat", $"pty,raw,echo=0,link={link} pty,raw,echo=0,link={own}");
			try
			{
				while (!File.Exists(own) || !File.Exists(link))
				{
					if (socat.HasExited) throw new IOException("socat failed to start");
					Thread.Sleep(50);
				}
				s_out = new FileStream(own, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
				PacketReceiver receiver = new PacketReceiver(new FileStream(own, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1), new CYNENIATokenReader());
				receiver.Received += (sender, e) => Answer((CYNENIAPacket)e.DataPacket);
				receiver.Start();
				Console.WriteLine($"Hand scanner on {link}: type a barcode and Enter to scan it, Ctrl+D to quit.");
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					Send(Encoding.ASCII.GetBytes(line + "\r\n"));
				}
			}
			finally
			{
				socat.Kill();
				File.Delete(link);
				File.Delete(own);
			}
		}

		private static void Send(byte[] data)
		{
			lock (s_out)
			{
				s_out.Write(data, 0, data.Length);
				s_out.Flush();
			}
		}

		private static void Reply(CYNENIAPacket command, byte[] parameters)
		{
			MemoryStream frame = new MemoryStream();
			new CYNENIAPacket(command.Destination, command.Command, 0x00, parameters).WriteToAndSend(frame);
			Send(frame.ToArray());
		}

		private static void Error(CYNENIAPacket command, byte code)
		{
			MemoryStream frame = new MemoryStream();
			new CYNENIAPacket(command.Destination, command.Command, 0xFF, new[] { code }).WriteToAndSend(frame);
			Send(frame.ToArray());
		}

		private static void Answer(CYNENIAPacket command)
		{
			byte[] p = command.Parameters;
			byte cmd = command.Command;
			if (command.Destination == 0x01)
			{
				if (cmd == 0x01) Reply(command, Version);
				else if (cmd == 0x10 && p.Length == 1) { s_carrier = p[0] != 0; Reply(command, new byte[0]); }
				else if (cmd == 0xBD) { s_settings = new Dictionary<byte, byte[]>(s_user); Reply(command, new byte[0]); }
				else if (cmd == 0xBE) { s_settings = new Dictionary<byte, byte[]>(Factory); Reply(command, new byte[0]); }
				else if (cmd == 0xBF) { s_user = new Dictionary<byte, byte[]>(s_settings); Reply(command, new byte[0]); }
				else if (!s_settings.ContainsKey(cmd)) Error(command, 0x03);
				else if (command.OptionFlags == 0x80) { s_settings[cmd] = p; Reply(command, new byte[0]); }
				else Reply(command, s_settings[cmd]);
			}
			else if (command.Destination == 0x04)
			{
				if (!s_carrier) Error(command, 0x07);
				else if (cmd == 0x01) Reply(command, Inventory(p));
				else if (cmd == 0x25) { s_selected = s_tags.ContainsKey(Hex(p)) ? Hex(p) : null; if (s_selected == null) Error(command, 0x07); else Reply(command, new byte[0]); }
				else if (s_selected == null) Error(command, 0x07);
				else if ((cmd == 0x20 && p.Length == 1 || cmd == 0x23 && p.Length == 2) && (p[0] + (p.Length > 1 ? p[1] : 0) + 1) * 4 <= s_tags[s_selected].Length)
					Reply(command, s_tags[s_selected].Skip(p[0] * 4).Take(((p.Length > 1 ? p[1] : 0) + 1) * 4).ToArray());
				else if (cmd == 0x21 && p.Length == 5 && (p[0] + 1) * 4 <= s_tags[s_selected].Length) { Array.Copy(p, 1, s_tags[s_selected], p[0] * 4, 4); Reply(command, new byte[0]); }
				else Error(command, cmd == 0x20 || cmd == 0x21 || cmd == 0x23 ? (byte)0x08 : (byte)0x03);
			}
			else
			{
				Error(command, 0x02);
			}
		}

		/// <summary>
		/// 16-slot inventory: the mask holds its length in bits, then UID nibbles from the least
		/// significant; each tag matching it answers in the slot of its next nibble.
		/// </summary>
		private static byte[] Inventory(byte[] mask)
		{
			int bits = mask[0];
			List<byte> slots = new List<byte>();
			for (int slot = 0; slot < 16; slot++)
			{
				List<byte[]> found = s_tags.Keys.Select(Uid).Where(u => Enumerable.Range(0, bits / 4).All(k => Nibble(u, k) == Nibble(mask, k + 2)) && Nibble(u, bits / 4) == slot).ToList();
				if (found.Count == 0) slots.Add(0x00);
				else if (found.Count > 1) slots.Add(0x01);
				else { slots.Add(0x02); slots.Add(0x00); slots.AddRange(found[0]); }
			}
			return slots.ToArray();
		}

		private static int Nibble(byte[] data, int k) => (data[k / 2] >> (4 * (k % 2))) & 0x0F;

		private static string Hex(byte[] data) => BitConverter.ToString(data).Replace("-", "");

		private static byte[] Uid(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
	}
}
