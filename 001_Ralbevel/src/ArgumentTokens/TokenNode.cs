/*
 * Classifies one command-line character as plain text, an unquoted space, a quote mark, a
 * delimiter or an unquoted equals sign. Quote state is found by walking the previous links back
 * toward the first character, and each node caches its own answer.
 */
using System;
using System.Linq;

namespace ArgumentTokens
{
    internal class TokenNode
    {
        private readonly char equalsSign; private readonly char[] delimiters;
        private TokenNode previous; private TokenNode next;
        private char charValue; private readonly Lazy<bool> isInQuotes;

        /// <summary>
        /// Without explicit delimiters, '/' and '-' are the delimiters. Quote state is computed on
        /// first use, after the caller has linked previous and next.
        /// </summary>
        public TokenNode(char character, char equalsChar = '=', char[] delimiterChars = null)
        {
            if (delimiterChars == null) { delimiters = new[] { '/', '-' }; }
            else { delimiters = delimiterChars; }
            equalsSign = equalsChar; Value = character; isInQuotes = new Lazy<bool>(() =>
            {
                // A node takes its predecessor's state, and only a lone quote mark flips it. The
                // first node is never in quotes. In a "b c" d the space after b is quoted.
                if (GetPrevious() == null) { return false; } if (Value != '"') { return GetPrevious().IsInQuotes(); }
                else if (IsEscapeQuote() || IsEscapedQuote()) { return GetPrevious().IsInQuotes(); } else { return !GetPrevious().IsInQuotes(); }
            });
        }

        public TokenNode GetPrevious() { return previous; } public void SetPrevious(TokenNode node) { previous = node; }
        public TokenNode GetNext() { return next; } public void SetNext(TokenNode node) { next = node; }
        public char Value { get { return charValue; } private set { charValue = value; } }

        private bool IsInQuotes() { return isInQuotes.Value; }
        private bool IsQuoteMark() { if (Value != '"') { return false; } if (GetPrevious() == null) { return true; } return !GetPrevious().IsEscapeQuote(); }
        /// <summary>
        /// A quote is an escape quote when another quote follows it. The check on the previous node
        /// makes pairs alternate, so in """" the first and third quotes are escape quotes and the
        /// second and fourth are escaped quotes.
        /// </summary>
        private bool IsEscapeQuote() { if (GetPrevious() == null || GetNext() == null || Value != '"' || GetNext().Value != '"') { return false; } return !GetPrevious().IsEscapeQuote(); }
        private bool IsEscapedQuote() { if (GetPrevious() == null || Value != '"') { return false; } return GetPrevious().IsEscapeQuote(); }

        public bool IsPlainChar() { return !IsEscapeQuote() && !IsSpace() && !IsQuoteMark(); }
        public bool IsSpace() { return Value == ' ' && !IsInQuotes(); }
        /// <summary>
        /// Needs a previous node; trimmed input keeps the first node from being a space.
        /// </summary>
        public bool IsFirstSpace() { return IsSpace() && !GetPrevious().IsSpace(); }
        public bool IsDelimiter() { return delimiters.Any(c => c == Value); }
        public bool IsEqualsSign() { return Value == equalsSign && !IsInQuotes(); }
        public override string ToString() { return Value.ToString(); }
    }
}
