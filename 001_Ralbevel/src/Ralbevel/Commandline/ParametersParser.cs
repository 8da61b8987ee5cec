/*
 * Reads the whole command line into a parameter list once, in the constructor, and answers every
 * key lookup from that list. When a key repeats, only its first occurrence is ever found. Key
 * matching is ordinal, and case is ignored unless caseSensitive is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbevel.Commandline
{
    /// <summary>
    /// Splits a command line (null: this process's command line) into parameters and finds them by
    /// key.
    /// </summary>
    public class ParametersParser
    {
        private readonly List<Parameter> parameters;
        private readonly StringComparison comparison;

        public ParametersParser(string commandLine, bool caseSensitive, char equalsSign)
        {
            parameters = new ArgumentParsing.ParameterReader(commandLine ?? Environment.CommandLine, equalsSign).ReadParameters().ToList();
            comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        }

        public Parameter GetFirstParameterOrDefault(string key)
        {
            return parameters.FirstOrDefault(p => string.Equals(p.Key, key, comparison));
        }

        public bool HasKey(string key)
        {
            return GetFirstParameterOrDefault(key) != null;
        }

        public bool HasKeyAndValue(string key)
        {
            Parameter p = GetFirstParameterOrDefault(key);
            // A key given with an empty value counts as present for HasKey but not here.
            return p != null && !string.IsNullOrEmpty(p.Value);
        }
    }
}
