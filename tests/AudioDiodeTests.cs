using com.lanmeno.telvonia.ConfigModels.AudioDiode;
using System.IO;
using Xunit;

namespace ConfigModels.Tests {
	public class AudioDiodeTests {
		[Fact]
		public void SectionIsWrittenAndReadsBack() {
			var model = new AudioDiodeConfigModel {
				T = 300,
				InputIf = AudioDiodeConfigModel.EnumInterfaceType.USB,
				OutputIf = AudioDiodeConfigModel.EnumInterfaceType.Analog,
				MicSupport = true,
				Volume = 7
			};

			byte[] expected = {
				0xAA, 0x20, 0x34, 0x12,		// header: marker, length 32, 0x1234
				0x00, 0x00,					// base block
				0x01, 0x02, 0x01,			// InputIf, OutputIf, MicSupport
				0x2C, 0x01, 0x3C, 0x00, 0x3C, 0x00,	// T, Qt, Wt
				0x58, 0x02, 0x3C, 0x00, 0x3C, 0x00,	// T1, Qt1, Wt1
				0x04, 0x04, 0x00, 0x03, 0x00, 0x00,	// N, N1, M2S, MST, SRF, SAO
				0x00, 0x00, 0x07,			// OpMode, SST, Volume
				0x00, 0x00					// reserved
			};
			Assert.Equal(expected, model.ToByteArray());

			var read = new AudioDiodeConfigModel();
			read.FromByteArray(expected);

			Assert.Equal(AudioDiodeConfigModel.EnumInterfaceType.USB, read.InputIf);
			Assert.Equal(AudioDiodeConfigModel.EnumInterfaceType.Analog, read.OutputIf);
			Assert.True(read.MicSupport);
			Assert.Equivalent(model, read, strict: true);

			// The whole section is read, so a section that follows starts in the right place.
			using (var r = new BinaryReader(new MemoryStream(expected))) {
				new AudioDiodeConfigModel().Deserialize(r);
				Assert.Equal(expected.Length, r.BaseStream.Position);
			}
		}
	}
}
