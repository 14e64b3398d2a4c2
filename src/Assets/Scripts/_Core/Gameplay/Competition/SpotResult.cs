/*
 * Holds one level's result: its id, star count and score. export packs these into a string with
 * keys id, strs and pts through ISString.Serialize, passing ']' and '[' as separators. The
 * IXmlSerializable methods read and write the same three values as attributes.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

public class SpotResult : IXmlSerializable {

	////////////////////////////////////////////////////////////
	// Attributes

    protected int __levelId;
    protected int __nbStars;
    protected int __score;

	////////////////////////////////////////////////////////////
	// FUNCTIONS & METHODS

	////////////////////////////////////////////////////////////
	// Constructor and factories

	/*CONSTRUCTOR*/
	public SpotResult() { }
    /// <summary>
    /// Stars and score default to zero, so a result can be built from the level id alone.
    /// </summary>
    public SpotResult(int _levelId, int _nbStars = 0, int _score = 0)
    {
        __levelId = _levelId;
        __score = _score;
        __nbStars = _nbStars;
    }


    public string export()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("id", __levelId.ToString());
        dict.Add("strs", __nbStars.ToString());
        dict.Add("pts", __score.ToString());

        string value = ISString.Serialize(dict, ']', '[');
        return value;
    }

	////////////////////////////////////////////////////////////
	// Accessors

    public int getLevelId()
    {
        return __levelId;
    }

	////////////////////////////////////////////////////////////
	// XML Serializable methods
    #region IXmlSerializable Members
    public System.Xml.Schema.XmlSchema GetSchema()
      { return null; }

      public void ReadXml(XmlReader _reader) {
      	_reader.MoveToContent();

        // int.Parse throws on a missing or non-integer attribute. Fields assigned before the throw
        // keep their new values.
        __levelId = int.Parse(_reader.GetAttribute("spot_unique_id"));
		__score = int.Parse(_reader.GetAttribute("score"));
        __nbStars = int.Parse(_reader.GetAttribute("nb_stars"));

        // The start tag is consumed only after its attributes are read, which leaves the reader
        // past this element.
        _reader.ReadStartElement();
      }

      public void WriteXml(XmlWriter _writer) {
        // These attribute names must match those in ReadXml for a written result to read back.
        _writer.WriteAttributeString("spot_unique_id", __levelId.ToString());
		_writer.WriteAttributeString("score", __score.ToString());
        _writer.WriteAttributeString("nb_stars", __nbStars.ToString());
      }
    #endregion
}
