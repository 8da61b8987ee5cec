using System;
using System.Windows.Markup;
using System.Windows.Data;
using System.Threading;

namespace Ralbevel.Localization {
    public class CurrentUICultureExtension : MarkupExtension {
        public CurrentUICultureExtension() {
        }

        /// <summary>
        /// Builds a Binding with path "Value" whose source is the thread's current UI culture at
        /// evaluation time, and returns the result that Binding provides.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
           return new Binding( "Value" ) {
               Source = Thread.CurrentThread.CurrentUICulture
           }.ProvideValue( serviceProvider );
        }
    }
}
