namespace TaltaBex
{
	/// <summary>
	/// XML (de)serialization of small objects stored as document values; it hands on to
	/// DallaRexHelper's XML helpers, so documents and values are written the same way.
	/// </summary>
	public static class RUSerialization
	{
		public static string Serialize<T>(T obj)
		{
			return DallaRexHelper.Serialize(obj);
		}

		public static T Deserialize<T>(string str)
		{
			return DallaRexHelper.Deserialize<T>(str);
		}
	}
}
