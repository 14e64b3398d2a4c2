using System.Collections.Generic;
using System.Xml;

public class ISShopBrand
{
    // Data
    protected string __code;
    protected string __name;
    protected string __imgLogo;

    // Init
    public ISShopBrand() {}

    // Follow definition into Shop Config Script: loadDataFromXML, overrideData, getCode, getName, toString 
    public void loadDataFromXML(XmlNode _node)
    {
        // Attributes
        __code = _node.Attributes["code"].Value;
        __name = _node.Attributes["name"].Value;
        __imgLogo = _node.Attributes["image_logo"].Value;
    }

    // Override data for shop setup specially (or give the opportunity to override default data from code/resources)
    public void overrideData(Dictionary<string, string> _attributes)
    {
        foreach (KeyValuePair<string, string> kp in _attributes)
        {
            switch (kp.Key)
            {
                case "new_name":
                    __name = kp.Value;
                    break;
            }
        }
    }

    // Getters
    public string getCode()
    {
        return __code;
    }

    public string getName()
    {
        return __name;
    }
	
	public string getImgLogo()
    {
        return __imgLogo;
    }

    public override string ToString()
    {
        string toReturn = "Brand '" + __code + "': name=" + __name + ", logo image=" + __imgLogo;
        return toReturn;
    }
}
