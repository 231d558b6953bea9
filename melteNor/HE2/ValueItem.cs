/*
 * Pair of key and value strings, copied as one value.
 */
namespace melteNor.HE2 {
	public struct ValueItem {
		public string Key;
		public string Value;

		public ValueItem(string key, string value) {
			Key = key;
			Value = value;
		}
	}
}
