using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace SyreFen.Utils
{
  /// <summary>
  /// Keeps a slider value on its tick grid and within its range. Bound values are expected in this
  /// order: value, minimum, maximum, tick frequency, the slider, and a TextBox.
  /// </summary>
  public class CoerceValueConverter : IMultiValueConverter
  {
    private Slider _sender;
    private TextBox _textbuddy;
    /// <summary>
    /// Setting the slider value below triggers this converter again; the flag makes that nested
    /// call return the current value.
    /// </summary>
    private bool selfTriggered; // without this, you get nice stack overflows

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // if its our second pass, we skip!
      if (selfTriggered)
      {
        return _sender.Value.ToString();
      }

      // we expect this element order from the binding in from the xaml
      double value , min , max , ticks = 0.0;

      // all this value should be bound, or we do nothing
      if (values[0] == null || values[1] == null || values[2] == null || values[3] == null || !(values[4] is Slider))
      {
        return "0";
      }

      _sender = values[4] as Slider;
      // The TextBox is stored but not used in conversion.
      _textbuddy = values[5] as TextBox ;
      // no values parsable? do nothing
      if (!double.TryParse(values[0].ToString(), out value)
          || !double.TryParse(values[1].ToString(), out min)
          || !double.TryParse(values[2].ToString(), out max)
          || !double.TryParse(values[3].ToString(), out ticks))
      {
        return "0";
      }

      // The flag is cleared only when the setter returns normally.
      selfTriggered = true;
      _sender.Value = MathHelpers.ValueInTickFrequencyAndRange(value, min, max, ticks);
      selfTriggered = false;

      return _sender.Value.ToString();
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      // Results are returned in the same order as the bound sources: value, minimum, maximum,
      // tick frequency.
      object[] result = new object[targetTypes.Count()];

      // we need our slider to compare the values
      result[1] = _sender.Minimum;
      result[2] = _sender.Maximum;
      result[3] = _sender.TickFrequency;

      // our value is a string, so we try to parse it to get the double!
      double newValue;
      if (value != null && double.TryParse(value.ToString(), out newValue))
      {
        result[0] = MathHelpers.ValueInTickFrequencyAndRange(newValue, _sender.Minimum, _sender.Maximum, _sender.TickFrequency);
      }
      else
      {
        result[0] = MathHelpers.ValueInTickFrequencyAndRange(_sender.Value, _sender.Minimum, _sender.Maximum, _sender.TickFrequency);
      }
      return result;
    }
  }
}
