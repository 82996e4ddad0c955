using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace com.lanmeno.telvonia.ConfigModels.Matrix
{
	/// <summary>
	/// Configuration Model for the Matrix Extender
	/// </summary>
	[Serializable]
	public class MatrixConfigModel : CSVSerializableObject {
		/// <summary>
		/// The Matrix loader header size
		/// </summary>
		private const byte SC_LOADER_HEADER_SIZE = 6; // 4 initial zeroes + controller type (187) + data block length

		/// <summary>
		/// The Matrix loader configuration type
		/// </summary>
		private const byte SC_LOADER_CONFIGURATION_TYPE = 0xBB; // SC/Loader configuration type

		/// <summary>
		/// The Matrix loader configuration signature
		/// </summary>
		private const byte SC_LOADER_CONFIGURATION_SIGNATURE = 0xFF; // 8 bit signature

		/// <summary>
		/// The maximum number of channels
		/// </summary>
		private const int MAX_CHANNELS = 8; // max number of channels

		/// <summary>
		/// The maximum number of displays
		/// </summary>
		private const int MAX_DISPLAYS = 4; // max number of displays

		/// <summary>
		/// The custom setup stamp
		/// </summary>
		private const uint CUSTOM_SETUP_STAMP = 0x55AA55AA; // custom setup stamp

		/// <summary>
		/// Gets the number of channels.
		/// </summary>
		/// <value>
		/// The number of channels.
		/// </value>
		[XmlIgnore]
		public byte NumOfChannels => (byte)ChannelList.Count;

		/// <summary>
		/// Gets the channel list. Neccessary for XML serialization
		/// </summary>
		/// <value>
		/// The channel list.
		/// </value>
		[XmlIgnore]
		public List<ChannelParameters> ChannelList { get; private set; } = new List<ChannelParameters>();

		/// <summary>
		/// Gets the number of displays.
		/// </summary>
		/// <value>
		/// The number of displays.
		/// </value>
		[XmlIgnore]
		public byte NumOfDisplays => (byte)DisplayList.Count;

		/// <summary>
		/// Gets the display list. Necessary for XML serialization
		/// </summary>
		/// <value>
		/// The display list.
		/// </value>
		[XmlIgnore]
		public List<DisplayParameters> DisplayList { get; private set; } = new List<DisplayParameters>();

		/// <summary>
		/// The number of channels
		/// </summary>
		private byte _numOfChannels;

		/// <summary>
		/// Gets or sets the number of channels for serialization purposes.
		/// </summary>
		/// <value>
		/// The number of channels.
		/// </value>
		[XmlElement("NumOfChannels")]
		public byte NumOfChannelsSer {
			// Derived from the list, so the written count always matches the items written.
			get { return NumOfChannels; }

			set { _numOfChannels = value; }
		}

		/// <summary>
		/// The number of displays
		/// </summary>
		private byte _numOfDisplays;

		/// <summary>
		/// Gets or sets the num of displays ser.
		/// </summary>
		/// <value>
		/// The num of displays ser.
		/// </value>
		[XmlElement("NumOfDisplays")]
		public byte NumOfDisplaysSer {
			get { return NumOfDisplays; }

			set { _numOfDisplays = value; }
		}

		/// <summary>
		/// Gets the channel list for XML serialization.
		/// </summary>
		/// <value>
		/// The channel list ser.
		/// </value>
		[XmlArray(ElementName = "ChannelList")]
		[XmlArrayItem(ElementName = "Item")]
		public ChannelParameters[] ChannelListSer {
			get { return ChannelList.ToArray(); }

			set { ChannelList = new List<ChannelParameters>(value); }
		}

		/// <summary>
		/// Gets the display list for XML serialization.
		/// </summary>
		/// <value>
		/// The display list ser.
		/// </value>
		[XmlArray(ElementName = "DisplayList")]
		[XmlArrayItem(ElementName = "Item")]
		public DisplayParameters[] DisplayListSer {
			get { return DisplayList.ToArray(); }

			set { DisplayList = new List<DisplayParameters>(value); }
		}

		/// <summary>
		/// The settings identification
		/// </summary>
		private uint _stamp = CUSTOM_SETUP_STAMP;

		/// <summary>
		/// De-serializes the specified input.
		/// </summary>
		/// <param name="r"> The input reader. </param>
		public override void Deserialize(BinaryReader r) {
			// read header - ignore
			r.ReadBytes(SC_LOADER_HEADER_SIZE);

			// Counts above 8 channels or 4 displays yield only those maxima.
			byte numOfChannels = r.ReadByte();

			byte numOfDisplays = r.ReadByte();

			// Kept so a binary round trip writes the same stamp back. XML serialization skips this
			// private field, so a model loaded from XML keeps the default stamp.
			_stamp = r.ReadUInt32();

			// Slots past the count are skipped by size, so the reader always ends after 6 + 2 + 4
			// + 8 × 4 + 4 × 18 = 116 bytes.
			for (int i = 0; i < MAX_CHANNELS; i++) {
				if (i < numOfChannels) {
					ChannelParameters cp = new ChannelParameters();
					cp.Deserialize(r);
					// Entries are appended to whatever the lists already hold.
					ChannelList.Add(cp);
				}
				else {
					// ignore
					r.ReadBytes(ChannelParameters.SizeOf);
				}
			}

			for (int i = 0; i < MAX_DISPLAYS; i++) {
				if (i < numOfDisplays) {
					DisplayParameters dp = new DisplayParameters();
					dp.Deserialize(r);
					DisplayList.Add(dp);
				}
				else {
					// ignore
					r.ReadBytes(DisplayParameters.SizeOf);
				}
			}
			// ignore padding
		}

		/// <summary>
		/// Serializes to a binary output stream
		/// </summary>
		/// <param name="w"> The binary writer. </param>
		public override void Serialize(BinaryWriter w) {
			// header
			for (int i = 0; i < SC_LOADER_HEADER_SIZE - 2; i++) {
				// The header is four zeros, 0xBB and 0xFF, six bytes in all. Deserialize skips it
				// without checking.
				w.Write((byte)0); // initial filler
			}

			w.Write(SC_LOADER_CONFIGURATION_TYPE); // type
			w.Write(SC_LOADER_CONFIGURATION_SIGNATURE); // signature

			w.Write(NumOfChannels); // number of channels
			w.Write(NumOfDisplays); // number of displays
			// Four bytes, little-endian.
			w.Write(_stamp); // setup id four bytes

			// configuration
			// PC/Output pairs
			for (int i = 0; i < MAX_CHANNELS; i++) {
				// Only eight channel and four display slots exist. Further entries are not
				// written.
				if (i < NumOfChannels) {
					ChannelList[i].Serialize(w);
				}
				else {
					// Empty slots are zero bytes taken from the shared 512-byte _emptyBuffer, so a
					// slot size must stay at most 512.
					w.Write(_emptyBuffer, 0, ChannelParameters.SizeOf);
				}
			}

			// displays
			for (int i = 0; i < MAX_DISPLAYS; i++) {
				if (i < NumOfDisplays) {
					DisplayList[i].Serialize(w);
				}
				else {
					w.Write(_emptyBuffer, 0, DisplayParameters.SizeOf);
				}
			}
		}

		/// <summary>
		/// Serializes to CSV string.
		/// </summary>
		public override string ToCSV() {
			StringBuilder sb = new StringBuilder()
				.Append(NumOfChannels).Append(',')
				.Append(NumOfDisplays).Append(',');

			// PC/Output pairs
			foreach (ChannelParameters cp in ChannelList) {
				sb.Append(cp.ToCSV());
			}

			// displays
			foreach (DisplayParameters dp in DisplayList) {
				sb.Append(dp.ToCSV());
			}

			// Removes the trailing comma. The two counts guarantee at least "0,0,". One channel
			// 1,2,3,0 and no displays give "1,0,1,2,3,0".
			sb.Remove(sb.Length - 1, 1);
			return sb.ToString();
		}
	}
}
