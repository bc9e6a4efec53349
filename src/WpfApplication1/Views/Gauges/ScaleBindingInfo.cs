/*
 * Turns each item of a bound collection into a default radial gauge scale on the owning gauge.
 * When the owner changes, the ItemsSource is replaced, or an observable source reports a change,
 * the gauge's scales are cleared and one scale with a needle and a label group is added per item.
 * The gauge is rebuilt rather than patched. The info's own DataContext is bound to OuterContext,
 * so bindings set on it resolve against the owning gauge's context.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Controls.Charts;
using System.Windows.Markup;

namespace WpfApplication1.Views.Gauges
{
  public class ScaleBindingInfo : FrameworkElement
  {
    /// <summary>
    /// Forwards to the instance method; like the other callback fields, it must come before the
    /// Register call that uses it, since static initializers run in text order.
    /// </summary>
    private static PropertyChangedCallback OnOwnerPropertyChanged = (o, e) => { (o as ScaleBindingInfo).OnOwnerChanged(e); };

    public Control Owner
    {
      get
      {
        return (Control)GetValue(OwnerProperty);
      }
      set
      {
        SetValue(OwnerProperty, value);
      }
    }
    public static DependencyProperty OwnerProperty =
      DependencyProperty.Register("Owner", typeof(Control), typeof(ScaleBindingInfo),
      new PropertyMetadata(null, OnOwnerPropertyChanged));

    #region ItemsSource

    private static PropertyChangedCallback OnItemsSourcePropertyChanged = (o, e) => { (o as ScaleBindingInfo).OnItemsSourceChanged(e); };
    public static DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ScaleBindingInfo),
        new PropertyMetadata(null, OnItemsSourcePropertyChanged));
    public IEnumerable ItemsSource
    {
      get { return (IEnumerable)GetValue(ItemsSourceProperty); }
      set { SetValue(ItemsSourceProperty, value); }
    }
    /// <summary>
    /// Subscriptions move from the old source to the new one. With no Owner yet, Clear and AddItem
    /// do nothing, and the items are built later by OnOwnerChanged.
    /// </summary>
    protected void OnItemsSourceChanged(DependencyPropertyChangedEventArgs e)
    {
      Clear();
      if (e.OldValue != null)
        UnRegCollection(e.OldValue as IEnumerable);
      if (e.NewValue != null)
      {
        RegCollection(e.NewValue as IEnumerable);
        UpdateFromCollection(e.NewValue as IEnumerable);
      }
    }
    #endregion
        
    public object OuterContext
    {
      get
      {
        return GetValue(OuterContextProperty);
      }
      set
      {
        SetValue(OuterContextProperty, value);
      }
    }
    private static PropertyChangedCallback OnOuterContextPropertyChanged = (o, e) => { };
    public static DependencyProperty OuterContextProperty =
      DependencyProperty.Register("OuterContext", typeof(object), typeof(ScaleBindingInfo),
      new PropertyMetadata(null, OnOuterContextPropertyChanged));

    /// <summary>
    /// Runs when a gauge takes or drops this info. Binding DataContext to OuterContext lets
    /// bindings on this object, such as one on ItemsSource, resolve against the gauge's context.
    /// The scales are then rebuilt from the current ItemsSource.
    /// </summary>
    private void OnOwnerChanged(DependencyPropertyChangedEventArgs e)
    {
      SetBinding(DataContextProperty, new Binding("OuterContext") { Source = this });
      Clear();
      UpdateFromCollection(ItemsSource);
    }

    /// <summary>
    /// Only a XamRadialGauge owner has its scales removed; any other owner is left unchanged.
    /// </summary>
    private void Clear()
    {
      if (Owner == null)
        return;
      (Owner as XamRadialGauge)?.Scales.Clear();
    }
    private void UpdateFromCollection(IEnumerable collection)
    {
      if (collection == null)
        return;
      else
        foreach (object item in collection)
        {
          AddItem(item);
        }
    }

    /// <summary>
    /// Adds one scale running from 0 to 140, with labels every 20 and a needle at 33. It is called
    /// once per item, so three items give three identical scales.
    /// </summary>
    public static void AddGaugeElements(XamRadialGauge gauge)
    {
      var scale = new RadialGaugeScale() { StartValue = 0, EndValue = 140};
      var labelGroup = new RadialGaugeLabelGroup() { Interval = 20 };
      var needle = new RadialGaugeNeedle() { Value = 33 };
      gauge.Scales.Add(scale);
      scale.Needles.Add(needle);
      scale.LabelGroups.Add(labelGroup);
    }
    
    /// <summary>
    /// The item's content is ignored; only its presence counts, and only a radial gauge owner
    /// receives elements.
    /// </summary>
    private void AddItem(object item)
    {
      if (Owner is XamRadialGauge gauge)
        AddGaugeElements(gauge);
    }
    private void RegCollection(IEnumerable collection)
    {
      if (collection is INotifyCollectionChanged)
      {
        (collection as INotifyCollectionChanged).CollectionChanged += ScaleBindingInfo_CollectionChanged;
      }
    }
    private void UnRegCollection(IEnumerable collection)
    {
      if (collection is INotifyCollectionChanged)
      {
        (collection as INotifyCollectionChanged).CollectionChanged -= ScaleBindingInfo_CollectionChanged;
      }
    }
    /// <summary>
    /// Any add, remove, move or reset clears every scale and rebuilds from the whole ItemsSource,
    /// not only from the changed items.
    /// </summary>
    private void ScaleBindingInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      if (Owner == null)
        return;
      Clear();
      UpdateFromCollection(ItemsSource);
    }
  }
    

  /// <summary>
  /// Stores an item, an outer context and an owner as dependency properties; their change callbacks
  /// are empty, so setting them only stores the value.
  /// </summary>
  public class ScaleDataContext : DependencyObject
  {
    public object Item
    {
      get
      {
        return GetValue(ItemProperty);
      }
      set
      {
        SetValue(ItemProperty, value);
      }
    }
    private static PropertyChangedCallback OnItemChanged = (o, e) =>
    {
    };
    public static DependencyProperty ItemProperty =
        DependencyProperty.Register("Item", typeof(object), typeof(ScaleDataContext),
        new PropertyMetadata(null, OnItemChanged));

    public object OuterContext
    {
      get
      {
        return GetValue(OuterContextProperty);
      }
      set
      {
        SetValue(OuterContextProperty, value);
      }
    }
    private static PropertyChangedCallback OnOuterContextChanged = (o, e) =>
    {
    };
    public static DependencyProperty OuterContextProperty =
        DependencyProperty.Register("OuterContext", typeof(object), typeof(ScaleDataContext),
        new PropertyMetadata(null, OnOuterContextChanged));

    public Control Owner
    {
      get
      {
        return (Control)GetValue(OwnerProperty);
      }
      set
      {
        SetValue(OwnerProperty, value);
      }
    }
    private static PropertyChangedCallback OnOwnerChanged = (o, e) =>
    {
    };
    public static DependencyProperty OwnerProperty =
        DependencyProperty.Register("Owner", typeof(object), typeof(ScaleDataContext),
        new PropertyMetadata(null, OnOwnerChanged));
  }
}
