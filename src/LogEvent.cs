using System;

namespace ACPLogAnalyzer {
    enum LogEventType {
        FWHM,
        PointingErrorObjectSlew,
        PointingErrorCenterSlew,
        GuiderStartUp,
        GuiderSettle,
        GuiderFail,
        FilterChange,
        PointingExpAndPlateSolve,
        Slew
    }

    /// <summary>
    /// One measurement of a log. Data is a boxed double: the measured value, or a time in seconds.
    /// </summary>
    class LogEvent {
        public LogEvent( LogEventType eventType, DateTime? startDate, object data, string path, string targetName ) {
            EventType = eventType;
            StartDate = startDate;
            Data = data;
            Path = path;
            TargetName = targetName ?? "";
        }

        public LogEventType EventType { get; private set; }
        public DateTime? StartDate { get; private set; }
        public object Data { get; private set; }
        public string Path { get; private set; }
        public string TargetName { get; private set; }
    }
}
