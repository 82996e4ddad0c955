/*
 * Checks the RGB panel block: two zero bytes, a colour count, then eight three-byte slots, 27
 * bytes in all. It also checks that a count past eight is read as eight.
 */
using com.lanmeno.telvonia.ConfigModels.RGBPanel;
using System.Collections.Generic;
using Xunit;

namespace ConfigModels.Tests {
	public class RGBPanelTests {
		[Fact]
		public void TwoColoursFillTheirSlotsAndReadBack() {
			var model = new RGBPanelConfigModel();
			model.ChannelList.Add(new ChannelColor { R = 1, G = 2, B = 3 });
			model.ChannelList.Add(new ChannelColor { R = 0xFF, G = 0x80, B = 0x10 });

			var expected = new List<byte> { 0, 0, 2, 1, 2, 3, 0xFF, 0x80, 0x10 };
			expected.AddRange(new byte[6 * 3]);
			byte[] block = model.ToByteArray();
			Assert.Equal(expected, block);

			var read = new RGBPanelConfigModel();
			read.FromByteArray(block);
			Assert.Equivalent(model.ChannelList, read.ChannelList, strict: true);
		}

		[Fact]
		public void CountPastTheSlotsReadsEightColours() {
			byte[] block = new byte[27];
			// Index 2 holds the colour count.
			block[2] = 9;

			var read = new RGBPanelConfigModel();
			read.FromByteArray(block);
			Assert.Equal(8, read.ChannelList.Count);
		}
	}
}
