/*
 * Checks the flat cable record's byte layout and round trip, the year a new record takes, how the
 * part number is cut to its field, and that equality leaves out Epoch. NewRecord builds a shared
 * fixture with a value in every field, so a test that changes one field can compare against it.
 */
using com.lanmeno.telvonia.ConfigModels.FlatCable;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Xunit;

namespace ConfigModels.Tests {
	public class FlatCableTests {
		private static FlatCableConfigModel NewRecord() {
			return new FlatCableConfigModel {
				PartNumber = "PN-1234",
				Power12ma = 4, Power33ma = 5, Power50ma = 6,
				ModuleType = EnumModuleType.Output,
				SubType = EnumSubtype.FiberExt,
				PrimaryType = EnumConnectionType.DP,
				PrimaryLength = EnumLength.M30,
				SecondaryType = EnumConnectionType.VGA,
				SecondaryLength = EnumLength.M06,
				UsbType = EnumUSBType.USBTypeC,
				SerialNumber = "SN0001",
				MfrWeek = 12, MfrYear = 2024,
				Vendor = EnumVendor.Altaria,
				WakeupSupported = EnumNoYes.Yes,
				ResetSupported = EnumNoYes.No,
				Epoch = 0x0102030405060708
			};
		}

		[Fact]
		public void RecordIsWrittenInItsLayoutAndReadsBackEqual() {
			FlatCableConfigModel model = NewRecord();

			// The expected layout starts with an eight-byte part number, then the three power
			// values and ModuleType, eleven zero bytes, six one-byte enum fields and a twenty-byte
			// serial number. After that come the week, the year 2024 as 0xE8 0x07 (low byte
			// first), three one-byte fields, and Epoch as eight bytes low byte first.
			byte[] expected = Encoding.ASCII.GetBytes("PN-1234\0")
				.Concat(new byte[] { 4, 5, 6, 1 })
				.Concat(new byte[11])
				.Concat(new byte[] { 2, 2, 1, 4, 3, 2 })
				.Concat(Encoding.ASCII.GetBytes("SN0001")).Concat(new byte[14])
				.Concat(new byte[] { 12, 0xE8, 0x07, 1, 1, 0 })
				.Concat(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 })
				.ToArray();
			byte[] block = model.ToByteArray();
			Assert.Equal(expected, block);

			// Epoch and MfrYear start at other values, so the asserts show that the values read
			// come from the block and not from defaults.
			var read = new FlatCableConfigModel { Epoch = 0, MfrYear = 1999 };
			read.FromByteArray(block);
			Assert.Equal(model, read);
			Assert.Equal("PN-1234", read.PartNumber);
			Assert.Equal((ushort)2024, read.MfrYear);
			Assert.Equal(model.Epoch, read.Epoch);
		}

		[Fact]
		public void NewRecordTakesTheGregorianYearWhateverTheCulture() {
			CultureInfo culture = CultureInfo.CurrentCulture;
			try {
				// th-TH uses the Thai Buddhist calendar, whose year differs from the Gregorian
				// one. DateTime.Now.Year is always Gregorian, so the test fails if the year is
				// taken through the culture's calendar.
				CultureInfo.CurrentCulture = new CultureInfo("th-TH");
				Assert.Equal(DateTime.Now.Year, new FlatCableConfigModel().MfrYear);
			}
			finally {
				// Restoring the culture keeps the change from leaking into other tests on this
				// thread.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void PartNumberKeepsItsFirstEightCharacters() {
			FlatCableConfigModel model = NewRecord();
			model.PartNumber = "ABCDEFGHIJ";

			var read = new FlatCableConfigModel();
			read.FromByteArray(model.ToByteArray());
			Assert.Equal("ABCDEFGH", read.PartNumber);
		}

		[Fact]
		public void EqualsAndHashCodeIgnoreEpoch() {
			FlatCableConfigModel a = NewRecord(), b = NewRecord();
			b.Epoch = 42;

			Assert.Equal(a, b);
			Assert.Equal(a.GetHashCode(), b.GetHashCode());

			b.MfrWeek = 13;
			Assert.NotEqual(a, b);
		}
	}
}
