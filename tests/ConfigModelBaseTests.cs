/*
 * Checks base-model behaviour through a small subclass and the flat cable model. SetProperty
 * raises PropertyChanged and sets IsModified, Clear resets the flag, and FromByteArray refuses a
 * null or short buffer.
 */
using com.lanmeno.telvonia.ConfigModels;
using com.lanmeno.telvonia.ConfigModels.FlatCable;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ConfigModels.Tests {
	public class ConfigModelBaseTests {
		public class LevelModel : ConfigModel {
			private int _level;

			public int Level {
				get => _level;
				set => SetProperty(ref _level, value);
			}
		}

		[Fact]
		public void SetPropertyTracksChangesAndClearResetsThem() {
			var model = new LevelModel();
			var names = new List<string>();
			model.PropertyChanged += (s, e) => names.Add(e.PropertyName);

			model.Level = 3;
			Assert.Equal(new[] { "Level" }, names);
			Assert.True(model.IsModified);

			model.Clear();
			model.Level = 3;
			Assert.Single(names);
			Assert.False(model.IsModified);
		}

		[Fact]
		public void FromByteArrayRefusesNullAndShortBuffers() {
			var model = new FlatCableConfigModel();

			Assert.Throws<ArgumentNullException>(() => model.FromByteArray(null));
			// A buffer one byte shorter than the record's Length is expected to fail with
			// EndOfStreamException, which is what a BinaryReader raises when it runs out of data.
			Assert.Throws<EndOfStreamException>(() => model.FromByteArray(new byte[FlatCableConfigModel.Length - 1]));
		}
	}
}
