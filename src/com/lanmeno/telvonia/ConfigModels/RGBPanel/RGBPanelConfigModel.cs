using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace com.lanmeno.telvonia.ConfigModels.RGBPanel {
	/// <summary>
	/// The model that stores the RGBPanel channel settings.
	/// </summary>
	[Serializable]
	public class RGBPanelConfigModel : ConfigModel {
		/// <summary>
		/// The maximum number of channels
		/// </summary>
		private const int MaxNumOfChannels = 8;

		/// <summary>
		/// The list of individual channel colors.
		/// </summary>
		[XmlIgnore]
		public List<ChannelColor> ChannelList { get; private set; } = new List<ChannelColor>();

		/// <summary>
		/// Gets or sets the channels.
		/// </summary>
		/// <value>
		/// The channels.
		/// </value>
		[XmlArray(ElementName = "Channels")]
		[XmlArrayItem(ElementName = "Channel")]
		public ChannelColor[] Channels {
			// didn't find a better way to feed XML serialization with what we have. 
			get { return ChannelList.ToArray(); }
			// Replaces the whole list. A null array throws ArgumentNullException.
			set { ChannelList = new List<ChannelColor>(value); }
		}

		/// <summary>
		/// De-serializes the specified input.
		/// </summary>
		/// <param name="r"> The input reader. </param>
		public override void Deserialize(BinaryReader r) {
			// The base block comes first, and the count byte follows it.
			base.Deserialize(r);
			// The count is not clamped. Above 8, the list still holds at most 8 entries.
			byte count = r.ReadByte();
			ChannelList = new List<ChannelColor>(count);

			// All 8 slots of 3 bytes are read whatever the count, so 1 + 8 × 3 = 25 bytes follow
			// the base block.
			for (int i = 0; i < MaxNumOfChannels; i++) {
				ChannelColor cc = new ChannelColor();
				cc.Deserialize(r);

				if (i < count) {
					ChannelList.Add(cc);
				}
			}
		}

		/// <summary>
		/// Serializes to the output stream.
		/// </summary>
		/// <param name="w">The output stream.</param>
		public override void Serialize(BinaryWriter w) {
			base.Serialize(w);
			// Written as is. Channels beyond the eighth are not written.
			w.Write((byte)ChannelList.Count);
			// Unused slots are written as 0,0,0.
			ChannelColor emptyChannel = new ChannelColor();

			for (int i = 0; i < MaxNumOfChannels; i++) {
				if (i < ChannelList.Count) {
					ChannelList[i].Serialize(w);
				}
				else {
					emptyChannel.Serialize(w);
				}
			}
		}
	}

	/// <summary>
	/// Model for RGB channel settings
	/// </summary>
	[Serializable]
	public class ChannelColor {
		/// <summary>
		/// Gets or sets the red.
		/// </summary>
		/// <value>
		/// The red.
		/// </value>
		public byte R { get; set; }

		/// <summary>
		/// Gets or sets the green.
		/// </summary>
		/// <value>
		/// The green.
		/// </value>
		public byte G { get; set; }

		/// <summary>
		/// Gets or sets the blue.
		/// </summary>
		/// <value>
		/// The blue.
		/// </value>
		public byte B { get; set; }

		/// <summary>
		/// De-serializes from the input stream.
		/// </summary>
		/// <param name="r"> The input stream. </param>
		public void Deserialize(BinaryReader r) {
			// R, G, B order, one byte each, matching Serialize.
			R = r.ReadByte();
			G = r.ReadByte();
			B = r.ReadByte();
		}

		/// <summary>
		/// Serializes to the output stream.
		/// </summary>
		/// <param name="w"> The output stream. </param>
		public void Serialize(BinaryWriter w) {
			w.Write(R);
			w.Write(G);
			w.Write(B);
		}
	}
}
