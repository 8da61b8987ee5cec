using System;
using System.Windows;

namespace SyreFen.Utils
{
    /// <summary>
    /// A resource that holds one bindable value (e.g. HeaderLogoSize).
    /// </summary>
    public class BindableValueHolder : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(BindableValueHolder));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }

    public static class MathHelpers
    {
        /// <summary>
        /// The value moved to the nearest tick (counted from min) and kept within min..max.
        /// </summary>
        public static double ValueInTickFrequencyAndRange(double value, double min, double max, double tickFrequency)
        {
            if (tickFrequency > 0)
                value = min + Math.Round((value - min) / tickFrequency) * tickFrequency;
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
