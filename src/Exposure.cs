namespace ACPLogAnalyzer {
    class Exposure {
        public Exposure( double duration, string filter, int bin ) {
            Duration = duration;
            Filter = filter;
            Bin = bin;
        }

        /// <summary>
        /// Seconds.
        /// </summary>
        public double Duration { get; private set; }
        public string Filter { get; private set; }
        public int Bin { get; private set; }
    }

    /// <summary>
    /// How many exposures of one duration, filter and binning a target has.
    /// </summary>
    class ExposureSummary {
        public ExposureSummary( Exposure exposure ) {
            Exposure = exposure;
        }

        public Exposure Exposure { get; private set; }
        public int Count { get; set; }
    }
}
