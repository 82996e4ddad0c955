namespace com.lanmeno.telvonia.ConfigModels {
	/// <summary>
	/// Serializable object that can be exported as a comma separated value string
	/// </summary>
	public abstract class CSVSerializableObject : SerializableObject {
		/// <summary>
		/// To the CSV.
		/// </summary>
		public abstract string ToCSV();
	}
}
