/*
 * Key binding with a bindable CommandBinding property. Its change callback copies each new value
 * into the inherited Command, so the key gesture runs whatever command is bound.
 */
using System.Windows;
using System.Windows.Input;

namespace SyreFen.Mvvm.Commanding
{
    public class RelayKeyBinding : KeyBinding
    {
        public static readonly DependencyProperty CommandBindingProperty =
            DependencyProperty.Register("CommandBinding", typeof(ICommand), typeof(RelayKeyBinding),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnCommandBindingChanged)));


        public ICommand CommandBinding
        {
            get
            {
                return (ICommand)GetValue(CommandBindingProperty);
            }
            set
            {
                SetValue(CommandBindingProperty, value);
            }
        }

        /// <summary>
        /// A null new value clears Command.
        /// </summary>
        static void OnCommandBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((RelayKeyBinding)d).Command = (ICommand)e.NewValue;
    }
}
