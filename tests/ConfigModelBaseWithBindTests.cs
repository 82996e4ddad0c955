/*
 * Tests ConfigModelBaseWithBind through Panel, a subclass that sets Inner with
 * SetAndPropagateProperty and Level with SetProperty. The propagation test shows two things: a
 * change inside the current inner panel is raised again on the outer panel, and a panel that has
 * been replaced stops forwarding. The other tests cover the XML form and CopyFrom's refusal of
 * null.
 */
using com.lanmeno.telvonia.ConfigModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace ConfigModels.Tests {
	public class ConfigModelBaseWithBindTests {
		public class Panel : ConfigModelBaseWithBind {
			private Panel _inner;
			private int _level;

			public Panel Inner {
				get => _inner;
				set => SetAndPropagateProperty(ref _inner, value);
			}

			public int Level {
				get => _level;
				set => SetProperty(ref _level, value);
			}

			public override void Serialize(BinaryWriter w) => w.Write(Level);
			public override void Deserialize(BinaryReader r) => Level = r.ReadInt32();
			public override bool Equals(ConfigModelBase x, ConfigModelBase y) => ReferenceEquals(x, y);
			public override int GetHashCode(ConfigModelBase obj) => 0;
		}

		[Fact]
		public void SetAndPropagatePropertyNamesThePropertyAndForwardsTheCurrentValue() {
			var model = new Panel();
			var names = new List<string>();
			model.PropertyChanged += (s, e) => names.Add(e.PropertyName);
			var first = new Panel();
			var second = new Panel();

			model.Inner = first;
			first.Level = 1;
			model.Inner = second;
			// first has already been replaced by second, so this change is expected not to reach
			// model's listeners, and the expected list has no entry for it.
			first.Level = 2;
			second.Level = 3;

			Assert.Equal(new[] { "Inner", "Level", "Inner", "Level" }, names);
			Assert.True(model.IsModified);
		}

		[Fact]
		public void XMLSerializeWritesTheSubclassElements() {
			var sb = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(sb)) {
				new Panel { Level = 5 }.XMLSerialize(writer);
			}

			Assert.Contains("<Panel", sb.ToString());
			Assert.Contains("<Level>5</Level>", sb.ToString());
		}

		[Fact]
		public void CopyFromRefusesNull() {
			Assert.Throws<ArgumentNullException>(() => new Panel().CopyFrom(null));
		}
	}
}
