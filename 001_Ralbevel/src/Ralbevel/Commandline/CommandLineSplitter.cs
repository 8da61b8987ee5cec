/*
 * Splits a trimmed command line into Parameter objects. GetTokens wraps each character in a
 * CharToken linked to the previous token and to a look-ahead token for the next character.
 * GetParameters drops quote and blank tokens and groups the rest, closing a group when a token
 * reports that it ends a parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbevel.Commandline
{
    class CommandLineSplitter
    {
        readonly char separator;
        readonly string text;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandLineSplitter(string commandLine, char separatorChar = '=')
        {
            separator = separatorChar;
            // Trimming keeps leading and trailing whitespace out of the tokens, and a null
            // commandLine throws here.
            text = commandLine.Trim();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        IEnumerable<CharToken> GetTokens()
        {
            var characters = text.GetEnumerator();
            if (!characters.MoveNext())
            {
                yield break;
            }
            CharToken previous = null;
            char current = characters.Current;
            while (characters.MoveNext())
            {
                // A look-ahead token is built so the token being yielded can see the following
                // character.
                var next = new CharToken(characters.Current, separator, null);
                var token = new CharToken(current, separator, null);
                token.SetPrevious(previous);
                token.SetNext(next);
                yield return token;
                previous = token;
                current = next.Value;
            }
            var last = new CharToken(current, separator, null);
            last.SetPrevious(previous);
            last.SetNext(null);
            yield return last;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<Parameter> GetParameters()
        {
            var tokens = new List<CharToken>();
            int index = 0;
            foreach (var p in GetTokens())
            {
                if (!p.IsQuote() && !p.IsBlank())
                {
                    tokens.Add(p);
                }
                // The Any check means consecutive ending tokens never emit an empty parameter, so
                // index counts only emitted parameters.
                if (p.EndsParameter() && tokens.Any())
                {
                    yield return new Parameter(tokens, index);
                    tokens = new List<CharToken>();
                    index++;
                }
            }
            // Flushes the last group when the text ends without an ending token.
            if (tokens.Any())
            {
                yield return new Parameter(tokens, index);
            }
        }
    }
}
