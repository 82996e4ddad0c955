using System;
using System.IO;
using System.Text;

namespace com.lanmeno.telvonia.ConfigModels.Matrix
{
	/// <summary>
	/// Parameters for one receiver
	/// </summary>
	[Serializable]
	public class ChannelParameters : CSVSerializableObject {
		/// <summary>
		/// Gets the number of bytes that this class de/serializes.
		/// </summary>
		/// <value>
		/// The sizeof.
		/// </value>
		public static int SizeOf => 4;

		/// <summary>
		/// Gets or sets the video pc.
		/// </summary>
		/// <value>
		/// The video pc.
		/// </value>
		public byte VideoPC { get; set; }

		/// <summary>
		/// Gets or sets the video out.
		/// </summary>
		/// <value>
		/// The video out.
		/// </value>
		public VideoOut VideoOut { get; set; }

		/// <summary>
		/// Gets or sets the kma.
		/// </summary>
		/// <value>
		/// The kma.
		/// </value>
		public byte KMA { get; set; }

		/// <summary>
		/// Gets or sets the side active.
		/// </summary>
		/// <value>
		/// The side active.
		/// </value>
		public SideConnect SideActive { get; set; }

		/// <summary>
		/// De-serializes the specified binary reader input.
		/// </summary>
		/// <param name="r"> The r. </param>
		public override void Deserialize(BinaryReader r) {
			// Four bytes in the order Serialize writes them. The total must stay equal to SizeOf,
			// which MatrixConfigModel uses to skip and pad slots.
			VideoPC = r.ReadByte();
			// A byte that is no VideoOut member throws ArgumentException, leaving VideoPC already
			// set.
			VideoOut = ToEnum<VideoOut>(r.ReadByte());
			KMA = r.ReadByte();
			SideActive = ToEnum<SideConnect>(r.ReadByte());
		}

		/// <summary>
		/// Serializes to a binary output stream
		/// </summary>
		/// <param name="w"> The binary writer. </param>
		public override void Serialize(BinaryWriter w) {
			w.Write(VideoPC);
			w.Write((byte)VideoOut);
			w.Write(KMA);
			w.Write((byte)SideActive);
		}

		/// <summary>
		/// Serializes to CSV string.
		/// </summary>
		public override string ToCSV() {
			// Every field, including the last, is followed by a comma, as in "1,2,3,0,".
			// MatrixConfigModel strips the final one.
			return new StringBuilder()
				.Append(VideoPC).Append(',')
				.Append((byte)VideoOut).Append(',')
				.Append(KMA).Append(',')
				.Append((byte)SideActive).Append(',')
				.ToString();
		}
	}
}
