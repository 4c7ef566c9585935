// Stand-in for ExitGames.Client.Photon's Hashtable: the property table Photon sends, a plain Dictionary here.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    // Keys and values of any type; reading a missing key gives null instead of throwing.
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get => TryGetValue(key, out object value) ? value : null;
            set => base[key] = value;
        }

        // Copies every entry of props into this table, replacing values under the same key.
        internal bool Merge(Hashtable props)
        {
            if (props == null)
            {
                return false;
            }
            foreach (KeyValuePair<object, object> entry in props)
            {
                base[entry.Key] = entry.Value;
            }
            return true;
        }
    }
}
