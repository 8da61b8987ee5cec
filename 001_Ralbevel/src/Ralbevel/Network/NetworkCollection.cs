/*
 * Turns an untyped sequence of INetwork items into a typed enumeration. Both enumerators run
 * lazily, cast each item to INetwork and wrap it in a new Network on every pass, so an item of
 * another type throws during enumeration.
 */
using Ralbevel.ClassFactory2;
using System.Collections;
using System.Collections.Generic;

namespace Ralbevel.Network
{
	public class NetworkCollection : IEnumerable<Network>, IEnumerable
	{
		private IEnumerable networkEnumerable { get; set; }

		internal NetworkCollection(IEnumerable networkEnumerable)
		{
			this.networkEnumerable = networkEnumerable;
		}

		public IEnumerator<Network> GetEnumerator()
		{
			foreach (INetwork item in networkEnumerable)
			{
				yield return new Network(item);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			foreach (INetwork item in networkEnumerable)
			{
				yield return new Network(item);
			}
		}
	}
}
