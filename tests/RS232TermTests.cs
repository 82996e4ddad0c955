/*
 * Checks that the RS232 terminal model writes only the two zero bytes of the base block and reads
 * them back without error.
 */
using com.lanmeno.telvonia.ConfigModels.RS232Term;
using Xunit;

namespace ConfigModels.Tests {
	public class RS232TermTests {
		[Fact]
		public void BlockIsTheBaseBlockAndReadsBack() {
			byte[] block = new RS232TermConfigModel().ToByteArray();

			Assert.Equal(new byte[] { 0, 0 }, block);
			Assert.Null(Record.Exception(() => new RS232TermConfigModel().FromByteArray(block)));
		}
	}
}
