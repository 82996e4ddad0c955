using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace com.lanmeno.telvonia.ConfigModels {
	/// <summary>
	/// Implements the default behavior of Extender Instance Configuration Models
	/// </summary>
	public abstract class ConfigModelBaseWithBind : EqualityComparer<ConfigModelBase>, INotifyPropertyChanged {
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
		/// Occurs when a property value changes
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets a value indicating whether this model has been modified since the last serialization.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has been modified; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		public bool IsModified { get; private set; }

		/// <summary>
		/// Sets the property and raise the PropertyChanged event if needed.
		/// </summary>
		/// <typeparam name="T">type of the property</typeparam>
		/// <param name="field">reference to the property backing field</param>
		/// <param name="value">new value</param>
		/// <param name="name">(optional) name of the property.</param>
		/// <returns>true if the field was updated; false otherwise</returns>
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
		{
			bool ret = false;
			
			// EqualityComparer<T>.Default uses Equals, so assigning an equal value raises no event
			// and leaves IsModified unchanged.
			if (!EqualityComparer<T>.Default.Equals(field, value)) {
				field = value;
				OnPropertyChanged(name);
				ret = true;
			}

			return ret;
		}

			/// <summary>
			/// Sets the field and propagate the PropertyChange from the field value type to this instance.
			/// </summary>
			/// <typeparam name="T"> the field value type. This must implement [System.ComponentModel.INotifyPropertyChanged].
			/// </typeparam>
			/// <param name="field">The (backend) field.</param>
			/// <param name="value">The new value.</param>
			/// <param name="name">(optional) PropertyChagned CallerName.</param>
		protected void SetAndPropagateProperty<T>(ref T field, T value, [CallerMemberName] string name = null) where T : INotifyPropertyChanged
		{
			// Nothing happens when the new value equals the current one, so a handler is never
			// attached twice to the same object.
			if (!EqualityComparer<T>.Default.Equals(field, value)) {
				if (field != null) {
					// Detach before the field is overwritten. Once overwritten, the old object can
					// no longer be reached here, yet it would keep raising changes on this model.
					field.PropertyChanged -= OnPropertyChanged; // unbind
				}

				if (SetProperty(ref field, value, name)) {
					// bind to new field
					if (field != null) {
						// Changes inside the new value are forwarded as changes of this model,
						// which also marks it modified.
						field.PropertyChanged += OnPropertyChanged; // bind
					}
				}
			}
		}

		/// <summary>
		/// Called when the inner arguments have changes
		/// </summary>
		/// <param name="e"> The <see cref="PropertyChangedEventArgs"/> instance containing the event data.
		/// </param>
		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			OnPropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// Called when [property changed].
		/// </summary>
		/// <param name="name">The name.</param>
		protected void OnPropertyChanged([CallerMemberName] string name = null) {
			// Set before the event is raised, so handlers already see IsModified as true.
			IsModified = true;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public virtual void Clear() {
			// Only the modified flag is reset here. Overrides reset their own data.
			IsModified = false;
		}

		/// <summary>
		/// Serializes the specified <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="writer">The output writer.</param>
		public void XMLSerialize(XmlWriter writer) {
			XmlSerializer sr = new XmlSerializer(GetType());
			sr.Serialize(writer, this);
		}

		/// <summary>
		/// Serializes an object from the specified reader
		/// </summary>
		/// <param name="reader">The input.</param>
		public void XMLDeserialize(XmlReader reader) {
			XmlSerializer sr = new XmlSerializer(GetType());
			
			// Read the obj
			ConfigModelBase temp = sr.Deserialize(reader) as ConfigModelBase;

			// A result that is not a ConfigModelBase resets the model instead of being copied.
			if (temp == null) {
				Clear();
				return;
			}

			CopyFrom(temp);
		}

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
					// Reading past the end of the buffer throws EndOfStreamException. Disposing
					// the reader also closes the memory stream.
					Deserialize(reader);
				}
			}
		}

		/// <summary>
		/// Copies this object content from another previously created object
		/// </summary>
		/// <param name="other"> The other object. It must not be null. </param>
		/// <exception cref="ArgumentNullException">other</exception>
		public virtual void CopyFrom(ConfigModelBase other) {
			if (other == null) {
				throw new ArgumentNullException(nameof(other));
			}

			// After a copy the model counts as unmodified, even though its content changed.
			IsModified = false;
		}
	}
}
