using System;
using System.IO;
using System.Text;

namespace com.lanmeno.telvonia.ConfigModels.Matrix
{
	/// <summary>
	/// Parameters for one transmitter
	/// </summary>
	[Serializable]
	public class DisplayParameters : CSVSerializableObject {
		/// <summary>
		/// Gets the number of bytes that this class de/serializes.
		/// </summary>
		/// <value>
		/// The sizeof.
		/// </value>
		public static int SizeOf => 18;

		/// <summary>
		/// Gets or sets the vx.
		/// </summary>
		/// <value>
		/// The vx.
		/// </value>
		public byte VX { get; set; }

		/// <summary>
		/// Gets or sets the vy.
		/// </summary>
		/// <value>
		/// The vy.
		/// </value>
		public byte VY { get; set; }

		/// <summary>
		/// Gets or sets the k.
		/// </summary>
		/// <value>
		/// The k.
		/// </value>
		public byte K { get; set; }

		/// <summary>
		/// Gets or sets the size x.
		/// </summary>
		/// <value>
		/// The size x.
		/// </value>
		public ushort SizeX { get; set; }

		/// <summary>
		/// Gets or sets the size y.
		/// </summary>
		/// <value>
		/// The size y.
		/// </value>
		public ushort SizeY { get; set; }

		/// <summary>
		/// Gets or sets the ratio.
		/// </summary>
		/// <value>
		/// The ratio.
		/// </value>
		public ushort Ratio { get; set; }

		/// <summary>
		/// Gets or sets the delta.
		/// </summary>
		/// <value>
		/// The delta.
		/// </value>
		public ushort Delta { get; set; }

		/// <summary>
		/// Gets or sets the num disp.
		/// </summary>
		/// <value>
		/// The num disp.
		/// </value>
		public byte NumDisp { get; set; }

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
		/// Gets or sets the left.
		/// </summary>
		/// <value>
		/// The left.
		/// </value>
		public byte Left { get; set; }

		/// <summary>
		/// Gets or sets the right.
		/// </summary>
		/// <value>
		/// The right.
		/// </value>
		public byte Right { get; set; }

		/// <summary>
		/// Gets or sets the up.
		/// </summary>
		/// <value>
		/// The up.
		/// </value>
		public byte Up { get; set; }

		/// <summary>
		/// Gets or sets the down.
		/// </summary>
		/// <value>
		/// The down.
		/// </value>
		public byte Down { get; set; }

		/// <summary>
		/// De-serializes the specified binary reader input.
		/// </summary>
		/// <param name="r"> The r. </param>
		public override void Deserialize(BinaryReader r) {
			// 18 bytes in all: three bytes, four UInt16 values of two bytes each, then seven
			// bytes. Any change to the fields must keep SizeOf equal to this.
			VX = r.ReadByte();
			VY = r.ReadByte();
			K = r.ReadByte();
			// UInt16 values are little-endian, as BinaryReader reads them.
			SizeX = r.ReadUInt16();
			SizeY = r.ReadUInt16();
			Ratio = r.ReadUInt16();
			Delta = r.ReadUInt16();
			NumDisp = r.ReadByte();
			VideoPC = r.ReadByte();
			// A byte that is no VideoOut member throws ArgumentException, leaving the earlier
			// fields already set.
			VideoOut = ToEnum<VideoOut>(r.ReadByte());
			Left = r.ReadByte();
			Right = r.ReadByte();
			Up = r.ReadByte();
			Down = r.ReadByte();
		}

		/// <summary>
		/// Serializes to a binary output stream
		/// </summary>
		/// <param name="w"> The binary writer. </param>
		public override void Serialize(BinaryWriter w) {
			// Same order and widths as Deserialize. BinaryWriter writes the UInt16 values
			// little-endian.
			w.Write(VX);
			w.Write(VY);
			w.Write(K);
			w.Write(SizeX);
			w.Write(SizeY);
			w.Write(Ratio);
			w.Write(Delta);
			w.Write(NumDisp);
			w.Write(VideoPC);
			w.Write((byte)VideoOut);
			w.Write(Left);
			w.Write(Right);
			w.Write(Up);
			w.Write(Down);
		}

		/// <summary>
		/// Serializes to CSV string.
		/// </summary>
		public override string ToCSV() {
			// Fourteen fields, each followed by a comma including the last. VideoOut appears as
			// its byte value.
			return new StringBuilder()
				.Append(VX).Append(',')
				.Append(VY).Append(',')
				.Append(K).Append(',')
				.Append(SizeX).Append(',')
				.Append(SizeY).Append(',')
				.Append(Ratio).Append(',')
				.Append(Delta).Append(',')
				.Append(NumDisp).Append(',')
				.Append(VideoPC).Append(',')
				.Append((byte)VideoOut).Append(',')
				.Append(Left).Append(',')
				.Append(Right).Append(',')
				.Append(Up).Append(',')
				.Append(Down).Append(',')
				.ToString();
		}
	}
}
