using System;
using System.IO;

namespace com.lanmeno.telvonia.ConfigModels {
	
	/// <summary>
	/// A serializable object
	/// </summary>
	public abstract class SerializableObject {
		/// <summary>
		/// Performs the actual serialization of this configuration model to the given stream.
		/// </summary>
		/// <param name="w"> The output stream. </param>
		public abstract void Serialize(BinaryWriter w);

		/// <summary>
		/// Performs the actual de-serialization of this configuration model to the given stream.
		/// </summary>
		/// <param name="r"> The input stream. </param>
		public abstract void Deserialize(BinaryReader r);

		/// <summary>
		/// Serializes to byte array
		/// </summary>
		/// <returns> The byte array
		/// </returns>
		public byte[] ToByteArray() {
			using (MemoryStream ms = new MemoryStream()) {
				using (BinaryWriter writer = new BinaryWriter(ms)) {
					Serialize(writer);
					// ToArray returns only the bytes written, not the stream's whole internal
					// buffer.
					return ms.ToArray();
				}
			}
		}

		/// <summary>
		/// De-Serializes from a byte array
		/// </summary>
		/// <param name="buffer"> The byte array</param>
		public void FromByteArray(byte[] buffer) {
			if (buffer == null) {
				throw new ArgumentNullException(nameof(buffer));
			}

			using (MemoryStream ms = new MemoryStream(buffer)) {
				using (BinaryReader reader = new BinaryReader(ms)) {
					// Reading past the end of the buffer throws EndOfStreamException.
					Deserialize(reader);
				}
			}
		}

		/// <summary>
		/// To the enum.
		/// </summary>
		/// <typeparam name="T"> The de-serializing type. </typeparam>
		/// <param name="value"> The value. </param>
		/// <returns> The converted value </returns>
		/// <exception cref="ArgumentException">'T must be an enumerated type' - 
		/// <typeparamref name="T"/>.</exception>
		/// <exception cref="ArgumentException">{0} is no defined for enum {1}
		/// or
		/// T must be an enumerated type.</exception>
		public static T ToEnum<T>(object value) where T : struct, IConvertible {
			// Checked at run time because the struct, IConvertible constraint also admits non-enum
			// types such as int.
			if (!typeof(T).IsEnum) {
				throw new ArgumentException("T must be an enumerated type");
			}

			// Only values with a named member pass. A byte with no member throws here instead of
			// yielding an unnamed enum value.
			if (!Enum.IsDefined(typeof(T), Convert.ToInt32(value))) {
				throw new ArgumentException($"{value.ToString()} is not define for enum {typeof(T)}", nameof(value));
			}

			return (T)Enum.ToObject(typeof(T), value);
		}

		/// <summary>
		/// The empty buffer
		/// </summary>
		protected static readonly byte[] _emptyBuffer = new byte[512];
	}
}
