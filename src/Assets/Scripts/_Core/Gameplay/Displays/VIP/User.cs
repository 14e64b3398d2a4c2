/*
 * Holds a player's saved state (session dates and counts, lives, a cash count, customization,
 * quiver items, transactions, progression and an optional current heat). It moves that state
 * between an XML file and a flat string export. CreateFromXML reads the configured file through
 * XmlSerializer, which calls ReadXml to fill the fields from root attributes and then child
 * elements in a fixed order. WriteXml emits the same attributes and elements in that same order,
 * so the two methods must change together. exportProgression flattens the same state into a string
 * dictionary through ISPluginUserInterface.AddFieldValue, packing nested lists into strings with
 * ISString.Serialize.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;


public class User : IXmlSerializable
{

	////////////////////////////////////////////////////////////
	// Attributes

	protected UserProgressionData __progression;
	
	protected string __id = string.Empty;

	protected DateTime __dateFirstSession;
    protected DateTime __dateLastSession;
    protected int      __nbSessions;
    protected int      __lifetime;

    protected DateTime __lastModified;
    protected int      __version;

    protected int __yrCash;
    protected int __nbYRCOrders;

    protected int __nbLives;
    protected DateTime __dateLastLife;

    /// <summary>
    /// Both start as empty instances so a fresh User has them, and ReadXml replaces them with the
    /// deserialized ones.
    /// </summary>
    protected UserCustomization __customization = new UserCustomization();
    protected List<string> __quiverItems = new List<string>();

    /// <summary>
    /// ReadXml appends to this list rather than replacing it.
    /// </summary>
    protected List<UserTransaction> __transactions = new List<UserTransaction>();

    /// <summary>
    /// Null means no heat: exportProgression writes "none" for it, WriteXml omits the Heat element,
    /// and ReadXml leaves it null when that element is absent.
    /// </summary>
    protected ISHeat __currentHeat;


	////////////////////////////////////////////////////////////
	// FUNCTIONS & METHODS


    #region PROGRESSION_EXPORT

    public Dictionary<string, string> exportProgression()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();

        ISPluginUserInterface.AddFieldValue(ref dict, "uu", "first_session", __dateFirstSession);
        ISPluginUserInterface.AddFieldValue(ref dict, "uu", "last_session", __dateLastSession);
        ISPluginUserInterface.AddFieldValue(ref dict, "uu", "nb_sessions", __nbSessions);

        // The same last unlocked spot value is recorded under both the "jy" and "pm" groups.
        ISPluginUserInterface.AddFieldValue(ref dict, "jy", "lvl", __progression.GetLastSpotUnlocked());
        ISPluginUserInterface.AddFieldValue(ref dict, "pm", "lvl", __progression.GetLastSpotUnlocked());

        ISPluginUserInterface.AddFieldValue(ref dict, "jy", "lvsnb", __nbLives);
        ISPluginUserInterface.AddFieldValue(ref dict, "jy", "lvsdate", __dateLastLife);

        string rlts = __progression.exportSpotResults();
        ISPluginUserInterface.AddFieldValue(ref dict, "jy", "rlts", rlts);

        if(__currentHeat != null)
            ISPluginUserInterface.AddFieldValue(ref dict, "jy", "heat", __currentHeat.export());
        else
            ISPluginUserInterface.AddFieldValue(ref dict, "jy", "heat", "none");

        ISPluginUserInterface.AddFieldValue(ref dict, "pm", "yrc", __yrCash);

        // The quiver list is wrapped in a one-entry dictionary keyed "shopitem", and
        // ISString.Serialize packs it with the three delimiter characters given.
        Dictionary<string, List<string>> quiverDict = new Dictionary<string, List<string>>();
        quiverDict.Add("shopitem", __quiverItems);
        string quiverDictStr = ISString.Serialize(quiverDict, ']', '[', ',');
        ISPluginUserInterface.AddFieldValue(ref dict, "pm", "items", quiverDictStr);

        List<string> transList = new List<string>();
        // Each transaction exports itself to a string, and the list is then joined with ',' into
        // one field.
        for (int i = 0; i < __transactions.Count; ++i)
        {
            transList.Add(__transactions[i].export());
        }
        string transListStr = ISString.Serialize(transList, ',');
        ISPluginUserInterface.AddFieldValue(ref dict, "pm", "trans", transListStr);

        // Export tutorial done

        List<string> tutorialsdone = __progression.getTutorialsDone();
        string tutorialsdoneStr = ISString.Serialize(tutorialsdone, ',');
        ISPluginUserInterface.AddFieldValue(ref dict, "tt", "tutook", tutorialsdoneStr);

        string customizeStr = __customization.export();
        ISPluginUserInterface.AddFieldValue(ref dict, "se", "config", customizeStr);

        return dict;
    }


    #endregion

	////////////////////////////////////////////////////////////
	// Constructor and factories

	public void destroyAll()
	{
	}
	
	/*FACTORY - FromXML*/
    public static User CreateFromXML()
    {
        // Returns null both when the file is missing and when reading or deserializing throws, so
        // callers cannot tell the two apart and must handle null.
        string XMLFilePath = GameConfig.GetUserXMLPath();

        XmlSerializer serializer = new XmlSerializer(typeof(User));

        try
        {
            Debug.Log("[User] Reading User XML at: "+XMLFilePath);
            if(!File.Exists(XMLFilePath))
            {
                Debug.LogWarning("[User] File not found at path: "+XMLFilePath);
                return null;
            }

            // The using block closes the file even when Deserialize throws into the catch below.
            using (StreamReader sr = new StreamReader(XMLFilePath))
            {
                User myUser = (User)serializer.Deserialize(sr);

                Debug.Log("[User] XML User is valid");
                return myUser;
            }
       }
       catch (Exception ex)
       {
           Debug.LogError("[User] LoadUserFromXML : The process failed: {0}");
           Debug.LogError(ex.Message);
       }

       return null;
    }
	

	////////////////////////////////////////////////////////////
	// XML Serializable methods
    #region IXmlSerializable Members
    public System.Xml.Schema.XmlSchema GetSchema()
      { return null; }

      public void ReadXml(XmlReader _reader) {
      	// Moves the reader onto the root element so its attributes can be read before any child is
      	// consumed.
      	_reader.MoveToContent();

      	__id        = _reader.GetAttribute("id");
      	// A missing attribute makes GetAttribute return null, and int.Parse or DateTime.Parse then
      	// throws; CreateFromXML catches that and returns null.
      	__version   = int.Parse(_reader.GetAttribute("version"));
      	// Dates are parsed with the invariant culture to match WriteXml, which formats them the
      	// same way, so a file reads back on any device locale.
      	__lastModified = DateTime.Parse(_reader.GetAttribute("last_modified"), CultureInfo.InvariantCulture);
      	__dateFirstSession = DateTime.Parse(_reader.GetAttribute("date_first_session"), CultureInfo.InvariantCulture);
      	__dateLastSession = DateTime.Parse(_reader.GetAttribute("date_last_session"), CultureInfo.InvariantCulture);
      	__nbSessions = int.Parse(_reader.GetAttribute("nb_sessions"));
      	__lifetime = int.Parse(_reader.GetAttribute("lifetime"));

        __nbLives = int.Parse(_reader.GetAttribute("nb_lives"));
        __dateLastLife = DateTime.Parse(_reader.GetAttribute("time_since_last_life"), CultureInfo.InvariantCulture);

        __yrCash = int.Parse(_reader.GetAttribute("nb_yrcash"));
        __nbYRCOrders = int.Parse(_reader.GetAttribute("nb_yrc_orders"));

      	// Consumes the root start tag so the children below can be read in the order WriteXml
      	// writes them.
      	_reader.ReadStartElement();

        XmlSerializer customizeSer = new XmlSerializer(typeof(UserCustomization));
        __customization = (UserCustomization)customizeSer.Deserialize(_reader);

        // The string list sits inside an extra QuiverItems element, which is entered here and
        // closed after the list is read.
        XmlSerializer quiverSer = new XmlSerializer(typeof(List<string>));
        _reader.ReadStartElement("QuiverItems");
        __quiverItems = (List<string>)quiverSer.Deserialize(_reader);
        _reader.ReadEndElement();

        XmlSerializer serializer = new XmlSerializer(typeof(UserProgressionData));
        __progression = (UserProgressionData)serializer.Deserialize(_reader);

        UserTransaction transactionInfo = null;
        XmlSerializer transactionSerializer = new XmlSerializer(typeof(UserTransaction));

        // Checked before ReadStartElement because a self-closing Transactions element has no end
        // tag. For example, WriteXml with zero transactions emits an empty element, and calling
        // ReadEndElement on it would misread what follows.
        bool transactionsEmpty = _reader.IsEmptyElement;
        _reader.ReadStartElement("Transactions");

        // Reads every consecutive UserTransaction child and stops at the first sibling with
        // another name.
        while(_reader.IsStartElement("UserTransaction")) 
        {
            transactionInfo = (UserTransaction)transactionSerializer.Deserialize(_reader);
            __transactions.Add(transactionInfo);
        }

        if (!transactionsEmpty)
            _reader.ReadEndElement();


        // A Competition element is discarded with Skip so the reader lands on whatever follows,
        // such as Heat.
        if (_reader.IsStartElement("Competition"))
        {
            Debug.LogWarning("Old competition format, we do nothing, it's lost...");
            _reader.Skip();
        }

        // Heat is optional and is read only when it is the next element, matching WriteXml, which
        // writes it only for a non-null heat.
        if (_reader.IsStartElement("Heat"))
        {
            _reader.ReadStartElement("Heat");
            XmlSerializer heatello= new XmlSerializer(typeof(ISHeat));
            __currentHeat = (ISHeat)heatello.Deserialize(_reader);
            _reader.ReadEndElement();
        }
      }

      /// <summary>
      /// XmlSerializer writes the root element itself, so this method adds only its attributes and
      /// child elements.
      /// </summary>
      public void WriteXml(XmlWriter _writer) {
        _writer.WriteAttributeString("id",
        	__id.ToString());
        _writer.WriteAttributeString("version",
            __version.ToString());
        // Invariant culture keeps the date text parseable by ReadXml regardless of the device
        // culture.
        _writer.WriteAttributeString("last_modified",
            __lastModified.ToString(CultureInfo.InvariantCulture));
        _writer.WriteAttributeString("date_first_session",
            __dateFirstSession.ToString(CultureInfo.InvariantCulture));
        _writer.WriteAttributeString("date_last_session",
            __dateLastSession.ToString(CultureInfo.InvariantCulture));
        _writer.WriteAttributeString("nb_sessions",
            __nbSessions.ToString());
        _writer.WriteAttributeString("lifetime",
            __lifetime.ToString());
        _writer.WriteAttributeString("nb_lives",
            __nbLives.ToString());
        _writer.WriteAttributeString("time_since_last_life",
            __dateLastLife.ToString(CultureInfo.InvariantCulture));
        _writer.WriteAttributeString("nb_yrcash",
            __yrCash.ToString());
        _writer.WriteAttributeString("nb_yrc_orders",
            __nbYRCOrders.ToString());

        
        XmlSerializer customizeSer = new XmlSerializer(typeof(UserCustomization));
        customizeSer.Serialize(_writer, __customization);

        XmlSerializer quiverSer = new XmlSerializer(typeof(List<string>));
        _writer.WriteStartElement("QuiverItems");
        quiverSer.Serialize(_writer, __quiverItems);
        _writer.WriteEndElement();

        XmlSerializer userLvlSerializer = new XmlSerializer(typeof(UserProgressionData));
        userLvlSerializer.Serialize(_writer, __progression);

        // Transactions is always written, even for an empty list, because ReadXml requires the
        // element to be present.
        _writer.WriteStartElement("Transactions");
        XmlSerializer transactionSerializer = new XmlSerializer(typeof(UserTransaction));
        foreach(var transaction in __transactions)
        {
            transactionSerializer.Serialize(_writer, transaction);
        }
        _writer.WriteEndElement();

        if(__currentHeat != null)
        {
            XmlSerializer heatSerializer = new XmlSerializer(typeof(ISHeat));
            _writer.WriteStartElement("Heat");
            heatSerializer.Serialize(_writer, __currentHeat);
            _writer.WriteEndElement();
        }


      }
    #endregion
}
