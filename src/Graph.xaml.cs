using System;
using System.Collections.Generic;
using System.Windows;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Interaction logic for Graph.xaml: a line chart of DataSource, each key on the x axis and its
    /// value on the y axis.
    /// </summary>
    public partial class Graph : Window {
        public Graph() {
            InitializeComponent();
        }

        public List<KeyValuePair<string, Object>> DataSource { get; set; }

        /// <summary>
        /// DataSource is a plain list that tells no one of new points, so the series is handed it
        /// again to show the points added since.
        /// </summary>
        public void RefreshData() {
            lineSeries.ItemsSource = null;
            lineSeries.ItemsSource = DataSource;
        }
    }
}
