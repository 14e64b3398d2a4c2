/*
 * Holds one catalogue item's price, quantity, level, availability window and optional sale window,
 * filled from an XML node and optionally patched by overrideData. Dates left unset stay
 * DateTime.MinValue and mean no bound. isAvailableByDate and getPriceForPurchase read the clock
 * from GameConfig.Now(), while getSpecial takes the time from its caller and combines isNew and
 * isOnSale into one badge code.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class ISPermissionItem
{
	public const int SPECIAL_TYPE_NONE  = 0;
	public const int SPECIAL_TYPE_NEW  = 1;
	public const int SPECIAL_TYPE_END  = 2;
	public const int SPECIAL_TYPE_SALE  = 3;
	public const int SPECIAL_TYPE_NEW_SALE  = 4;
	public const int SPECIAL_TYPE_SALE_END  = 5;
	
	/// <summary>
	/// Days after __dateOn during which an item counts as new; with 14, it is new from its date on
	/// up to, but not including, 14 days later.
	/// </summary>
	public static int SPECIAL_NEW_DURATION = 14;
	
	protected int __price = -1;
	protected int __quantity = 1;
	protected int __level = -1;
	protected string __code;
	protected DateTime __dateOn, __dateOff, __dateUnlock; // date on and off are not editable by users ; unlock is about user history
	protected DateTime __saleDateOn, __saleDateOff; // Different sale date than the rest
	protected int __salePrice; // Different price when on sale
	
	public ISPermissionItem ()
	{
		
	}
	
	public void loadDataFromXML (XmlNode _node) 
	{
		// The code attribute must be present, as its Value is read directly. Every other attribute
		// is optional and leaves its field at the default: price -1, quantity 1, level -1, dates
		// MinValue, sale price 0. Malformed numbers or dates make the parse throw.
		__code = _node.Attributes ["code"].Value;
		if ((_node.Attributes ["price"] != null)) __price = int.Parse (_node.Attributes ["price"].Value);
		if ((_node.Attributes ["quantity"] != null)) __quantity = int.Parse (_node.Attributes ["quantity"].Value);
		if ((_node.Attributes ["level"] != null)) __level = int.Parse (_node.Attributes ["level"].Value);
		if ((_node.Attributes ["date_on"] != null)) __dateOn = DateTime.Parse (_node.Attributes ["date_on"].Value);
		if ((_node.Attributes ["date_off"] != null)) __dateOff = DateTime.Parse (_node.Attributes ["date_off"].Value);
		if ((_node.Attributes ["date_unlock"] != null)) __dateUnlock = DateTime.Parse (_node.Attributes ["date_unlock"].Value);
		if ((_node.Attributes ["sale_date_on"] != null)) __saleDateOn = DateTime.Parse (_node.Attributes ["sale_date_on"].Value);
		if ((_node.Attributes ["sale_date_off"] != null)) __saleDateOff = DateTime.Parse (_node.Attributes ["sale_date_off"].Value);
		if ((_node.Attributes ["sale_price"] != null)) __salePrice = int.Parse (_node.Attributes ["sale_price"].Value);
	}
	
	public void overrideData(Dictionary<string, string> _attributes)
	{
		// Only recognised keys are applied; others, including code, are ignored, and fields that
		// aren't named keep their current values.
		foreach (KeyValuePair<string, string> attribute in _attributes)
		{
			switch (attribute.Key)
			{
			case "price":
				__price = int.Parse (attribute.Value);
				break;
			case "quantity":
				__quantity = int.Parse (attribute.Value);
				break;
			case "level":
				__level = int.Parse (attribute.Value);
				break;
			case "date_on":
				__dateOn = DateTime.Parse (attribute.Value);
				break;
			case "date_off":
				__dateOff = DateTime.Parse (attribute.Value);
				break;
			case "date_unlock":
				__dateUnlock = DateTime.Parse (attribute.Value);
				break;
			case "sale_date_on":
				__saleDateOn = DateTime.Parse (attribute.Value);
				break;
			case "sale_date_off":
				__saleDateOff = DateTime.Parse (attribute.Value);
				break;
			case "sale_price":
				__salePrice = int.Parse (attribute.Value);
				break;
			}
		}
	}
	
	public string getCode()
	{
		return __code;
	}
	
	public override string ToString()
	{
		string str = "Item '" + __code + "': price=" + __price + ", quantity=" + __quantity + ", level=" + __level;
		if (__dateOn != DateTime.MinValue) str += ", date on=" + __dateOn;
		if (__dateOff != DateTime.MinValue) str += ", date off=" + __dateOff;
		if (__dateUnlock != DateTime.MinValue) str += ", date unlock=" + __dateUnlock;
		return str;
	}
	
	/// <summary>
	/// Available when now lies in [dateOn, dateOff); a bound left at MinValue isn't checked, so an
	/// item with no dates is always available.
	/// </summary>
	public bool isAvailableByDate()
	{
		DateTime now = GameConfig.Now();
		if (__dateOn != DateTime.MinValue)
		{
			if (now < __dateOn) return false;
		}
		if (__dateOff != DateTime.MinValue)
		{
			if (now >= __dateOff) return false;
		}
		return true;
	}
	
	public DateTime getDateOn()
	{
		return __dateOn;
	}
	
	public int getLevelId()
	{
		return __level;
	}
	
	public int getPrice()
	{
		return __price;
	}
	
	public int getPriceForPurchase()
	{
		// The sale price applies only while the sale window is open at GameConfig.Now().
		if (isOnSale(GameConfig.Now()))
		{
			return __salePrice;
		}
		return __price;
	}
	
	/// <summary>
	/// Priority: on sale and within 24 hours of the sale end gives SALE_END, then NEW_SALE, then
	/// SALE; when not on sale, being within 24 hours of dateOff gives END before NEW is checked.
	/// E.g. dateOff at midnight, now 23:00 the day before and the item 3 days old: END, not NEW.
	/// </summary>
	public int getSpecial(DateTime _now)
	{
		// Any lifecycle event is based on date on/off ; sale prevails first, new is stronger than end
		bool newItem = isNew(_now);
		bool saleItem = isOnSale(_now);
		
		if (saleItem)
		{
			DateTime alertEnd = __saleDateOff.AddHours(-24); // The garantee sale off is always at midnight
			if (_now >= alertEnd)
			{
				return SPECIAL_TYPE_SALE_END;
			}
			if (newItem)
			{
				return SPECIAL_TYPE_NEW_SALE;
			}
			return SPECIAL_TYPE_SALE;
		}
		
		if (__dateOff != DateTime.MinValue)
		{
			DateTime alertEnd = __dateOff.AddHours(-24); // The garantee date off is always at midnight
			if (_now >= alertEnd) 
			{
				return SPECIAL_TYPE_END;
			}
		}
		
		if (newItem)
		{
			return SPECIAL_TYPE_NEW;
		}
		
		return SPECIAL_TYPE_NONE;
	}
	
	protected bool isNew(DateTime _now)
	{
		if (__dateOn != DateTime.MinValue)
		{
			if (_now >= __dateOn)
			{
				DateTime upTo = __dateOn.AddDays(SPECIAL_NEW_DURATION);
				if (_now < upTo)
				{
					return true;
				}
			}			
		}
		return false;
	}
	
	protected bool isOnSale(DateTime _now)
	{
		// Both sale dates must be set; the window is half-open, opening at saleDateOn and closed
		// from saleDateOff onward.
		if (__saleDateOn != DateTime.MinValue && __saleDateOff != DateTime.MinValue)
		{
			if (_now >= __saleDateOn)
			{
				// Off date means the first second after the end of that day (so, the next day at 0h00'00")
				if (_now < __saleDateOff)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public int getSalePrice()
	{
		return __salePrice;
	}
}
