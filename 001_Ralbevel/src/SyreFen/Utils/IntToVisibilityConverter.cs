/*
 * Turns a bound value into a Visibility. With no converter parameter, null or an integer zero
 * gives Collapsed and anything else gives Visible. A parameter has the form
 * "condition;trueResult;falseResult". The condition is a format string in which {0} is replaced by
 * the value and then evaluated as a DataTable expression. True selects the second part and false
 * selects the third, with Visible and Collapsed as the defaults.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SyreFen.Utils
{
  public class IntToVisibilityConverter : IValueConverter
  {

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (parameter != null)
      {
        // Evaluate Conditions to decide Visibility.Visible or Visibility.Hidden. i.e.: value.HasValue ? Visibility.Visible : Visibility.Collapsed
        DataTable dt = new DataTable();
        if (dt != null)
        {
          bool check = false;

          string[] conditions = parameter.ToString().Split(';');

          try
          {
            // Example: with parameter "{0} > 2;Visible;Hidden", the value 5 gives "5 > 2", which
            // Compute evaluates to True and returns Visible. The value 1 gives Hidden.
            string formatString = string.Format(conditions[0], value);
            // An invalid expression, or a result that isn't a boolean, leaves check false, so the
            // false branch is used.
            bool.TryParse(dt.Compute(formatString, "").ToString(), out check);
          }
          catch (Exception)
          {
            check = false;
          }

          if (check)
          {
            if (conditions.Length > 1)
            {
              // Matching on the ending accepts both "Visible" and "Visibility.Visible". Any other
              // text throws.
              if (conditions[1].EndsWith("Visible"))
              {
                return Visibility.Visible;
              }
              else if (conditions[1].EndsWith("Collapsed"))
              {
                return Visibility.Collapsed;
              }
              else if (conditions[1].EndsWith("Hidden"))
              {
                return Visibility.Hidden;
              }
              else
              {
                throw new ArgumentOutOfRangeException("Visibility");
              }
            }

            return Visibility.Visible;
          }
          else
          {
            if (conditions.Length > 2)
            {
              if (conditions[2].EndsWith("Visible"))
              {
                return Visibility.Visible;
              }
              else if (conditions[2].EndsWith("Collapsed"))
              {
                return Visibility.Collapsed;
              }
              else if (conditions[2].EndsWith("Hidden"))
              {
                return Visibility.Hidden;
              }
              else
              {
                throw new ArgumentOutOfRangeException("Visibility");
              }
            }

            return Visibility.Collapsed;
          }
        }
        else
        {
          if (value == null || int.Parse(value.ToString()) == 0)
          {
            return Visibility.Collapsed;
          }
          return Visibility.Visible;
        }
      }

      // just evaluate the value.
      if (value == null || int.Parse(value.ToString()) == 0)
      {
        return Visibility.Collapsed;
      }
      return Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // One-way only; binding back from the target throws.
      throw new NotImplementedException();
    }
  }
}
