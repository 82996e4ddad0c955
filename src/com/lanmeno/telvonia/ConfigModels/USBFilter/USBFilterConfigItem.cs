using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
// ReSharper disable MemberCanBePrivate.Global

namespace com.lanmeno.telvonia.ConfigModels.USBFilter {
	/// <summary>
	/// Each rule is a fixed 64-byte record: name 16; speed, class, subclass and protocol 1 each;
	/// VID, PID, BCD and mask 2 each; 4 reserved; serial 32. Field order and widths must match
	/// Serialize.
	/// </summary>
	[Serializable]
	public class USBFilterConfigItem {
		/// <summary>
		/// The maximum length of the list name
		/// </summary>
		private const int MaxListNameLength = 16;

		/// <summary>
		/// The maximum serial number length
		/// </summary>
		private const int MaxSerialNumberLength = 32;

		/// <summary>
		/// The reserved length
		/// </summary>
		private const int ReservedLength = 4;

		/// <summary>
		/// Gets or sets the list.
		/// </summary>
		public string RuleName { get; set; }

		/// <summary>
		/// Gets or sets the device speed.
		/// </summary>
		/// <value>
		/// The device speed. The 0xFF value indicates any.
		/// </value>
		public int DeviceSpeed { get; set; } = -1;

		/// <summary>
		/// Gets or sets the device class.
		/// </summary>
		/// <value>
		/// The device class. The 0xFF value indicates any.
		/// </value>
		public int DeviceClass { get; set; } = -1;

		/// <summary>
		/// Gets or sets the device sub class.
		/// </summary>
		/// <value>
		/// The device sub class. The 0xFF value indicates any.
		/// </value>
		public int DeviceSubClass { get; set; } = -1;

		/// <summary>
		/// Gets or sets the device protocol.
		/// </summary>
		/// <value>
		/// The device protocol. The 0xFF value indicates any.
		/// </value>
		public int DeviceProtocol { get; set; } = -1;

		/// <summary>
		/// Gets or sets the class name.
		/// </summary>
		[XmlIgnore]
		public string ClassName { get; set; }

		/// <summary>
		/// Gets or sets the vendor identifier.
		/// </summary>
		/// <value>
		/// The vendor identifier. Can be ANY_ID.
		/// </value>
		public int Vid { get; set; } = -1;

		/// <summary>
		/// Gets or sets the product identifier.
		/// </summary>
		/// <value>
		/// The product identifier. Can be ANY_ID.
		/// </value>
		public int Pid { get; set; } = -1;

		/// <summary>
		/// Gets or sets the device binary coded decimal version.
		/// </summary>
		/// <value>
		/// The device binary coded decimal version. Can be ANY_ID.
		/// </value>
		public int DeviceBCD { get; set; } = -1;

		/// <summary>
		/// Gets or sets the vendor name.
		/// </summary>
		/// <value>
		/// The vendor name.
		/// </value>
		[XmlIgnore]
		public string VendorName { get; set; }

		/// <summary>
		/// Gets or sets the product name.
		/// </summary>
		[XmlIgnore]
		public string ProductName { get; set; }

		/// <summary>
		/// Gets or sets the channel mask.
		/// </summary>
		/// <value>
		/// The channel mask.
		/// </value>
		public int ChannelMask { get; set; }

		/// <summary>
		/// Gets or sets the serial number.
		/// </summary>
		/// <value>
		/// The serial number.
		/// </value>
		public string SerialNumber { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigItem"/> class.
		/// </summary>
		public USBFilterConfigItem() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigItem"/> class.
		/// </summary>
		/// <param name="br">The reader source.</param>
		internal USBFilterConfigItem(BinaryReader br) {
			if (br == null) {
				throw new ArgumentNullException(nameof(br));
			}

			// ReadBytes returns fewer bytes at the end of the stream, while ReadByte and
			// ReadUInt16 throw EndOfStreamException there.
			RuleName = GetString(br.ReadBytes(MaxListNameLength));
			// A stored 0xFF becomes -1 in memory, so a real value of 255 cannot be told apart from
			// "any".
			DeviceSpeed = ReadByte(br);
			DeviceClass = ReadByte(br);
			DeviceSubClass = ReadByte(br);
			DeviceProtocol = ReadByte(br);
			// UInt16 values are little-endian. 0xFFFF becomes -1, so 65535 cannot be told apart
			// from "any".
			Vid = ReadUInt16(br);
			Pid = ReadUInt16(br);
			DeviceBCD = ReadUInt16(br);
			// A mask of 0xFFFF is also read as -1 and written back as 0xFFFF.
			ChannelMask = ReadUInt16(br);
			// Reserved bytes are skipped. Serialize writes them as zeros.
			br.ReadBytes(ReservedLength); // fill
			SerialNumber = GetString(br.ReadBytes(MaxSerialNumberLength));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigItem"/> class.
		/// </summary>
		/// <param name="s">The stream.</param>
		public USBFilterConfigItem(Stream s) : this(new BinaryReader(s ?? throw new ArgumentNullException(nameof(s)))) { }

		/// <summary>
		/// Serializes the specified output stream.
		/// </summary>
		/// <param name="s">The stream.</param>
		public void Serialize(Stream s) {
			if (s == null) {
				throw new ArgumentNullException(nameof(s));
			}

			// Left undisposed so the stream stays open for the next rule.
			BinaryWriter bw = new BinaryWriter(s);

			// Same order and widths as the reading constructor.
			WriteString(bw, RuleName, MaxListNameLength);
			WriteByte(bw, DeviceSpeed);
			WriteByte(bw, DeviceClass);
			WriteByte(bw, DeviceSubClass);
			WriteByte(bw, DeviceProtocol);
			WriteUInt16(bw, Vid);
			WriteUInt16(bw, Pid);
			WriteUInt16(bw, DeviceBCD);
			WriteUInt16(bw, ChannelMask);
			bw.Write(new byte[ReservedLength]);
			WriteString(bw, SerialNumber, MaxSerialNumberLength);

			s.Flush();
		}

		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <param name="bytes">The bytes.</param>
		/// <returns>The string</returns>
		public static string GetString(byte[] bytes) {
			if (bytes == null || bytes.Length == 0) {
				return string.Empty;
			}

			int len = 0;

			for (int i = 0; i < bytes.Length; i++) {
				// Stops at the first zero. A full buffer with no zero, such as a 16-character
				// name, is taken whole.
				if (bytes[i] == 0) {
					break;
				}

				len++;
			}

			return Encoding.ASCII.GetString(bytes, 0, len);
		}

		/// <summary>
		/// Reads an byte that can be any.
		/// </summary>
		/// <param name="br">The reader.</param>
		/// <param name="anyValue">The any value.</param>
		/// <returns>The integer value</returns>
		private static int ReadByte(BinaryReader br, byte anyValue = byte.MaxValue) {
			byte b = br.ReadByte();

			if (b != anyValue) {
				return b;
			}

			return -1;
		}

		/// <summary>
		/// Reads an uint16 that can be any.
		/// </summary>
		/// <param name="br">The reader.</param>
		/// <param name="anyValue">The any value.</param>
		/// <returns>The integer value</returns>
		private static int ReadUInt16(BinaryReader br, ushort anyValue = ushort.MaxValue) {
			ushort b = br.ReadUInt16();

			if (b != anyValue) {
				return b;
			}

			return -1;
		}

		/// <summary>
		/// Writes the specified byte value.
		/// </summary>
		/// <param name="bw">The writer.</param>
		/// <param name="value">The value.</param>
		/// <param name="anyValue">The any value.</param>
		private static void WriteByte(BinaryWriter bw, int value, int anyValue = -1) {
			// -1 is written as 0xFF. Other values keep only their low byte, so 256 writes 0 and -2
			// writes 0xFE.
			bw.Write(value == anyValue ? byte.MaxValue : (byte)value);
		}

		/// <summary>
		/// Writes the UInt16 value.
		/// </summary>
		/// <param name="bw">The writer.</param>
		/// <param name="value">The value.</param>
		/// <param name="anyValue">The any value.</param>
		private static void WriteUInt16(BinaryWriter bw, int value, int anyValue = -1) {
			// -1 is written as 0xFFFF. Other values keep their low 16 bits, so 0x12345 writes
			// 0x2345.
			bw.Write(value == anyValue ? ushort.MaxValue : (ushort)value);
		}

		/// <summary>
		/// Writes the string.
		/// </summary>
		/// <param name="bw">The w.</param>
		/// <param name="s">The string.</param>
		/// <param name="length">The length.</param>
		private void WriteString(BinaryWriter bw, string s, int length)
		{
			// Zero-filled, so shorter strings are padded with zeros. A string of exactly length
			// characters gets no terminating zero.
			byte[] buffer = new byte[length];

			s = s ?? string.Empty;

			// Longer strings are truncated to length characters. Non-ASCII characters are stored
			// as '?'.
			Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, length), buffer, 0);

			bw.Write(buffer);
		}
	}
}
