using System;
using System.IO;

namespace com.lanmeno.telvonia.ConfigModels {
	/// <summary>
	/// Base of the extender configuration models. Its own block is Length zero bytes, written
	/// before the model's fields.
	/// </summary>
	[Serializable]
	public abstract class ConfigModel : ConfigModelBase {
		/// <summary>
		/// The size of the base block.
		/// </summary>
		public const byte Length = 2;

		/// <summary>
		/// Writes the base block: Length zero bytes.
		/// </summary>
		/// <param name="w"> The output stream. </param>
		public override void Serialize(BinaryWriter w) {
			w.Write(new byte[Length]);
		}

		/// <summary>
		/// Reads the base block and discards it.
		/// </summary>
		/// <param name="r"> The input stream. </param>
		public override void Deserialize(BinaryReader r) {
			r.ReadBytes(Length);
		}
	}
}
