/*
 * Attaches the username, country, stance and audio inputs to this view at init, and relays their
 * string or bool value changes to the settings controller. The init methods seed each input with a
 * field code and a starting value.
 */
using UnityEngine;
using System.Collections.Generic;
using ISL.Universe;

public class YRSettingsView : YRScreenViewInterface
{
	/* PUBLIC FIELDS */
	public YRInputText m_username;
	public YRInputCountry m_country;
	public YRInputToggle m_stance;
	public List < YRInputToggle > m_audioInputs = new List < YRInputToggle > ();

	protected YRSettingsController __ctrl = null;
	
	 /* PUBLIC METHODS */
	public YRSettingsView () : base () { }
	
	public override void init (YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRSettingsController;

		m_username.setView (this);
		m_country.setView (this);
		m_stance.setView (this);

		// Every audio toggle in the list is given this view, just like the single inputs above.
		for (int i = 0; i < m_audioInputs.Count; ++i) {
			m_audioInputs [i].setView (this);
		}
	}

	public void initAudioValue (string _code, bool _value)
	{
		// Every audio toggle in the list receives the same code and value.
		for (int i = 0; i < m_audioInputs.Count; ++i) {
			m_audioInputs [i].init (_code, _value);
		}
	}

	public void initUsername (string _code, string _value)
	{
		m_username.init (_code, _value);
	}

	public void initCountry (string _code, string _value)
	{
		m_country.init (_code, _value);
	}

	public void initStance (string _code, bool _value)
	{
		m_stance.init (_code, _value);
	}

	public void onValueChanged (string _field, bool _value)
	{
		__ctrl.onValueChanged (_field, _value);
	}

	public void onValueChanged (string _field, string _value)
	{
		__ctrl.onValueChanged (_field, _value);
	}
}
