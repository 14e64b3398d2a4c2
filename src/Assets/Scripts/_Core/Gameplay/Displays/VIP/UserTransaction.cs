using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

//! A YRC transaction of the legacy XML user (User.cs): YRC in (type 1) or spent (type 2), with the product.
public class UserTransaction
{
	[XmlAttribute] public DateTime Date;
	[XmlAttribute] public int Amount;
	[XmlAttribute] public int Type;
	[XmlAttribute] public string ProductId = string.Empty;

	//! in the permission plug-in's transaction format (ISPermissionYRCTransaction)
	public string export()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add(ISPermissionYRCTransaction.FIELD_DATE, Date.ToString(CultureInfo.InvariantCulture));
		dict.Add(ISPermissionYRCTransaction.FIELD_AMOUNT, Amount.ToString());
		dict.Add(ISPermissionYRCTransaction.FIELD_TYPE, Type.ToString());
		dict.Add(ISPermissionYRCTransaction.FIELD_PARAM1, ProductId);
		dict.Add(ISPermissionYRCTransaction.FIELD_PARAM2, string.Empty);
		return ISString.Serialize(dict, ']', '[');
	}
}
