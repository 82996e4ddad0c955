/*
 * Checks the USB filter block and its rules. A two-rule model writes a 963-byte block that starts
 * with a zero, the black-list count and the white-list count, and both rules read back. A single
 * rule is written as 64 bytes, a black-list count above five is read as five, and a null block is
 * refused.
 */
using com.lanmeno.telvonia.ConfigModels.USBFilter;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ConfigModels.Tests {
	public class USBFilterTests {
		[Fact]
		public void BlackAndWhiteRulesReadBackFromTheBlock() {
			var model = new USBFilterConfigModel();
			model.BlackListBackend.Add(new USBFilterConfigItem { RuleName = "NoStorage", Vid = 0x1234, Pid = 0x5678, SerialNumber = "S-1" });
			model.WhiteListBackend.Add(new USBFilterConfigItem { RuleName = "Keyboard", Vid = 0x046D, Pid = 0xC31C, SerialNumber = "K-2" });

			byte[] block = model.GetBytes();
			Assert.Equal(963, block.Length);
			Assert.Equal(new byte[] { 0, 1, 1 }, block.Take(3));

			var read = new USBFilterConfigModel(block);
			Assert.Single(read.BlackListBackend);
			Assert.Single(read.WhiteListBackend);
			Assert.Equivalent(model.BlackListBackend[0], read.BlackListBackend[0], strict: true);
			Assert.Equivalent(model.WhiteListBackend[0], read.WhiteListBackend[0], strict: true);
			// DeviceClass and DeviceBCD were never set on the rule, so -1 is the value they carry
			// through the write and the read.
			Assert.Equal(-1, read.WhiteListBackend[0].DeviceClass);
			Assert.Equal(-1, read.WhiteListBackend[0].DeviceBCD);
		}

		[Fact]
		public void RuleWritesAnyAsAllOnesAndKeepsNamesToSixteenCharacters() {
			// The name fills the first sixteen bytes. Vid and DeviceClass of -1 come out as
			// all-ones bytes, expected at offsets 20 to 21 and at offset 17. Pid 0x0102 follows
			// Vid as 0x02 0x01.
			var rule = new USBFilterConfigItem { RuleName = "ABCDEFGHIJKLMNOPQRST", Vid = -1, DeviceClass = -1, Pid = 0x0102 };
			var ms = new MemoryStream();
			rule.Serialize(ms);

			byte[] bytes = ms.ToArray();
			Assert.Equal(64, bytes.Length);
			Assert.Equal(0xFF, bytes[17]);
			Assert.Equal(new byte[] { 0xFF, 0xFF, 0x02, 0x01 }, bytes.Skip(20).Take(4));

			// The name field now holds 16 characters and no zero, and is read whole.
			ms.Position = 0;
			Assert.Equal("ABCDEFGHIJKLMNOP", new USBFilterConfigItem(ms).RuleName);
		}

		[Fact]
		public void BlackListCountPastTheSlotsReadsFiveRules() {
			byte[] block = new USBFilterConfigModel().GetBytes();
			block[1] = 9;

			Assert.Equal(5, new USBFilterConfigModel(block).BlackListBackend.Count);
		}

		[Fact]
		public void NullBlockIsRefused() {
			Assert.Throws<ArgumentNullException>(() => new USBFilterConfigModel((byte[])null));
		}
	}
}
