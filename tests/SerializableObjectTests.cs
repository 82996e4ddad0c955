/*
 * Checks that bytes with no matching enum member make the flat cable and matrix readers throw
 * ArgumentException. It also checks that ToEnum throws ArgumentException when its type argument is
 * not an enum.
 */
using com.lanmeno.telvonia.ConfigModels;
using com.lanmeno.telvonia.ConfigModels.FlatCable;
using com.lanmeno.telvonia.ConfigModels.Matrix;
using System;
using Xunit;

namespace ConfigModels.Tests {
	public class SerializableObjectTests {
		[Fact]
		public void ToEnumRefusesUndefinedBytesAndNonEnumTypes() {
			byte[] cable = new FlatCableConfigModel().ToByteArray();
			cable[11] = 7; // ModuleType
			Assert.Throws<ArgumentException>(() => new FlatCableConfigModel().FromByteArray(cable));

			byte[] matrix = new byte[116];
			matrix[6] = 1;
			matrix[13] = 18; // VideoOut of the first channel
			Assert.Throws<ArgumentException>(() => new MatrixConfigModel().FromByteArray(matrix));

			Assert.Throws<ArgumentException>(() => SerializableObject.ToEnum<int>(1));
		}
	}
}
