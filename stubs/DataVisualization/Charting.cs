// Stand-in for the WPF Toolkit's charting library (assembly System.Windows.Controls.DataVisualization.Toolkit),
// which NuGet does not serve here. It holds only the chart, series and axis members that Graph uses and draws
// no chart: it lays out the axes' titles and the series' title with its points as text.
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting {
    public enum AxisOrientation {
        X,
        Y
    }

    public class Axis : ContentControl {
        public AxisOrientation Orientation { get; set; }

        public object Title {
            get { return Content; }
            set { Content = value; }
        }
    }

    public class CategoryAxis : Axis {
    }

    public class LinearAxis : Axis {
    }

    /// <summary>
    /// Lists its points, one "independent: dependent" line each, under its title.
    /// </summary>
    public class LineSeries : ItemsControl {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register( "Title", typeof( object ), typeof( LineSeries ));

        public string IndependentValuePath { get; set; }
        public string DependentValuePath { get; set; }

        public object Title {
            get { return GetValue( TitleProperty ); }
            set { SetValue( TitleProperty, value ); }
        }

        protected override void OnInitialized( EventArgs e ) {
            base.OnInitialized( e );
            FrameworkElementFactory text = new FrameworkElementFactory( typeof( TextBlock ));
            MultiBinding point = new MultiBinding { StringFormat = "{0}: {1}" };
            point.Bindings.Add( new Binding( IndependentValuePath ));
            point.Bindings.Add( new Binding( DependentValuePath ));
            text.SetBinding( TextBlock.TextProperty, point );
            ItemTemplate = new DataTemplate { VisualTree = text };
        }
    }

    /// <summary>
    /// Shows its axes, then each series under its title, one under the other.
    /// </summary>
    [ContentProperty( "Series" )]
    public class Chart : ContentControl {
        public Collection<Axis> Axes { get; } = new Collection<Axis>();
        public Collection<LineSeries> Series { get; } = new Collection<LineSeries>();

        protected override void OnInitialized( EventArgs e ) {
            base.OnInitialized( e );
            StackPanel panel = new StackPanel();
            foreach ( Axis axis in Axes )
                panel.Children.Add( axis );
            foreach ( LineSeries series in Series ) {
                TextBlock title = new TextBlock { FontWeight = FontWeights.Bold };
                title.SetBinding( TextBlock.TextProperty, new Binding( "Title" ) { Source = series } );
                panel.Children.Add( title );
                panel.Children.Add( series );
            }
            Content = new ScrollViewer { Content = panel };
        }
    }
}
