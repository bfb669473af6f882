// Stand-in for the Photon client library: ExitGames.Client.Photon.Hashtable.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's key/value table; reading a missing key gives null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}
	}
}
