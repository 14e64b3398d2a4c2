/*
 * A rider profile read from an XML rider node: a required code plus optional name and social
 * fields. overrideData can later replace any of those optional fields, using the same attribute
 * names.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class ISSurfAtlasRider
{
    // Data
    protected string __code;
    /// <summary>
    /// Optional fields start empty, so an attribute absent from the XML reads back as an empty
    /// string rather than null.
    /// </summary>
    protected string __firstName = string.Empty;
    protected string __lastName = string.Empty;
    protected string __socialInstagram = string.Empty;
    protected string __socialFacebook = string.Empty;
    protected string __socialTwitter = string.Empty;
    protected string __socialWeb = string.Empty;

    // Init
    public ISSurfAtlasRider() {}

    public void loadDataFromXML(XmlNode _node)
    {
        // Attributes
        __code = _node.Attributes["code"].Value;
        // Only attributes present on the node overwrite the empty defaults.
        if (_node.Attributes["first_name"] != null) { __firstName = _node.Attributes["first_name"].Value; }
        if (_node.Attributes["last_name"] != null) { __lastName = _node.Attributes["last_name"].Value; }
        if (_node.Attributes["social_instagram"] != null) { __socialInstagram = _node.Attributes["social_instagram"].Value; }
        if (_node.Attributes["social_facebook"] != null) { __socialFacebook = _node.Attributes["social_facebook"].Value; }
        if (_node.Attributes["social_twitter"] != null) { __socialTwitter = _node.Attributes["social_twitter"].Value; }
        if (_node.Attributes["social_web"] != null) { __socialWeb = _node.Attributes["social_web"].Value; }
    }

    // Override data for shop setup specially (or give the opportunity to override default data from code/resources)
    public void overrideData(Dictionary<string, string> _attributes)
    {
        // Recognized keys match the XML attribute names. The code cannot be overridden, and
        // unknown keys are ignored.
        foreach (KeyValuePair<string, string> kp in _attributes)
        {
            switch (kp.Key)
            {
                case "first_name":
                    __firstName = kp.Value;
                    break;
                case "last_name":
                    __lastName = kp.Value;
                    break;
                case "social_instagram":
                    __socialInstagram = kp.Value;
                    break;
                case "social_facebook":
                    __socialFacebook = kp.Value;
                    break;
                case "social_twitter":
                    __socialTwitter = kp.Value;
                    break;
                case "social_web":
                    __socialWeb = kp.Value;
                    break;
            }
        }
    }

    public override string ToString()
    {
        // Built from the raw fields, so an empty first name leaves a leading space before the last
        // name.
        string toReturn = "Rider '" + __code + "': name=" + __firstName + " " + __lastName;
        return toReturn;
    }

    // Getters

    public string getCode()
    {
        return __code;
    }

    public string getFirstName()
    {
        return __firstName;
    }

    public string getLastName()
    {
        return __lastName;
    }

    public string getFullName()
    {
        // Trim drops the separating space when one part is empty. Example: first name "A" with
        // last name "B" gives "A B", and an empty first name with last name "B" gives "B".
        return (__firstName + " " + __lastName).Trim();
    }

    public string getSocialInstagram()
    {
        return __socialInstagram;
    }

    public string getSocialTwitter()
    {
        return __socialTwitter;
    }

    public string getSocialFacebook()
    {
        return __socialFacebook;
    }

    public string getSocialWeb()
    {
        return __socialWeb;
    }
}
