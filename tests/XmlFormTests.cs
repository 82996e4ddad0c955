/*
 * Checks the XML form of four models through XmlSerializer: each model is written and read back,
 * and selected elements are looked up by name. Element names differ from property names, such as
 * OpenTime for T and WarningVolume for Volume. Enums appear as member names or as display text,
 * such as 1.8m for EnumLength.M18.
 */
using com.lanmeno.telvonia.ConfigModels.AudioDiode;
using com.lanmeno.telvonia.ConfigModels.FlatCable;
using com.lanmeno.telvonia.ConfigModels.Matrix;
using com.lanmeno.telvonia.ConfigModels.USBFilter;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

namespace ConfigModels.Tests {
	public class XmlFormTests {
		/// <summary>
		/// Serializes once, parses the text into xml for the element checks, and deserializes a new
		/// instance from the same text, so both views come from one output.
		/// </summary>
		private static T RoundTrip<T>(T model, out XElement xml) {
			var serializer = new XmlSerializer(typeof(T));
			var sw = new StringWriter();
			serializer.Serialize(sw, model);
			xml = XElement.Parse(sw.ToString());
			return (T)serializer.Deserialize(new StringReader(sw.ToString()));
		}

		[Fact]
		public void ModelsRoundTripUnderTheirElementNames() {
			var audio = new AudioDiodeConfigModel { T = 300, InputIf = AudioDiodeConfigModel.EnumInterfaceType.USB, Volume = 7 };
			Assert.Equivalent(audio, RoundTrip(audio, out XElement xml), strict: true);
			Assert.Equal("300", (string)xml.Element("OpenTime"));
			Assert.Equal("USB", (string)xml.Element("InputInterface"));
			Assert.Equal("7", (string)xml.Element("WarningVolume"));

			var cable = new FlatCableConfigModel { PartNumber = "PN-1", PrimaryLength = EnumLength.M18, Epoch = 99 };
			FlatCableConfigModel cableRead = RoundTrip(cable, out xml);
			Assert.Equal(cable, cableRead);
			// Equality leaves out Epoch, so Epoch is checked on its own to show that it survives
			// the XML form.
			Assert.Equal(99, cableRead.Epoch);
			Assert.Equal("1.8m", (string)xml.Element("PrimaryLength"));

			var matrix = new MatrixConfigModel();
			matrix.ChannelList.Add(new ChannelParameters { VideoPC = 2, VideoOut = VideoOut.UpThird });
			Assert.Equivalent(matrix.ChannelList, RoundTrip(matrix, out xml).ChannelList, strict: true);
			Assert.Equal("UpThird", (string)xml.Element("ChannelList").Element("Item").Element("VideoOut"));

			var usb = new USBFilterConfigModel();
			usb.BlackListBackend.Add(new USBFilterConfigItem { RuleName = "NoStorage", Vid = 0x1234 });
			Assert.Equivalent(usb.BlackListBackend, RoundTrip(usb, out xml).BlackListBackend, strict: true);
			Assert.Equal("NoStorage", (string)xml.Element("BlackList").Element("Item").Element("RuleName"));
		}
	}
}
