/*
 * Attribute that gives the name under which ViewModelLocator creates and stores an instance of the
 * marked type.
 */
using System;

namespace Ralbevel.Mvvm
{
    public class LocatorAttribute : Attribute
    {
        private string _name;
        public string Name { get => _name; set => _name = value; }

        public LocatorAttribute(string name)
        {
            Name = name;
        }
    }
}
