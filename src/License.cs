/*
 * Keeps licensed features as feature name and version pairs, in the order they were added.
 */
using System.Collections.Generic;

namespace Common
{
    public class License {
        List<KeyValuePair<string, string>> features = new List<KeyValuePair<string, string>>();

        public License() { }

        /// <summary>
        /// No duplicate check: adding the same feature twice keeps both pairs.
        /// </summary>
        public void addFeature(string feature, string version) {
            KeyValuePair<string, string> p = new KeyValuePair<string, string>(feature, version);
            features.Add(p);
        }

        /// <summary>
        /// Returns the live list, so callers' changes alter this license.
        /// </summary>
        public List<KeyValuePair<string, string>> Features {
            get {
                return features;
            }
        }

    }

}
