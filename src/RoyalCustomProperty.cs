using System;
using System.Globalization;
using System.Xml.Serialization;

namespace TaltaBex
{
	/// <summary>
	/// A user-defined property of an object, kept as one XML element in the object's
	/// CustomProperties. Type is one of "Address", "Boolean", "Date", "Email", "List", "Phone",
	/// "Placeholder", "String", "URL"; any other type holds a secret. The value is stored as text.
	/// </summary>
	public class RoyalCustomProperty
	{
		public string Name { get; set; } = string.Empty;
		public string Type { get; set; } = "String";
		public string StringValue { get; set; } = string.Empty;

		[XmlIgnore]
		public bool BooleanValue
		{
			get { return bool.TryParse(StringValue, out var value) && value; }
			set { StringValue = value.ToString(); }
		}

		[XmlIgnore]
		public DateTime DateValue
		{
			get { return DateTime.TryParse(StringValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var value) ? value : DateTime.MinValue; }
			set { StringValue = value.ToString("o", CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The name as it appears in a $CustomProperty.Name$ token: letters and digits only.
		/// </summary>
		[XmlIgnore]
		public string ReplacementTokenString
		{
			get { return string.Concat((Name ?? string.Empty).Where(char.IsLetterOrDigit)); }
		}

		public string ToXML()
		{
			return RUSerialization.Serialize(this);
		}

		public static RoyalCustomProperty FromXML(string xml)
		{
			return RUSerialization.Deserialize<RoyalCustomProperty>(xml);
		}
	}
}
