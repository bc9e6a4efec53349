/*
 * Connects a ScaleBindingInfo to a gauge and keeps it fed with that gauge's data context. Setting
 * BindingInfo makes the gauge the info's Owner and binds ContextBridge to the gauge's DataContext.
 * Each change of ContextBridge is then copied into the info's OuterContext.
 */
using System;
using System.Linq;
using Infragistics.Controls.Charts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WpfApplication1.Views.Gauges
{
  public class ScaleBinder : DependencyObject
  {
    /// <summary>
    /// Matched by exact type, so a subclass of either gauge is ignored by OnBindingInfoChanged.
    /// </summary>
    private static Type[] GaugeTypes = new Type[] { typeof(XamLinearGauge), typeof(XamRadialGauge) };
    public static void SetBindingInfo(DependencyObject target, ScaleBindingInfo info)
    {

      target.SetValue(BindingInfoProperty, info);
    }

    public static ScaleBindingInfo GetBindingInfo(DependencyObject target)
    {
      return (ScaleBindingInfo)target.GetValue(BindingInfoProperty);
    }

    public static void SetContextBridge(DependencyObject target, object context)
    {
      target.SetValue(ContextBridgeProperty, context);
    }

    public static object GetContextBridge(DependencyObject target)
    {
      return target.GetValue(ContextBridgeProperty);
    }
    /// <summary>
    /// Declared before ContextBridgeProperty because static initializers run in text order; placed
    /// after it, the metadata would get a null callback.
    /// </summary>
    private static PropertyChangedCallback OnContextBridgeChanged = (o, e) =>
    {
      var s = ScaleBinder.GetBindingInfo(o);
      if (s != null)
        s.OuterContext = e.NewValue;
    };
    public static DependencyProperty ContextBridgeProperty =
        DependencyProperty.RegisterAttached("ContextBridge", typeof(object), typeof(ScaleBinder),
        new PropertyMetadata(null, OnContextBridgeChanged));
    private static PropertyChangedCallback OnBindingInfoChanged = (o, e) =>
    {
      if (GaugeTypes.Contains(o.GetType()))
      {
        // The property already holds the new value here, so s is the incoming info; clearing its
        // Owner makes the assignment below a real change that raises its callback.
        var s = ScaleBinder.GetBindingInfo(o);
        if (s != null && s.Owner != null)
          s.Owner = null;
        if (e.NewValue != null)
        {
          Control c = o as Control;
          // A Binding with no path takes the gauge's own DataContext, so ContextBridge follows it
          // and each new value reaches the attached info.
          c.SetBinding(ScaleBinder.ContextBridgeProperty, new Binding());
          (e.NewValue as ScaleBindingInfo).Owner = c;
          if (GetContextBridge(o) != null)
            (e.NewValue as ScaleBindingInfo).OuterContext = GetContextBridge(o);
        }
      }
    };
    
    public static DependencyProperty BindingInfoProperty = DependencyProperty.RegisterAttached("BindingInfo", typeof(ScaleBindingInfo), typeof(ScaleBinder),
      new PropertyMetadata(null, OnBindingInfoChanged));
  }
}
