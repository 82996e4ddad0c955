/*
 * Checks the matrix model's 116-byte block, its CSV form and its round trip, and that a channel
 * count above eight is read as eight.
 */
using com.lanmeno.telvonia.ConfigModels.Matrix;
using System.Linq;
using Xunit;

namespace ConfigModels.Tests {
	public class MatrixTests {
		[Fact]
		public void LoaderBlockAndCsvHoldTheChannelsAndDisplay() {
			var model = new MatrixConfigModel();
			model.ChannelList.Add(new ChannelParameters { VideoPC = 1, VideoOut = VideoOut.LeftPrimary, KMA = 3, SideActive = SideConnect.RightSide });
			model.ChannelList.Add(new ChannelParameters { VideoPC = 2, VideoOut = VideoOut.FromChannel, KMA = 0, SideActive = SideConnect.DualHead });
			model.DisplayList.Add(new DisplayParameters {
				VX = 1, VY = 2, K = 3, SizeX = 1920, SizeY = 1080, Ratio = 100, Delta = 5,
				NumDisp = 2, VideoPC = 1, VideoOut = VideoOut.RightPrimary,
				Left = 253, Right = 254, Up = 255, Down = 0
			});

			// The block starts with four zero bytes and a 0xBB 0xFF pair. Next come the channel
			// count at index 6, the display count and a stamp from index 8, and then eight
			// four-byte channel slots (two filled) and four eighteen-byte display slots (one
			// filled). In a display, 1920 is written as 0x80 0x07 and 1080 as 0x38 0x04, low byte
			// first.
			byte[] expected = new byte[] { 0, 0, 0, 0, 0xBB, 0xFF, 2, 1, 0xAA, 0x55, 0xAA, 0x55, 1, 1, 3, 2, 2, 0x11, 0, 3 }
				.Concat(new byte[6 * 4])
				.Concat(new byte[] { 1, 2, 3, 0x80, 0x07, 0x38, 0x04, 0x64, 0, 5, 0, 2, 1, 5, 253, 254, 255, 0 })
				.Concat(new byte[3 * 18])
				.ToArray();
			Assert.Equal(116, expected.Length);
			Assert.Equal(expected, model.ToByteArray());
			// The CSV holds the two counts and then each field of the filled channels and displays
			// in decimal, with no stamp and no empty slots. FromChannel, written as 0x11 in the
			// block, shows here as 17.
			Assert.Equal("2,1,1,1,3,2,2,17,0,3,1,2,3,1920,1080,100,5,2,1,5,253,254,255,0", model.ToCSV());

			// Another stamp, to see that the one read is the one written back.
			expected[8] = 0x01;
			var read = new MatrixConfigModel();
			read.FromByteArray(expected);
			Assert.Equivalent(model.ChannelList, read.ChannelList, strict: true);
			Assert.Equivalent(model.DisplayList, read.DisplayList, strict: true);
			Assert.Equal(expected, read.ToByteArray());
		}

		[Fact]
		public void ChannelCountPastTheSlotsReadsEightChannels() {
			byte[] block = new byte[116];
			// Index 6 holds the channel count, and 9 is more than the eight channel slots. The
			// display count stays zero, so no displays are read.
			block[6] = 9;

			var read = new MatrixConfigModel();
			read.FromByteArray(block);
			Assert.Equal(8, read.ChannelList.Count);
			Assert.Empty(read.DisplayList);
		}
	}
}
