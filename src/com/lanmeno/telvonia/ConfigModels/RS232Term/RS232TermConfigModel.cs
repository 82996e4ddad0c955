using System;
// ReSharper disable MemberCanBePrivate.Global

namespace com.lanmeno.telvonia.ConfigModels.RS232Term {
	/// <summary>
	/// Serialization model for RS232 terminal program
	/// </summary>
	[Serializable]
	public sealed class RS232TermConfigModel : ConfigModel {
	}

	/// <summary>
	/// The RS232 terminal item model
	/// </summary>
	[Serializable]
	public class RS232TermConfigItem {
	}
}
