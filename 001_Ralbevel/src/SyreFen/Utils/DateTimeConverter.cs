using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace SyreFen.Utils
{
  /// <summary>
  /// Formats a TimeSpan or DateTime with the format passed as the converter parameter, "HH:mm" by
  /// default.
  /// </summary>
  public class DateTimeConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string strParameter = @"HH:mm";
      string strResultValue = "";

      // set the formatting if any was set in the xaml
      if (parameter != null)
      {
        // A parameter that is not a string becomes null and causes an exception at the Replace
        // below.
        strParameter = parameter as string;
      }

      // cope with the formatting G12n for fractions of a second
      string formatTimeSpan = strParameter.Replace(@",fff", @"fff").Replace(@"fff", @",fff");

      // A null value throws here; any type other than TimeSpan or DateTime throws
      // InvalidCastException.
      if (value.GetType() == typeof(TimeSpan))
      {
        try
        {
          // Formatted as the time of day it spans, so the DateTime format parameter applies.
          strResultValue = new DateTime(((TimeSpan)value).Ticks).ToString(formatTimeSpan);
        }
        catch (Exception ex)
        {
          Trace.WriteLine(ex);
          throw;
        }
      }      
      else if (value.GetType() == typeof(DateTime))
      {
        strResultValue = ((DateTime)value).ToString(formatTimeSpan);
      }
      else
      {
        throw new InvalidCastException();
      }      

      return strResultValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string parameterString = @"HH:mm";
      if (parameter != null)
      {
        parameterString = parameter as string;
      }

      string formatTimeSpan = parameterString.Replace(@",fff", @"fff").Replace(@"fff", @",fff");
      
      // Types are compared by GUID, which is the same for equal types.
      if (targetType.GUID == typeof(TimeSpan).GUID)
      {
        TimeSpan resultTimeSpan;
        DateTime resultDateTime;
        // The result of this parse is never used; the value actually comes from TimeSpan.TryParse.
        DateTime.TryParseExact(value.ToString(), formatTimeSpan, culture, DateTimeStyles.AssumeLocal, out resultDateTime);

        if (TimeSpan.TryParse(value.ToString(), out resultTimeSpan))
        {
          // if it's bigger it's greater than 24 h and thus invalid -> return zero
          if (resultTimeSpan >= TimeSpan.FromDays(1))
            return TimeSpan.Zero;

          return resultTimeSpan;
        }
        return TimeSpan.Zero;
      }
      if (targetType.GUID == typeof(DateTime).GUID)
      {
        DateTime dt;

        if (DateTime.TryParse(value.ToString(), out dt))
        {
          return dt;
        }
        return default(DateTime);
      }

      return 0;
    }

    #endregion
  }
}
