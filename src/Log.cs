/*
 * Turns the lines of one console log into figures in a single pass in ParseLog, which must run
 * before any property other than Path holds data. Each timed line gets a full date from the opened
 * date. A chain of phrase checks on its text then starts or ends timers, bumps counters on the
 * current target and records events through AddEvent. Every event goes both into the log's list
 * and into the current target's list, so log-wide lists and per-target averages see the same
 * measurements. Checks are case-insensitive substring finds, so one line can set off several of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ACPLogAnalyzer {
    /// <summary>
    /// One ACP console log: its dates, run, wait and imaging times, its targets and the timed
    /// measurements (events) read from its lines.
    /// </summary>
    class Log {
        /// <summary>
        /// Matches a timed line such as "  00:30:00 Script was aborted": leading spaces are allowed
        /// and the hour may have one digit. Group 4 is the text after the time; header lines and
        /// empty lines don't match.
        /// </summary>
        private static readonly Regex s_timedLine = new Regex( @"^\s*(\d{1,2}):(\d{2}):(\d{2})\s+(.*)$" );
        /// <summary>
        /// Group 1 is the duration, group 2 the filter and group 3 the binning. The filter part is
        /// optional, so "(taking 60 sec. exposure, binning = 1)" leaves group 2 empty.
        /// </summary>
        private static readonly Regex s_exposure = new Regex(
            @"\(taking\s+([\d.]+)\s+sec\.?\s+exposure,\s*(?:(.*?)\s+filter,\s*)?binning\s*=\s*(\d+)", RegexOptions.IgnoreCase );
        private List<string> m_lines;
        /// <summary>
        /// The target that events and counters go to. It is replaced on each target line; before
        /// the first one it is a target named "" that is not in Targets.
        /// </summary>
        private Target m_target;

        public Log( string path, List<string> lines ) {
            Path = path;
            // A null list is taken as empty, which IsValidACPLog then rejects.
            m_lines = lines ?? new List<string>();
            Targets = new List<Target>();
            LogEvents = new List<LogEvent>();
        }

        public string Path { get; private set; }
        public bool IsACPLog { get; private set; }
        public DateTime? StartDate { get; private set; }
        public DateTime? EndDate { get; private set; }
        public double TotalWaitTime { get; private set; }
        public double TotalImagingTime { get; private set; }
        public List<Target> Targets { get; private set; }
        public List<LogEvent> LogEvents { get; private set; }
        public int NumberOfTargets { get { return Targets.Count; } }

        /// <summary>
        /// Runtime in seconds, from the opened to the closed line; 0 when either date is missing.
        /// </summary>
        public double TotalLogRunTime {
            get {
                if ( StartDate == null || EndDate == null )
                    return 0;
                return ( EndDate.Value - StartDate.Value ).TotalSeconds;
            }
        }

        public bool IsValidACPLog() {
            foreach ( string line in m_lines ) {
                if ( Has( line, "ACP console log opened" ))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads every line. A line's date is the opened date with the line's time, and a day is
        /// added each time a line's time is earlier than the one before (midnight has passed).
        /// Lines before the first target are measured against a target that is not listed, so
        /// their events are kept with an empty target name.
        /// </summary>
        public bool ParseLog() {
            // IsACPLog is only set here, so it reads false until ParseLog has run.
            IsACPLog = IsValidACPLog();
            if ( !IsACPLog )
                return false;

            m_target = new Target( "" );
            // day and lastTime come from the opened line. If that line's date can't be read, day
            // stays at DateTime.MinValue.
            DateTime day = DateTime.MinValue;
            TimeSpan lastTime = TimeSpan.Zero;
            DateTime? lastLineDate = null, waitStart = null, pointingStart = null, slewStart = null, filterChangeStart = null,
                guiderStart = null, guiderSettleStart = null, autoFocusStart = null;
            int filterChangeLine = 0;
            // imagingPending lets one exposure count after an "Imaging to" line. imaging lets FWHM
            // values count until the next pointing update. afterReslew and centerSlew mark a slew
            // that follows a "Re-slew to target" line.
            bool imagingPending = false, imaging = false, centerSlew = false, afterReslew = false;

            for ( int i = 0; i < m_lines.Count; i++ ) {
                // The opened line carries no leading time, so it is caught before the timed-line
                // pattern. A later opened line resets the start date and the day.
                if ( Has( m_lines[i], "ACP console log opened" )) {
                    StartDate = ParseDate( m_lines[i], "ACP console log opened" );
                    if ( StartDate != null ) {
                        day = StartDate.Value.Date;
                        lastTime = StartDate.Value.TimeOfDay;
                    }
                    continue;
                }
                Match timed = s_timedLine.Match( m_lines[i] );
                if ( !timed.Success )
                    continue;
                TimeSpan time = new TimeSpan( int.Parse( timed.Groups[1].Value ), int.Parse( timed.Groups[2].Value ), int.Parse( timed.Groups[3].Value ));
                // Midnight rollover: 23:59:50 followed by 00:00:55 moves day from the 14th to the
                // 15th.
                if ( time < lastTime )
                    day = day.AddDays( 1 );
                lastTime = time;
                DateTime date = day + time;
                lastLineDate = date;
                string text = timed.Groups[4].Value;

                // The closed line is itself a timed line; EndDate comes from the date it carries,
                // not from the line's time.
                if ( Has( text, "ACP console log closed" ))
                    EndDate = ParseDate( text, "ACP console log closed" );
                // The name runs to the first '=' and is trimmed, so "Starting target M 51=M 51"
                // gives "M 51". A name without '=' is kept whole.
                if ( Has( text, "Starting target " )) {
                    string name = text.Substring( text.IndexOf( "Starting target ", StringComparison.OrdinalIgnoreCase ) + "Starting target ".Length );
                    if ( name.IndexOf( '=' ) >= 0 )
                        name = name.Substring( 0, name.IndexOf( '=' ));
                    m_target = new Target( name.Trim() );
                    Targets.Add( m_target );
                }
                if ( Has( text, "Wait until" ))
                    waitStart = date;
                // A finish without a start is ignored. 19:58:05 to 20:30:00 adds 1915 seconds.
                if ( Has( text, "Wait finished" ) && waitStart != null ) {
                    TotalWaitTime += ( date - waitStart.Value ).TotalSeconds;
                    waitStart = null;
                }
                if ( Has( text, "Imaging to " ))
                    imagingPending = imaging = true;
                // Pointing exposures are not imaging. This stops FWHM and exposure counting until
                // the next "Imaging to" line and starts the plate-solve timer.
                if ( Has( text, "Updating pointing" )) {
                    imagingPending = imaging = false;
                    pointingStart = date;
                }
                if ( Has( text, "Switching from" )) {
                    filterChangeStart = date;
                    filterChangeLine = i;
                }
                if ( Has( text, "(taking" )) {
                    // A filter change is timed only if the exposure comes at most three list
                    // entries after the switch, untimed lines included. The start is cleared
                    // either way, so one switch is timed at most once.
                    if ( filterChangeStart != null && i - filterChangeLine <= 3 )
                        AddEvent( LogEventType.FilterChange, filterChangeStart.Value, date );
                    filterChangeStart = null;
                    Match exposure = s_exposure.Match( text );
                    // imagingPending is cleared just below, so only the first exposure after an
                    // "Imaging to" line is counted. A second "(taking" line adds nothing.
                    if ( imagingPending && exposure.Success ) {
                        double duration = double.Parse( exposure.Groups[1].Value, CultureInfo.InvariantCulture );
                        m_target.AddExposure( new Exposure( duration, exposure.Groups[2].Value.Trim(), int.Parse( exposure.Groups[3].Value )));
                        TotalImagingTime += duration;
                    }
                    imagingPending = false;
                }
                // FWHM counts only while imaging, so the value on a pointing image is dropped.
                if ( Has( text, "Image FWHM is" ) && imaging )
                    AddEvent( LogEventType.FWHM, date, NumberAfter( text, "Image FWHM is" ));
                // centerSlew was set at the last slew start. It tells an error after a re-slew
                // apart from one after the first slew to the object.
                if ( Has( text, "Pointing error is" ))
                    AddEvent( centerSlew ? LogEventType.PointingErrorCenterSlew : LogEventType.PointingErrorObjectSlew, date, NumberAfter( text, "Pointing error is" ));
                // Timed from "Updating pointing" to "Solved!": 20:30:41 to 20:31:07 gives 26 s. A
                // solve with no open pointing update is only counted.
                if ( Has( text, "Solved!" )) {
                    m_target.SuccessfulPlateSolves++;
                    if ( pointingStart != null )
                        AddEvent( LogEventType.PointingExpAndPlateSolve, pointingStart.Value, date );
                    pointingStart = null;
                }
                if ( Has( text, "Plate solve error" ) || Has( text, "No matching stars found" )) {
                    m_target.UnsuccessfulPlateSolves++;
                    pointingStart = null;
                }
                // A slew right after a "Re-slew to target" line, or to autofocus, gets no slew
                // timer. An autofocus slew starts the autofocus timer instead.
                if ( Has( text, "Start slew to" )) {
                    bool toAutoFocus = Has( text, "Start slew to autofocus" );
                    centerSlew = afterReslew;
                    slewStart = ( afterReslew || toAutoFocus ) ? (DateTime?)null : date;
                    if ( toAutoFocus )
                        autoFocusStart = date;
                }
                if ( Has( text, "(slew complete)" ) && slewStart != null ) {
                    AddEvent( LogEventType.Slew, slewStart.Value, date );
                    slewStart = null;
                }
                if ( Has( text, "Trying to autoguide" ))
                    guiderStart = date;
                // Start-up runs from "Trying to autoguide" to "Autoguiding at". That line also
                // starts the settle timer, which "Guider check OK" ends.
                if ( Has( text, "Autoguiding at" )) {
                    if ( guiderStart != null )
                        AddEvent( LogEventType.GuiderStartUp, guiderStart.Value, date );
                    guiderStart = null;
                    guiderSettleStart = date;
                }
                if ( Has( text, "Guider check OK" ) && guiderSettleStart != null ) {
                    AddEvent( LogEventType.GuiderSettle, guiderSettleStart.Value, date );
                    guiderSettleStart = null;
                }
                // Recorded as an event with value 1. It cancels a pending start-up, so a later
                // "Autoguiding at" adds no start-up time.
                if ( Has( text, "Autoguiding failed" )) {
                    m_target.GuidingFailures++;
                    AddEvent( LogEventType.GuiderFail, date, 1.0 );
                    guiderStart = null;
                }
                // Timed from the autofocus slew start. A failure in between clears that start, so
                // a later success is counted without a time.
                if ( Has( text, "Auto-focus successful!" )) {
                    m_target.SuccessfulAutoFocus++;
                    if ( autoFocusStart != null )
                        m_target.AutoFocusTimes.Add(( date - autoFocusStart.Value ).TotalSeconds );
                    autoFocusStart = null;
                }
                if ( Has( text, "Autofocus failed" )) {
                    m_target.UnsuccessfulAutoFocus++;
                    autoFocusStart = null;
                }
                if ( Has( text, "Script error" ))
                    m_target.ScriptErrors++;
                if ( Has( text, "Script was aborted" ))
                    m_target.ScriptAborts++;
                // Set from this line alone, for the next timed line's slew check. Untimed lines in
                // between leave it as it is.
                afterReslew = Has( text, "Re-slew to target" );
            }
            // With no closed line, or one whose date can't be read, the log ends at the date of
            // its last timed line.
            if ( EndDate == null )
                EndDate = lastLineDate;
            return true;
        }

        /// <summary>
        /// A time measured from start to end, in seconds.
        /// </summary>
        private void AddEvent( LogEventType eventType, DateTime start, DateTime end ) {
            AddEvent( eventType, start, ( end - start ).TotalSeconds );
        }

        /// <summary>
        /// Each event carries the log path and the current target's name. Events are appended in
        /// the order of the lines that record them, not by start date. Data is a double boxed as
        /// object, which Target's averages unbox.
        /// </summary>
        private void AddEvent( LogEventType eventType, DateTime start, double data ) {
            LogEvent le = new LogEvent( eventType, start, data, Path, m_target.Name );
            LogEvents.Add( le );
            m_target.Events.Add( le );
        }

        private static bool Has( string text, string phrase ) {
            return text.IndexOf( phrase, StringComparison.OrdinalIgnoreCase ) >= 0;
        }

        /// <summary>
        /// Reads the number after the phrase and whitespace, such as 2.40 from "Image FWHM is 2.40
        /// arcsec". Gives 0 when no number follows.
        /// </summary>
        private static double NumberAfter( string text, string phrase ) {
            Match m = Regex.Match( text, Regex.Escape( phrase ) + @"\s+([\d.]+)", RegexOptions.IgnoreCase );
            return m.Success ? double.Parse( m.Groups[1].Value, CultureInfo.InvariantCulture ) : 0;
        }

        /// <summary>
        /// The date that follows the phrase, as in "ACP console log opened 14-Mar-2011 19:58:02 UTC".
        /// </summary>
        private static DateTime? ParseDate( string text, string phrase ) {
            // Only the first two space-separated words after the phrase are parsed, in invariant
            // culture. Later words such as the zone are ignored, and a mismatch gives null.
            string[] parts = text.Substring( text.IndexOf( phrase, StringComparison.OrdinalIgnoreCase ) + phrase.Length )
                .Split( new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
            DateTime date;
            if ( parts.Length >= 2 && DateTime.TryParseExact( parts[0] + " " + parts[1], "dd-MMM-yyyy HH:mm:ss",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out date ))
                return date;
            return null;
        }
    }
}
