/*
 * Lazily wraps each item of an untyped sequence of INetworkConnection objects in a new
 * NetworkConnection while it is enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using EMRegSysLib;

namespace Ralbevel.Network {
    public class NetworkConnectionCollection : IEnumerable<NetworkConnection> {
        private IEnumerable networkConnectionEnumerable;

        internal NetworkConnectionCollection(IEnumerable networkConnectionEnumerable) {
            this.networkConnectionEnumerable = networkConnectionEnumerable;
        }

        public IEnumerator<NetworkConnection> GetEnumerator() {
            // Each enumeration creates new wrapper objects, and the foreach cast throws
            // InvalidCastException for any item that does not implement INetworkConnection.
            foreach (INetworkConnection networkConnection in this.networkConnectionEnumerable)
                yield return new NetworkConnection(networkConnection);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            foreach (INetworkConnection networkConnection in this.networkConnectionEnumerable)
                yield return new NetworkConnection(networkConnection);
        }
    }
}
