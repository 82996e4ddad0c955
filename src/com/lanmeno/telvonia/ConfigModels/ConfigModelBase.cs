using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;

namespace com.lanmeno.telvonia.ConfigModels {
	/// <summary>
	/// Configuration blocks models for all extenders
	/// </summary>
	[Serializable]
	public abstract class ConfigModelBase {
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
		/// Gets a value indicating whether this model has been modified since the last serialization.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has been modified; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		public bool IsModified { get; private set; }

		/// <summary>
		/// Occurs when [model changed].
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Sets the property and raise the PropertyChanged event if needed.
		/// </summary>
		/// <typeparam name="T"> The property type </typeparam>
		/// <param name="field"> The property internal storage </param>
		/// <param name="value"> The new value </param>
		/// <param name="name"> The property name. </param>
		/// <returns> <code>true</code> if the property was changed; <code>false</code> otherwise </returns>
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null) {
			bool ret = false;

			// EqualityComparer<T>.Default uses Equals, so an equal value raises no event and
			// leaves IsModified unchanged.
			if (!EqualityComparer<T>.Default.Equals(field, value)) {
				field = value;
				OnPropertyChanged(name);
				ret = true;
			}

			return ret;
		}

		/// <summary>
		/// Sets the property and raise the PropertyChanged event if needed.
		/// </summary>
		/// <param name="bytes"> The property array backer </param>
		/// <param name="value"> The new value </param>
		/// <param name="count"> The number of bytes in the backer </param>
		/// <param name="name"> The property name. </param>
		/// <returns> <code>true</code> if the property was changed; <code>false</code> otherwise </returns>
		protected bool SetProperty(byte[] bytes, string value, int count, [CallerMemberName] string name = null) {
			// When nothing changes, this returns before the buffer is touched.
			if (Encoding.ASCII.GetString(bytes).TrimEnd((char)0).Equals(value)) {
				return false;
			}

			// Clear first, so a shorter new value leaves none of the old bytes behind. A null or
			// empty value leaves the buffer all zeros.
			Array.Clear(bytes, 0, bytes.Length);

			if (!string.IsNullOrEmpty(value)) {
				// Truncated to count characters, and count must not exceed bytes.Length or
				// GetBytes throws. Characters outside ASCII are stored as '?'. With count 4,
				// "ABCDEF" stores "ABCD".
				Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, count), bytes, 0);
			}

			OnPropertyChanged(name);
			return true;
		}

		/// <summary>
		/// Raises the property changed event.
		/// </summary>
		/// <param name="name"> The caller name. </param>
		protected void OnPropertyChanged([CallerMemberName] string name = null) {
			// Set before the event is raised, so handlers already see IsModified as true.
			IsModified = true;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Resets this instance to its default state.
		/// </summary>
		public virtual void Clear() {
			IsModified = false;
		}

		/// <summary>
		/// Serializes to byte array
		/// </summary>
		/// <returns>The byte array
		/// </returns>
		public byte[] ToByteArray() {
			using (MemoryStream ms = new MemoryStream()) {
				using (BinaryWriter writer = new BinaryWriter(ms)) {
					Serialize(writer);
					return ms.ToArray();
				}
			}
		}

		/// <summary>
		/// De-Serializes from a byte array
		/// </summary>
		/// <param name="buffer">The byte array</param>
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
	}
}
