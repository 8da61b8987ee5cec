/*
 * Splits a trimmed command line into parameters. ReadTokens wraps each character in a TokenNode
 * linked to its neighbours, and ReadParameters cuts that stream at unquoted spaces, numbering the
 * parameters from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArgumentParsing
{
    internal class ParameterReader
    {
        private readonly char equalsSign;
        private readonly string text;
        /// <summary>
        /// The text is trimmed once here, so both the tokenizing and the quote tracking start at
        /// the first non-whitespace character.
        /// </summary>
        public ParameterReader(string text, char equalsSign = '=') { this.equalsSign = equalsSign; this.text = text.Trim(); }
        /// <summary>
        /// Yields nodes one character behind the enumerator so that each node has a lookahead. Its
        /// next link is a fresh node that holds only the following character, and its previous link
        /// is the node yielded just before it. Empty text yields nothing.
        /// </summary>
        private IEnumerable<ArgumentTokens.TokenNode> ReadTokens()
        {
            var enumerator = text.GetEnumerator();
            if (!enumerator.MoveNext()) { yield break; }
            else
            {
                ArgumentTokens.TokenNode previous = null; char current = enumerator.Current;
                ArgumentTokens.TokenNode next, node;
                while (enumerator.MoveNext())
                {
                    next = new ArgumentTokens.TokenNode(enumerator.Current, equalsSign);
                    node = new ArgumentTokens.TokenNode(current, equalsSign);
                    node.SetPrevious(previous); node.SetNext(next);
                    yield return node;
                    previous = node; current = next.Value;
                }
                // The final character has no lookahead, so its next link is null.
                ArgumentTokens.TokenNode last = new ArgumentTokens.TokenNode(current, equalsSign);
                last.SetPrevious(previous); last.SetNext(null);
                yield return last;
            }
        }
        public IEnumerable<Ralbevel.Commandline.Parameter> ReadParameters()
        {
            // index numbers the parameters from zero; nodes collects the characters of the parameter being
            // built.
            int index = 0; List<ArgumentTokens.TokenNode> nodes = new List<ArgumentTokens.TokenNode>();
            foreach (var item in ReadTokens())
            {
                if (!item.IsSpace()) { nodes.Add(item); }
                // Only the first space in a run of unquoted spaces ends a parameter, so "a  b"
                // yields "a" at index 0 and "b" at index 1. Quoted spaces are not IsSpace, so they
                // stay inside the current parameter.
                if (item.IsFirstSpace() && nodes.Any()) { yield return new Ralbevel.Commandline.Parameter(nodes, index); nodes = new List<ArgumentTokens.TokenNode>(); index++; }
            }
            // Flushes the last parameter, which has no trailing space to end it.
            if (nodes.Any()) { yield return new Ralbevel.Commandline.Parameter(nodes, index); }
        }
    }
}
