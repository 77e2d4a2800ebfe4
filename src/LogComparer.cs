using System;
using System.Collections.Generic;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Orders logs by start date, earliest first.
    /// </summary>
    class LogComparer : IComparer<Log> {
        public int Compare( Log x, Log y ) {
            return Nullable.Compare( x.StartDate, y.StartDate );
        }
    }

    /// <summary>
    /// Orders logs by start date, latest first.
    /// </summary>
    class LogComparerDesc : IComparer<Log> {
        public int Compare( Log x, Log y ) {
            return Nullable.Compare( y.StartDate, x.StartDate );
        }
    }
}
