/*
 * Event data that carries an array of argument strings in a settable property.
 */
using System;

namespace Ralbevel
{
    public class ArgumentsReceivedEventArgs : EventArgs
    {
        private string[] _args;
        public string[] Args { get => _args; set => _args = value; }
    }
}
