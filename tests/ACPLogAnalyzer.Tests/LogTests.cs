/*
 * Parses fixed logs through LogReader and Log and checks each figure against values worked out
 * from the lines. s_night is a whole session over midnight with two targets. The other tests
 * isolate the rules that stop a measurement from counting, the fallback end date, rejection of
 * lines without the opened line, and both sort orders. Summaries and Events flatten results into
 * strings, so one assertion checks order as well as values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace ACPLogAnalyzer.Tests {
    public class LogTests {
        /// <summary>
        /// The session runs from 19:58:02 on the 14th to 00:01:05 on the 15th. M 51 gets the
        /// pointing, guiding, filter changes and three exposures; NGC 4565 gets the autofocus, the
        /// failed solve, the script error and abort, and one exposure just before midnight.
        /// </summary>
        private static readonly string[] s_night = {
            "ACP console log opened 14-Mar-2011 19:58:02 UTC",
            "This is ACP Expert version 6.0",
            "Licensed to Example Observatory",
            "19:58:02 Starting run for plan example.txt",
            "19:58:05 Wait until 20:30:00 UTC",
            "20:30:00 Wait finished",
            "20:30:01 Starting target M 51=M 51",
            "20:30:01 Start slew to M 51...",
            "20:30:41 (slew complete)",
            "20:30:41 Updating pointing...",
            "20:30:42 Switching from Red to Clear filter for pointing exposure",
            "20:30:50 (taking 10 sec. exposure, Clear filter, binning = 4)",
            "20:31:02 Plate-solve pointing image.",
            "20:31:07 Solved! 98 image stars, 40 catalog stars, 31 matched.",
            "20:31:07 Image FWHM is 5.10 arcsec (2.20 pixels)",
            "20:31:07 Pointing error is 1.50 arcmin @ angle 110.2",
            "20:31:07 Re-slew to target.",
            "20:31:07 Start slew to M 51...",
            "20:31:19 (slew complete)",
            "20:31:20 Trying to autoguide...",
            "20:31:50 Autoguiding at 2.00 sec. exposure",
            "20:32:10 Guider check OK",
            "20:32:10 Imaging to M51-S001-R001-C001-Red",
            "20:32:10 (taking 300 sec. exposure, Red filter, binning = 1)",
            "20:37:15 Image FWHM is 2.40 arcsec (3.10 pixels)",
            "20:37:16 Imaging to M51-S001-R001-C002-Red",
            "20:37:16 (taking 300 sec. exposure, Red filter, binning = 1)",
            "20:42:20 Image FWHM is 2.60 arcsec (3.36 pixels)",
            "20:42:21 Plate-solve final image.",
            "20:42:25 Solved! 120 image stars, 44 catalog stars, 36 matched.",
            "20:42:25 Pointing error is 0.20 arcmin @ angle 45.0",
            "20:42:26 Imaging to M51-S001-R001-C001-Green",
            "20:42:26 Switching from Red to Green filter for imaging",
            "20:42:40 (taking 120 sec. exposure, Green filter, binning = 2)",
            "20:43:00 **Autoguiding failed, continuing unguided",
            "20:44:45 Image FWHM is 3.00 arcsec (1.94 pixels)",
            "20:45:00 Starting target NGC 4565=NGC 4565",
            "20:45:00 Start slew to autofocus...",
            "20:45:30 (slew complete)",
            "20:49:30 Auto-focus successful!",
            "20:49:31 Start slew to NGC 4565...",
            "20:50:01 (slew complete)",
            "20:50:01 Updating pointing...",
            "20:50:15 Plate solve error!",
            "20:50:16 **Autofocus failed",
            "20:50:20 Script error: object required",
            "23:59:50 Imaging to NGC4565-S001-R001-C001",
            "23:59:50 (taking 60 sec. exposure, binning = 1)",
            "00:00:55 Image FWHM is 3.40 arcsec (2.20 pixels)",
            "00:01:00 Script was aborted",
            "00:01:05 ACP console log closed 15-Mar-2011 00:01:05 UTC"
        };

        /// <summary>
        /// Writes the lines to a file and reads and parses it as ReadLogAndParse does.
        /// </summary>
        private static Log Parse( params string[] lines ) {
            // The file is deleted after parsing, so the returned log's Path names a file that no
            // longer exists.
            string path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines( path, lines );
            LogReader reader = new LogReader( path );
            Assert.True( reader.ReadLogFile() );
            Log log = new Log( path, reader.LogFileText );
            Assert.True( log.ParseLog() );
            System.IO.File.Delete( path );
            return log;
        }

        private static string Summaries( Target t ) {
            // Gives "count x duration filter bin n" for each summary, so an empty filter leaves
            // two spaces, as in "1 x 60  bin 1".
            return string.Join( "; ", t.ExposureSummaryList.Select( s => s.Count + " x " + s.Exposure.Duration + " " + s.Exposure.Filter + " bin " + s.Exposure.Bin ));
        }

        private static string Events( Log log ) {
            // Each event shows its day and time, its value in invariant culture and its target
            // name, which is empty for events before the first target.
            return string.Join( "; ", log.LogEvents.Select( le => le.EventType + " " + le.StartDate.Value.ToString( "dd HH:mm:ss" ) + " " + Convert.ToString( le.Data, CultureInfo.InvariantCulture ) + " " + le.TargetName ));
        }

        [Fact]
        public void ANightGivesItsFigures() {
            Log log = Parse( s_night );

            Assert.True( log.IsACPLog );
            Assert.Equal( new DateTime( 2011, 3, 14, 19, 58, 2 ), log.StartDate );
            Assert.Equal( new DateTime( 2011, 3, 15, 0, 1, 5 ), log.EndDate );
            // 19:58:02 to 00:01:05 next day is 4 h 3 min 3 s = 14583 s. The wait from 19:58:05 to
            // 20:30:00 is 1915 s. Imaging is 300 + 300 + 120 + 60 = 780 s, without the 10 s
            // pointing exposure.
            Assert.Equal( 14583, log.TotalLogRunTime );
            Assert.Equal( 1915, log.TotalWaitTime );
            Assert.Equal( 780, log.TotalImagingTime );
            Assert.Equal( 2, log.NumberOfTargets );

            Target m51 = log.Targets[0];
            Assert.Equal( "M 51", m51.Name );
            Assert.Equal( "2 x 300 Red bin 1; 1 x 120 Green bin 2", Summaries( m51 ));
            Assert.Equal( 3, m51.NumberOfExposures );
            Assert.Equal( 720, m51.TotalImagingTime );
            // Only the three values taken while imaging count: (2.4 + 2.6 + 3.0) / 3 = 2.667,
            // rounded to 2.67. The 5.10 on the pointing image is dropped.
            Assert.Equal( 2.67, m51.AvgFWHM );
            Assert.Equal( 1.5, m51.AvgPointingErrorObjectSlew );
            // 1.50 follows the first slew, so it is an object-slew error. 0.20 follows the slew
            // that came straight after "Re-slew to target", so it is a center-slew error.
            Assert.Equal( 0.2, m51.AvgPointingErrorCenterSlew );
            Assert.Equal( 2, m51.SuccessfulPlateSolves );
            // Two solves are counted, but only the first has an open pointing update: 20:30:41 to
            // 20:31:07 = 26 s. The 12 s re-slew is not timed, so the slew average is the single 40
            // s slew, and filter changes of 8 s and 14 s average 11 s.
            Assert.Equal( TimeSpan.FromSeconds( 26 ), m51.AvgPlateSolveTime );
            Assert.Equal( TimeSpan.FromSeconds( 40 ), m51.AvgSlewTime );
            Assert.Equal( TimeSpan.FromSeconds( 11 ), m51.AvgFilterChangeTime );
            Assert.Equal( TimeSpan.FromSeconds( 30 ), m51.AvgGuiderStartUpTime );
            Assert.Equal( TimeSpan.FromSeconds( 20 ), m51.AvgGuiderSettleTime );
            Assert.Equal( 1, m51.GuidingFailures );
            Assert.Equal( new[] { 0, 0, 0, 0, 0 }, new[] { m51.SuccessfulAutoFocus, m51.UnsuccessfulAutoFocus, m51.UnsuccessfulPlateSolves, m51.ScriptErrors, m51.ScriptAborts } );

            Target ngc = log.Targets[1];
            Assert.Equal( "NGC 4565", ngc.Name );
            Assert.Equal( "1 x 60  bin 1", Summaries( ngc ));
            Assert.Equal( 60, ngc.TotalImagingTime );
            Assert.Equal( 3.4, ngc.AvgFWHM );
            Assert.Equal( 1, ngc.SuccessfulAutoFocus );
            Assert.Equal( 1, ngc.UnsuccessfulAutoFocus );
            // Autofocus runs from the autofocus slew at 20:45:00 to success at 20:49:30, 270 s.
            // The later failure is counted but has no open start.
            Assert.Equal( 270, ngc.AvgAutoFocusTime );
            Assert.Equal( 1, ngc.UnsuccessfulPlateSolves );
            Assert.Equal( 0, ngc.SuccessfulPlateSolves );
            Assert.Equal( TimeSpan.Zero, ngc.AvgPlateSolveTime );
            Assert.Equal( TimeSpan.FromSeconds( 30 ), ngc.AvgSlewTime );
            Assert.Equal( 1, ngc.ScriptErrors );
            Assert.Equal( 1, ngc.ScriptAborts );
            Assert.Equal( 0, ngc.GuidingFailures );
            Assert.Equal( 0, ngc.AvgPointingErrorObjectSlew );

            // Events are listed in the order of the lines that end them, so the plate solve
            // started at 20:30:41 follows the filter change started at 20:30:42. The last FWHM is
            // dated the 15th after the rollover.
            Assert.Equal( "Slew 14 20:30:01 40 M 51; FilterChange 14 20:30:42 8 M 51; PointingExpAndPlateSolve 14 20:30:41 26 M 51; " +
                "PointingErrorObjectSlew 14 20:31:07 1.5 M 51; GuiderStartUp 14 20:31:20 30 M 51; GuiderSettle 14 20:31:50 20 M 51; " +
                "FWHM 14 20:37:15 2.4 M 51; FWHM 14 20:42:20 2.6 M 51; PointingErrorCenterSlew 14 20:42:25 0.2 M 51; " +
                "FilterChange 14 20:42:26 14 M 51; GuiderFail 14 20:43:00 1 M 51; FWHM 14 20:44:45 3 M 51; " +
                "Slew 14 20:49:31 30 NGC 4565; FWHM 15 00:00:55 3.4 NGC 4565", Events( log ));
            // The guider failure sits only in M 51's own list, since events go to the target that
            // is current when they are recorded.
            Assert.Equal( new[] { 1, 0 }, log.Targets.Select( t => t.Events.Count( le => le.EventType == LogEventType.GuiderFail )));
            Assert.All( log.LogEvents, le => Assert.Equal( log.Path, le.Path ));
            Assert.All( log.LogEvents, le => Assert.IsType<double>( le.Data ));
        }

        [Fact]
        public void MeasurementsOnlyCountWhenTheirRulesAreMet() {
            // Each line here breaks one rule. The switch is four entries before its exposure, and
            // the first pointing error precedes any target. A guider failure cancels the start-up,
            // and an autofocus failure cancels its start. "Waiting for dome" separates the re-slew
            // from the slew, and the second exposure has no "Imaging to" line of its own.
            Log log = Parse(
                "ACP console log opened 01-Jun-2012 22:00:00 UTC",
                "22:00:00 Switching from Red to Clear filter for pointing exposure",
                "22:00:01 Filter offset applied",
                "22:00:02 Focuser moving",
                "22:00:03 Focuser stopped",
                "22:00:04 (taking 5 sec. exposure, Clear filter, binning = 1)",
                "22:00:10 Pointing error is 2.00 arcmin @ angle 10.0",
                "22:01:00 Starting target Vega",
                "22:01:01 Trying to autoguide...",
                "22:01:05 **Autoguiding failed",
                "22:01:06 Autoguiding at 2.00 sec. exposure",
                "22:01:10 Start slew to autofocus...",
                "22:01:40 **Autofocus failed",
                "22:01:50 Auto-focus successful!",
                "22:02:00 Re-slew to target.",
                "22:02:01 Waiting for dome",
                "22:02:02 Start slew to Vega...",
                "22:02:12 (slew complete)",
                "22:02:13 Pointing error is 1.00 arcmin @ angle 20.0",
                "22:02:14 No matching stars found",
                "22:02:20 Imaging to Vega-001",
                "22:02:21 (taking 10 sec. exposure, Clear filter, binning = 1)",
                "22:02:40 (taking 10 sec. exposure, Clear filter, binning = 1)" );

            // The first pointing error has an empty target name. The Vega slew is timed as 10 s
            // and its error counts as object-slew, because the dome line cleared the re-slew
            // state.
            Assert.Equal( "PointingErrorObjectSlew 01 22:00:10 2 ; GuiderFail 01 22:01:05 1 Vega; Slew 01 22:02:02 10 Vega; " +
                "PointingErrorObjectSlew 01 22:02:13 1 Vega", Events( log ));
            Target vega = Assert.Single( log.Targets );
            Assert.Equal( 1.0, vega.AvgPointingErrorObjectSlew );
            // No start-up or autofocus time is kept, yet all four counters reach 1, and only one
            // 10 s exposure counts.
            Assert.Equal( TimeSpan.Zero, vega.AvgGuiderStartUpTime );
            Assert.Equal( 0, vega.AvgAutoFocusTime );
            Assert.Equal( new[] { 1, 1, 1, 1 }, new[] { vega.SuccessfulAutoFocus, vega.UnsuccessfulAutoFocus, vega.UnsuccessfulPlateSolves, vega.GuidingFailures } );
            Assert.Equal( "1 x 10 Clear bin 1", Summaries( vega ));
            Assert.Equal( 10, log.TotalImagingTime );
        }

        [Fact]
        public void ALogWithNoClosedLineEndsAtItsLastTimedLine() {
            // The indented line still matches as timed and is earlier than 23:00:05, so it falls
            // on the 2nd. The empty last line is skipped.
            Log log = Parse( "ACP console log opened 01-Jun-2012 23:00:00 UTC", "23:00:05 Starting run", "  00:30:00 Script was aborted", "" );

            Assert.Equal( new DateTime( 2012, 6, 2, 0, 30, 0 ), log.EndDate );
            // 23:00:00 to 00:30:00 next day is 1.5 h = 5400 s.
            Assert.Equal( 5400, log.TotalLogRunTime );
        }

        [Fact]
        public void AFileWithoutTheOpenedLineIsNotAnACPLog() {
            // Built directly from lines, with no file. Both the check and ParseLog fail, leaving
            // IsACPLog false.
            Log log = new Log( "notes.log", new List<string> { "19:58:05 Wait until 20:30:00 UTC", "20:30:00 Wait finished" } );

            Assert.False( log.IsValidACPLog() );
            Assert.False( log.ParseLog() );
            Assert.False( log.IsACPLog );
        }

        [Fact]
        public void TheComparersSortLogsByStartDateBothWays() {
            // Three logs in scrambled order, each holding only an opened line, so StartDate is
            // their only date.
            List<Log> logs = new[] { "02-Jan-2012", "01-Jan-2012", "03-Jan-2012" }
                .Select( d => Parse( "ACP console log opened " + d + " 20:00:00 UTC" )).ToList();

            logs.Sort( new LogComparer() );
            Assert.Equal( new[] { 1, 2, 3 }, logs.Select( l => l.StartDate.Value.Day ));
            logs.Sort( new LogComparerDesc() );
            Assert.Equal( new[] { 3, 2, 1 }, logs.Select( l => l.StartDate.Value.Day ));
        }
    }
}
