/*
 * Keeps named object instances for view models to look up. On construction and on Reset, it scans
 * every type of every assembly loaded in the current domain and creates one instance per
 * LocatorAttribute name. Register adds further instances. GetInstance and the indexer return null
 * for unknown names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ralbevel.Mvvm
{
    public class ViewModelLocator : ILocator
    {
        private Dictionary<string, object> _instances;

        public ViewModelLocator()
        {
            _instances = new Dictionary<string, object>();

            try
            {
                // Failures while loading types or while constructing an attributed type propagate
                // out of the constructor.
                RegisterAttributedTypes();
            }
            catch (Exception ex)
            {
                if (ex is ReflectionTypeLoadException)
                {
                    var loaderExceptions = (ex as ReflectionTypeLoadException).LoaderExceptions;
                }
                throw ex;
            }
        }

        /// <summary>
        /// Register an instance of the object used within the ViewModels. Do not register other ViewModel instances like that!!!
        /// </summary>
        /// <param name="name"></param>
        /// <param name="instance"></param>
        public void Register(string name, object instance)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (!_instances.ContainsKey(name))
            {
                _instances.Add(name, instance);
            }
            else
            {
                // A duplicate name is an error here, including a name that the attribute scan
                // already filled.
                throw new Exception(string.Format("'{0}' key already registered", name));
            }
        }
        public object GetInstance(string name)
        {
            // A null name makes ContainsKey throw rather than returning null.
            if (_instances.ContainsKey(name))
            {
                return _instances[name];
            }
            else
            {
                return null;
            }
        }

        public object this[string name]
        {
            get
            {
                return GetInstance(name);
            }
        }

        public void Reset()
        {
            // Instances added through Register are dropped, and attributed types get new
            // instances.
            _instances.Clear();
            RegisterAttributedTypes();
        }

        private void RegisterAttributedTypes()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var type in assembly.GetTypes())
                {
                    foreach (var attribute in type.GetCustomAttributes(true))
                    {
                        LocatorAttribute locatorAttribute = attribute as LocatorAttribute;
                        if (locatorAttribute != null)
                        {
                            // When two types share a name, the first one found in assembly and
                            // type order wins, and later ones are skipped without notice.
                            if (!_instances.ContainsKey(locatorAttribute.Name))
                            {
                                // Requires a parameterless constructor on the attributed type;
                                // otherwise Activator throws.
                                var instance = Activator.CreateInstance(type);
                                _instances.Add(locatorAttribute.Name, instance);
                            }
                        }
                    }
                }
            }
        }
    }
}
