// Plain stand-in for Infragistics' XamGauge v11.1 (a commercial assembly that no registry
// serves), written from this project's calls alone. A gauge is a renderer: this one draws
// nothing, it holds the scales, needles and label groups it is given.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
  public class XamRadialGauge : Control
  {
    public Collection<RadialGaugeScale> Scales { get; } = new Collection<RadialGaugeScale>();
  }

  public class XamLinearGauge : Control
  {
  }

  public class RadialGaugeScale
  {
    public double StartValue { get; set; }
    public double EndValue { get; set; }
    public Collection<RadialGaugeNeedle> Needles { get; } = new Collection<RadialGaugeNeedle>();
    public Collection<RadialGaugeLabelGroup> LabelGroups { get; } = new Collection<RadialGaugeLabelGroup>();
  }

  public class RadialGaugeNeedle
  {
    public double Value { get; set; }
  }

  public class RadialGaugeLabelGroup
  {
    public double Interval { get; set; }
  }
}
