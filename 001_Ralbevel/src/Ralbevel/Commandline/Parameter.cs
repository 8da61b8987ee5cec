/*
 * Wraps one argument's token nodes and exposes its full text, a filtered text, and a key/value
 * split at the first node for which IsEqualsSign() is true. Key and Value drop every node for
 * which IsPlainChar() is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbevel.Commandline
{
    public class Parameter
    {
        public Int32 Index { get; private set; }
        
        private readonly IEnumerable<ArgumentTokens.TokenNode> _param;

        internal Parameter(IEnumerable<ArgumentTokens.TokenNode> charContexts, int index)
        {
            Index = index;
            _param = charContexts;
        }

        public override String ToString() => this.Brutto;

        public String Brutto => new String(_param.Select(c => c.Value).ToArray());

        /// <summary>
        /// Same nodes as Brutto, keeping only those for which IsPlainChar() is true.
        /// </summary>
        public String Netto => new String(_param.Where(c => c.IsPlainChar()).Select(c => c.Value).ToArray());

        /// <summary>
        /// Without a separator the whole Netto is the key. With nodes "a=b", where '=' is the
        /// separator, Key is "a" and Value is "b".
        /// </summary>
        public String Key => !this.HasValue ? Netto : new String(_param.Take(_separatorIndex).Where(c => c.IsPlainChar()).Select(v => v.Value).ToArray());

        public Boolean HasValue => _separatorIndex > -1;

        /// <summary>
        /// Null, not empty, when there is no separator.
        /// </summary>
        public String Value => !this.HasValue ? null : new String(_param.Skip(_separatorIndex + 1).Where(c => c.IsPlainChar()).Select(v => v.Value).ToArray());

        /// <summary>
        /// Recomputed on every access by scanning from the first node. Returns the first matching
        /// index, or -1.
        /// </summary>
        private Int32 _separatorIndex
        {
            get
            {
                for (int i = 0; i < _param.Count(); i++)
                {
                    if (_param.ElementAt(i).IsEqualsSign()) return i;
                }

                return -1;
            }
        }
    }
}
