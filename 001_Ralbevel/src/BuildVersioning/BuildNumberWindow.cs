/*
 * Searches the poll XML text for an Object tag with a numeric version attribute and, when one
 * matches, parses the captured digits to an int.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Ralbevel.Navigation.CommonControls;

namespace BuildVersioning
{
    class BuildNumberWindow : Window
    {

        public BuildNumberWindow(String pollXmlResult)
        {
                Match versionMatch = Regex.Match(pollXmlResult, @"<Object.*version=""(\d+)""");
                if(versionMatch.Success)
                {
                    int version = int.Parse(versionMatch.Groups[1].Value);
                }


            }
    }
}
