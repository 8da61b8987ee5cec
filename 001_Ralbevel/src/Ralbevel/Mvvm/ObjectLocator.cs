/*
 * Holds the process-wide ILocator. By default it is a ViewModelLocator created when the class is
 * first used, and Register can replace it but rejects null.
 */
using System;

namespace Ralbevel.Mvvm
{
    public static class ObjectLocator
    {
        static ILocator _current;

        public static ILocator Current
        {
            get
            {
                return _current;
            }
        }

        public static void Register(ILocator locatorToRegister)
        {
            if (locatorToRegister == null)
            {
                throw new ArgumentNullException("locatorToRegister");
            }

            _current = locatorToRegister;
        }

        static ObjectLocator()
        {
            // Creating the default locator scans the loaded assemblies, so any failure there
            // surfaces as a type initializer exception on first use.
            _current = new ViewModelLocator();
        }
    }
}
