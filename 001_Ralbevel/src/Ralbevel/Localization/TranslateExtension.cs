using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Markup extension for getting localized (translated) texts in Xaml.
    /// </summary>
    [ContentProperty("ArgumentBindings")]
    public class TranslateExtension : MarkupExtension
    {
        /// <summary>
        /// Created on first read of ArgumentBindings, so a reader never sees null; assigning null
        /// through the setter only resets it to a fresh empty collection on the next read.
        /// </summary>
        private Collection<BindingBase> _argumentBindings;

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        public TranslateExtension()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        public TranslateExtension(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="parameter1">The first format argument as a binding.</param>
        public TranslateExtension(string key, BindingBase parameter1)
        {
            Key = key;
            // Each overload inserts at fixed indexes, so the order the bindings are passed is the
            // order of the format arguments {0}, {1}, and so on.
            ArgumentBindings.Insert(0, parameter1);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="parameter1">The first format argument as a binding.</param>
        /// <param name="parameter2">The second format argument as a binding.</param>
        public TranslateExtension(string key, BindingBase parameter1, BindingBase parameter2)
        {
            Key = key;
            ArgumentBindings.Insert(0, parameter1);
            ArgumentBindings.Insert(1, parameter2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="parameter1">The first format argument as a binding.</param>
        /// <param name="parameter2">The second format argument as a binding.</param>
        /// <param name="parameter3">The third format argument as a binding.</param>
        public TranslateExtension(string key, BindingBase parameter1, BindingBase parameter2, BindingBase parameter3)
        {
            Key = key;
            ArgumentBindings.Insert(0, parameter1);
            ArgumentBindings.Insert(1, parameter2);
            ArgumentBindings.Insert(2, parameter3);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="parameter1">The first format argument as a binding.</param>
        /// <param name="parameter2">The second format argument as a binding.</param>
        /// <param name="parameter3">The third format argument as a binding.</param>
        /// <param name="parameter4">The fourth format argument as a binding.</param>
        public TranslateExtension(string key, BindingBase parameter1, BindingBase parameter2, BindingBase parameter3, BindingBase parameter4)
        {
            Key = key;
            ArgumentBindings.Insert(0, parameter1);
            ArgumentBindings.Insert(1, parameter2);
            ArgumentBindings.Insert(2, parameter3);
            ArgumentBindings.Insert(3, parameter4);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateExtension"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="parameter1">The first format argument as a binding.</param>
        /// <param name="parameter2">The second format argument as a binding.</param>
        /// <param name="parameter3">The third format argument as a binding.</param>
        /// <param name="parameter4">The fourth format argument as a binding.</param>
        /// <param name="parameter5">The fifth parameter.</param>
        public TranslateExtension(string key, BindingBase parameter1, BindingBase parameter2, BindingBase parameter3, BindingBase parameter4, BindingBase parameter5)
        {
            Key = key;
            ArgumentBindings.Insert(0, parameter1);
            ArgumentBindings.Insert(1, parameter2);
            ArgumentBindings.Insert(2, parameter3);
            ArgumentBindings.Insert(3, parameter4);
            ArgumentBindings.Insert(4, parameter5);
        }

        /// <summary>
        /// Gets or sets the key for the translation.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the key as a binding. If you use this use the
        /// property <see cref="KeyConverter"/> to convert the key back into
        /// a string that can be translated.
        /// </summary>
        /// <value>The key binding.</value>
        public Binding KeyBinding { get; set; }

        /// <summary>
        /// Gets or sets the key converter that converts a <see cref="KeyBinding"/>
        /// back into a string with which the translation can be done.
        /// </summary>
        /// <value>The key converter.</value>
        public IMultiValueConverter KeyConverter { get; set; }

        /// <summary>
        /// Gets or sets the key converter parameter.
        /// </summary>
        /// <value>The key converter parameter.</value>
        public object KeyConverterParameter { get; set; }

        /// <summary>
        /// Gets or sets the arguments that are static.
        /// There is no need to use the <see cref="TranslateExtension.ArgumentBindings" />
        /// property if all format arguments are static. Notify bindings
        /// are used automatically if there is a <see cref="KeyBinding"/>
        /// or there are <see cref="ArgumentBindings" />.
        /// The use of this property is obsolete since the introduction
        /// of <see cref="ArgumentBindings" />.
        /// </summary>
        /// <value>The arguments.</value>
        public IEnumerable<object> Arguments { get; set; }

        /// <summary>
        /// Gets or sets the argument bindings.
        /// </summary>
        /// <value>The argument bindings.</value>
        public Collection<BindingBase> ArgumentBindings
        {
            get
            {
                return _argumentBindings ?? (_argumentBindings = new Collection<BindingBase>());
            }
            set
            {
                _argumentBindings = value;
            }
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the
        /// value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Key and KeyBinding are exclusive, and at least one of them is required; the two
            // checks together keep exactly one source for the translation key.
            if (Key != null && KeyBinding != null)
            {
                throw new ArgumentException("The property Key and KeyBinding can not be used together.");
            }

            if (Key == null && KeyBinding == null)
            {
                throw new ArgumentException("The property Key and KeyBinding have both the value null.");
            }

            // Static Arguments travel as the ConverterParameter, while ArgumentBindings become
            // extra child bindings, so mixing them would leave two competing sets of format
            // arguments.
            if (Arguments != null && ArgumentBindings.Any())
            {
                throw new ArgumentException("The property Arguments and ArgumentBindings can not be used together.");
            }

            // The cast assumes the XAML parser always supplies IProvideValueTarget; without it the
            // TargetObject access below fails.
            var provideValueTarget =
                (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));

            // workaround for TemplateBinding on .NET 4.  See http://stackoverflow.com/questions/3201014/wpf-translateextension-and-templatebindings
            // because this is a workaround I did not use built-in .NET methods to check for the type
            if (provideValueTarget.TargetObject.GetType().FullName == "System.Windows.TemplateBindingExpressionConverter")
            {
                return this;
            }

            // With a custom KeyConverter the converter itself must turn the bound key into the
            // text, so the listener binding is only there to trigger a re-run of the converter
            // when the language changes.
            if (KeyBinding != null && !ArgumentBindings.Any() && KeyConverter != null)
            {
                // Bind against a key in an ViewModel and treat this key/value as a translation key
                var translationListener = new BindingTranslationListener();

                // The listener always sits at index 0 of the MultiBinding, so a converter must
                // read the key from index 1.
                var translationListenerBinding = new Binding { Source = translationListener };

                var result =
                    new MultiBinding
                    {
                        Converter = KeyConverter,
                        ConverterParameter = KeyConverterParameter,
                        Bindings =
                        {
                            translationListenerBinding,
                            KeyBinding
                        }
                    }.ProvideValue(serviceProvider);

                // The listener keeps the produced expression so it can force an update of the
                // target later; the "as" cast hands it null if ProvideValue returned something
                // other than a BindingExpressionBase.
                translationListener.SetBinding(result as BindingExpressionBase);

                return result;
            }

            // Reached with a KeyBinding and no converter, or with any ArgumentBindings; a static
            // Key is wrapped in a source binding so both cases share one MultiBinding layout.
            if (KeyBinding != null || ArgumentBindings.Any())
            {
                // Display current static translation but also add a notification
                // if the translated text has changed, so the Xaml label will
                // automagically re-translate.

                var translationListener = new BindingTranslationListener();

                var translationListenerBinding = new Binding { Source = translationListener };

                var multiBinding =
                    new MultiBinding
                    {
                        Converter = new BindingTranslationConverter(),
                        ConverterParameter = Arguments,
                        Bindings =
                        {
                            translationListenerBinding,
                            KeyBinding ?? new Binding { Source = Key }
                        }
                    };

                // Argument bindings are appended after the listener (0) and the key (1), so they
                // occupy indexes 2 and up in the converter's values.
                foreach (var argBinding in ArgumentBindings)
                {
                    multiBinding.Bindings.Add(argBinding);
                }

                var result = multiBinding.ProvideValue(serviceProvider);

                translationListener.SetBinding(result as BindingExpressionBase);

                return result;
            }

            // An empty Key gives no translation and falls through to return null.
            if (!string.IsNullOrEmpty(Key))
            {
                var listener = new KeyTranslationListener(Key, Arguments?.ToArray());

                // Dependency properties and style setters accept a Binding, so they get one that
                // follows the listener's Value when the language changes.
                if ((provideValueTarget.TargetObject is DependencyObject && provideValueTarget.TargetProperty is DependencyProperty) ||
                    provideValueTarget.TargetObject is Setter)
                {
                    var b = new Binding("Value")
                    {
                        Source = listener,
                        Mode = BindingMode.OneWay,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                    };
                    return b.ProvideValue(serviceProvider);
                }

                // When the extension is nested as the Source of a Binding property, the outer
                // binding is pointed at the listener's Value and the listener is returned as its
                // source.
                var binding = provideValueTarget.TargetObject as Binding;
                if (binding != null && provideValueTarget.TargetProperty is System.Reflection.PropertyInfo)
                {
                    binding.Path = new PropertyPath("Value");
                    binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    return listener;
                }

                // Any other target is a plain CLR property that cannot be notified, so it gets the
                // text once, without updates on language change.
                return listener.Value;
            }

            return null;
        }
    }
}
