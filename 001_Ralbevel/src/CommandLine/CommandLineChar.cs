/*
 * Classifies each character of a command line for a parser splitting it into arguments, switches
 * and values. Characters form a doubly linked list through Previous and Next, which are set from
 * outside. Quoting state is derived by walking back through Previous and is cached per node, so
 * the links must be complete before the first query.
 */
namespace CommandLine
{
    using System;
    using System.Linq;

    internal class CommandLineChar
    {
        public char Value { get; private set; }
        private readonly char separator;
        public CommandLineChar Previous { get; set; }
        public CommandLineChar Next { get; set; }
        private readonly char[] switchPrefixes;
        /// <summary>
        /// Cached on first read, so later changes to the links do not alter it.
        /// </summary>
        private readonly Lazy<bool> isQuoted;

        public CommandLineChar(char character, char separatorChar = '=', char[] switchPrefixChars = null)
        {
            this.Value = character;
            this.separator = separatorChar;

            this.isQuoted = new Lazy<bool>(ComputeIsQuoted);

            // Given prefix characters replace the defaults '/' and '-' instead of adding to them.
            this.switchPrefixes = new char[] { '/', '-' };
            if (switchPrefixChars != null)
            {
                this.switchPrefixes = switchPrefixChars;
            }
        }

        private bool IsQuoted()
        {
            return this.isQuoted.Value;
        }

        /// <summary>
        /// The first character is never quoted. A quote that neither escapes nor is escaped flips
        /// its predecessor's state, and any other character inherits it. In a "b c", the opening
        /// quote turns quoting on, so the space before c is no separator.
        /// </summary>
        private bool ComputeIsQuoted()
        {
            if (this.Previous == null)
            {
                return false;
            }

            if (this.Value != '"')
            {
                return this.Previous.IsQuoted();
            }
            else if (this.IsEscapingQuote() == true)
            {
                return this.Previous.IsQuoted();
            }
            else if (this.IsEscapedQuote() == true)
            {
                return this.Previous.IsQuoted();
            }

            return !this.Previous.IsQuoted();
        }

        private bool IsDelimitingQuote()
        {
            if (this.Value == '"' && (this.Previous == null || !this.Previous.IsEscapingQuote()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A quote followed by another quote, unless its predecessor is itself escaping; in x""y
        /// the first quote escapes and the second is literal.
        /// </summary>
        private bool IsEscapingQuote()
        {
            if (this.Value == '"' && this.Previous != null && this.Next != null
                && this.Next.Value == '"' && !this.Previous.IsEscapingQuote())
            {
                return true;
            }

            return false;
        }

        private bool IsEscapedQuote()
        {
            if (this.Previous != null && this.Value == '"' && this.Previous.IsEscapingQuote())
            {
                return true;
            }

            return false;
        }

        public bool IsLiteral()
        {
            return this.IsEscapingQuote() == false && this.IsArgumentSeparator() == false && this.IsDelimitingQuote() == false;
        }

        public bool IsArgumentSeparator()
        {
            if (this.Value == ' ' && this.IsQuoted() == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for the first of a run of unquoted spaces.
        /// </summary>
        public bool IsArgumentEnd()
        {
            if (this.IsArgumentSeparator() && !this.Previous.IsArgumentSeparator())
            {
                return true;
            }

            return false;
        }

        public bool IsSwitchPrefix()
        {
            if (this.switchPrefixes.Any(c => c == this.Value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches the configured separator, '=' by default, only outside quotes.
        /// </summary>
        public bool IsValueSeparator()
        {
            if (this.Value == this.separator && this.IsQuoted() == false)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }
    }
}
