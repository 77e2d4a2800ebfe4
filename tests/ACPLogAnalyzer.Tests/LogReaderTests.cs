/*
 * Checks that LogReader gives a file's lines in order, and that an empty path or a missing file
 * gives false with an empty, non-null LogFileText.
 */
using System.IO;
using Xunit;

namespace ACPLogAnalyzer.Tests {
    public class LogReaderTests {
        [Fact]
        public void ReadLogFileReturnsTheLinesOfTheFile() {
            string path = Path.GetTempFileName();
            File.WriteAllLines( path, new[] { "ACP console log opened 14-Mar-2011 19:58:02 UTC", "19:58:05 Wait until 20:30:00 UTC" } );
            LogReader reader = new LogReader( path );

            Assert.True( reader.ReadLogFile() );
            Assert.Equal( new[] { "ACP console log opened 14-Mar-2011 19:58:02 UTC", "19:58:05 Wait until 20:30:00 UTC" }, reader.LogFileText );
            File.Delete( path );
        }

        [Theory]
        [InlineData( "" )]
        [InlineData( "no-such-folder/no-such.log" )]
        public void ReadLogFileFailsWithAnEmptyListForAnEmptyPathOrAMissingFile( string path ) {
            // Neither the empty path nor the missing file throws; both just report false.
            LogReader reader = new LogReader( path );

            Assert.False( reader.ReadLogFile() );
            Assert.Empty( reader.LogFileText );
        }
    }
}
