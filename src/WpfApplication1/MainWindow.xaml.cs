/*
 * Sets up the main window with a one-item collection as its data context, then fills the gauge
 * named UnboundGauge with a fixed scale by calling AddGaugeElements directly.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using WpfApplication1.Views.Gauges;
using Infragistics.Controls.Charts;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

			this.DataContext = new ObservableCollection<object>() { new object() };

			//Adding gauge elements manually
			ScaleBindingInfo.AddGaugeElements(UnboundGauge);
		}
    }
}
