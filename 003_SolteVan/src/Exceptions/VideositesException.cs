/*
 * Common base deriving from System.Exception; catching it handles every exception type above.
 */
using System;

namespace SolteVan.Exceptions {

    public class VideositesException : Exception {

        public VideositesException() { }

        public VideositesException(string message) : base(message) { }

    }

}
