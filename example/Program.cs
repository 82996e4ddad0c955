/*
 * Round-trips two models through their byte blocks and prints what comes back. The audio diode
 * model is written with ToByteArray and read into a fresh instance with FromByteArray. The USB
 * filter model gets one black-list and one white-list rule, is written with GetBytes, and is read
 * back through the constructor that takes a block. Finally the original USB model is written to
 * the console as XML through XmlSerializer.
 */
using com.lanmeno.telvonia.ConfigModels.AudioDiode;
using com.lanmeno.telvonia.ConfigModels.USBFilter;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace ConfigModels.Example {
	/// <summary>
	/// Writes an audio diode and a USB filter configuration to their device blocks and reads them back.
	/// </summary>
	public static class Program {
		public static void Main() {
			var audio = new AudioDiodeConfigModel { T = 300, Qt = 30, Wt = 45, InputIf = AudioDiodeConfigModel.EnumInterfaceType.USB, Volume = 7 };
			byte[] block = audio.ToByteArray();
			Console.WriteLine($"Audio diode block ({block.Length} bytes): {BitConverter.ToString(block)}");

			var audioRead = new AudioDiodeConfigModel();
			audioRead.FromByteArray(block);
			Console.WriteLine($"Read back: T={audioRead.T} Qt={audioRead.Qt} Wt={audioRead.Wt} InputIf={audioRead.InputIf} Volume={audioRead.Volume}");

			var usb = new USBFilterConfigModel();
			usb.BlackListBackend.Add(new USBFilterConfigItem { RuleName = "NoStorage", Vid = 0x0781, Pid = 0x5581 });
			usb.WhiteListBackend.Add(new USBFilterConfigItem { RuleName = "Keyboard", Vid = 0x046D, Pid = 0xC31C });
			byte[] usbBlock = usb.GetBytes();
			Console.WriteLine($"USB filter block: {usbBlock.Length} bytes");

			var usbRead = new USBFilterConfigModel(usbBlock);
			// Black-list rules print before white-list rules, because Concat keeps the order of
			// its two sources.
			foreach (USBFilterConfigItem rule in usbRead.BlackListBackend.Concat(usbRead.WhiteListBackend)) {
				Console.WriteLine($"Rule {rule.RuleName}: Vid={rule.Vid:X4} Pid={rule.Pid:X4}");
			}

			Console.WriteLine("USB filter as XML:");
			new XmlSerializer(typeof(USBFilterConfigModel)).Serialize(Console.Out, usb);
			Console.WriteLine();
		}
	}
}
