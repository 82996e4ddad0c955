using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace com.lanmeno.telvonia.ConfigModels.USBFilter {
	/// <summary>
	/// The USB filter configuration model
	/// </summary>
	[Serializable]
	public sealed class USBFilterConfigModel : ConfigModel {
		/// <summary>
		/// The maximum black list length
		/// </summary>
		private const byte MaxBlackListLength = 5;

		/// <summary>
		/// The maximum white list length
		/// </summary>
		private const byte MaxWhiteListLength = 10;

		/// <summary>
		/// Gets the black list.
		/// </summary>
		/// <value>
		/// The black list.
		/// </value>
		[XmlIgnore]
		public List<USBFilterConfigItem> BlackListBackend { get; private set; } = new List<USBFilterConfigItem>();

		/// <summary>
		/// Gets the white list
		/// </summary>
		/// <value>
		/// The white list.
		/// </value>
		[XmlIgnore]
		public List<USBFilterConfigItem> WhiteListBackend { get; private set; } = new List<USBFilterConfigItem>();

		/// <summary>
		/// Gets or sets the black list for XML serialization.
		/// </summary>
		/// <value>
		/// The black list array.
		/// </value>
		[XmlArray(ElementName = "BlackList")]
		[XmlArrayItem(ElementName = "Item")]
		public USBFilterConfigItem[] BlackList {
			// The getter returns a copy, so editing the returned array leaves the list unchanged.
			// XML deserialization assigns the whole array through the setter.
			get { return BlackListBackend.ToArray(); }
			// A null array throws ArgumentNullException from the List constructor.
			set { BlackListBackend = new List<USBFilterConfigItem>(value); }
		}

		/// <summary>
		/// Gets or sets the white list for XML serialization.
		/// </summary>
		/// <value>
		/// The white list array.
		/// </value>
		[XmlArray(ElementName = "WhiteList")]
		[XmlArrayItem(ElementName = "Item")]
		public USBFilterConfigItem[] WhiteList {
			get { return WhiteListBackend.ToArray(); }
			set { WhiteListBackend = new List<USBFilterConfigItem>(value); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigModel"/> class.
		/// </summary>
		public USBFilterConfigModel() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigModel" /> class.
		/// </summary>
		/// <param name="br">The reader.</param>
		private USBFilterConfigModel(BinaryReader br) {
			// This byte is read and discarded. Serialize always writes zero there.
			br.ReadByte(); // test voltage block index - obsolete
			// Counts are clamped to the slot maxima, so a count byte of 9 yields five black-list
			// entries.
			byte numOfBlackLists = Math.Min(br.ReadByte(), MaxBlackListLength);
			byte numOfWhiteLists = Math.Min(br.ReadByte(), MaxWhiteListLength);

			// All five and then all ten slots are read whatever the counts, so the reader always
			// ends after the full block: 3 + 15 × 64 = 963 bytes.
			for (int i = 0; i < MaxBlackListLength; i++) {
				USBFilterConfigItem m = new USBFilterConfigItem(br);

				if (i < numOfBlackLists) {
					BlackListBackend.Add(m);
				}
			}

			for (int i = 0; i < MaxWhiteListLength; i++) {
				USBFilterConfigItem m = new USBFilterConfigItem(br);

				if (i < numOfWhiteLists) {
					WhiteListBackend.Add(m);
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigModel"/> class.
		/// </summary>
		/// <param name="s">The stream.</param>
		public USBFilterConfigModel(Stream s) : this(new BinaryReader(s ?? throw new ArgumentNullException(nameof(s)))) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="USBFilterConfigModel"/> class.
		/// </summary>
		/// <param name="bytes">The bytes.</param>
		public USBFilterConfigModel(byte[] bytes) : this(new MemoryStream(bytes ?? throw new ArgumentNullException(nameof(bytes)))) { }

		/// <summary>
		/// Serializes the specified output stream.
		/// </summary>
		/// <param name="s">The stream.</param>
		public void Serialize(Stream s) {
			if (s == null) {
				throw new ArgumentNullException(nameof(s));
			}

			// Not disposed, because disposing would close the caller's stream.
			BinaryWriter bw = new BinaryWriter(s);

			// test voltage block index - obsolete
			bw.Write((byte)0);
			// The count is written as is. Only the first five black-list and ten white-list
			// entries have a slot.
			bw.Write((byte)BlackListBackend.Count);
			bw.Write((byte)WhiteListBackend.Count);

			// Unused slots hold a default item: zeroed strings and mask, and 0xFF or 0xFFFF in the
			// "any" fields.
			USBFilterConfigItem emptyItem = new USBFilterConfigItem();

			for (int i = 0; i < MaxBlackListLength; i++) {
				if (i < BlackListBackend.Count) {
					BlackListBackend.ElementAt(i).Serialize(s);
				}
				else {
					emptyItem.Serialize(s);
				}
			}

			for (int i = 0; i < MaxWhiteListLength; i++) {
				if (i < WhiteListBackend.Count) {
					WhiteListBackend.ElementAt(i).Serialize(s);
				}
				else {
					emptyItem.Serialize(s);
				}
			}

			s.Flush();
		}

		/// <summary>
		/// Return the byte representation of this configuration.
		/// </summary>
		/// <returns>The configuration binary block.</returns>
		public byte[] GetBytes() {
			using (MemoryStream ms = new MemoryStream()) {
				// The result is always 963 bytes: three header bytes and fifteen 64-byte rules.
				Serialize(ms);
				return ms.ToArray();
			}
		}
	}
}
