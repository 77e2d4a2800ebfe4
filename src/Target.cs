/*
 * Holds one target's counters, exposure summaries, events and autofocus times as Log.ParseLog
 * fills them in. Totals and averages are worked out anew each time a property is read. Each
 * average of event values covers the events of one type in Events and is 0 when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ACPLogAnalyzer {
    /// <summary>
    /// A target of a log with what was measured while it was the current one. Each average is
    /// 0 (or TimeSpan.Zero) when the target has no measurement of that kind.
    /// </summary>
    class Target {
        public Target( string name ) {
            Name = name;
            ExposureSummaryList = new List<ExposureSummary>();
            Events = new List<LogEvent>();
            AutoFocusTimes = new List<double>();
        }

        public string Name { get; private set; }
        public List<ExposureSummary> ExposureSummaryList { get; private set; }
        public List<LogEvent> Events { get; private set; }
        public List<double> AutoFocusTimes { get; private set; }
        public int SuccessfulAutoFocus { get; set; }
        public int UnsuccessfulAutoFocus { get; set; }
        public int SuccessfulPlateSolves { get; set; }
        public int UnsuccessfulPlateSolves { get; set; }
        public int GuidingFailures { get; set; }
        public int ScriptErrors { get; set; }
        public int ScriptAborts { get; set; }

        /// <summary>
        /// Both totals come from the summaries: 2 x 300 s plus 1 x 120 s gives 3 exposures and 720
        /// s.
        /// </summary>
        public int NumberOfExposures { get { return ExposureSummaryList.Sum( s => s.Count ); } }
        public double TotalImagingTime { get { return ExposureSummaryList.Sum( s => s.Count * s.Exposure.Duration ); } }
        /// <summary>
        /// Rounded to two places, so FWHM values 2.4, 2.6 and 3.0 give 2.67.
        /// </summary>
        public double AvgFWHM { get { return Math.Round( Average( LogEventType.FWHM ), 2 ); } }
        public double AvgPointingErrorObjectSlew { get { return Math.Round( Average( LogEventType.PointingErrorObjectSlew ), 2 ); } }
        public double AvgPointingErrorCenterSlew { get { return Math.Round( Average( LogEventType.PointingErrorCenterSlew ), 2 ); } }
        /// <summary>
        /// Whole seconds, using Math.Round's default to-even rule at .5; no recorded times gives 0.
        /// </summary>
        public int AvgAutoFocusTime { get { return AutoFocusTimes.Count == 0 ? 0 : (int)Math.Round( AutoFocusTimes.Average() ); } }
        public TimeSpan AvgGuiderStartUpTime { get { return TimeSpan.FromSeconds( Average( LogEventType.GuiderStartUp )); } }
        public TimeSpan AvgGuiderSettleTime { get { return TimeSpan.FromSeconds( Average( LogEventType.GuiderSettle )); } }
        public TimeSpan AvgFilterChangeTime { get { return TimeSpan.FromSeconds( Average( LogEventType.FilterChange )); } }
        public TimeSpan AvgSlewTime { get { return TimeSpan.FromSeconds( Average( LogEventType.Slew )); } }
        public TimeSpan AvgPlateSolveTime { get { return TimeSpan.FromSeconds( Average( LogEventType.PointingExpAndPlateSolve )); } }

        /// <summary>
        /// Counts the exposure under the summary of the same duration, filter and binning, or
        /// under a new summary at the end of the list.
        /// </summary>
        public void AddExposure( Exposure exposure ) {
            // Duration is compared exactly and the filter by ordinal string equality, so an empty
            // filter is a kind of its own. Summaries stay in order of first appearance.
            ExposureSummary summary = ExposureSummaryList.FirstOrDefault( s => s.Exposure.Duration == exposure.Duration &&
                s.Exposure.Filter == exposure.Filter && s.Exposure.Bin == exposure.Bin );
            if ( summary == null ) {
                summary = new ExposureSummary( exposure );
                ExposureSummaryList.Add( summary );
            }
            summary.Count++;
        }

        private double Average( LogEventType eventType ) {
            // The cast unboxes Data, so every event's Data must be a boxed double, as Log creates
            // them.
            List<double> values = Events.Where( le => le.EventType == eventType ).Select( le => (double)le.Data ).ToList();
            return values.Count == 0 ? 0 : values.Average();
        }
    }
}
