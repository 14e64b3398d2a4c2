/*
 * Shows three support text fields and forwards its close event to the controller it was
 * initialized with.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupSupportView : YRPopupViewInterface 
{
	public Text m_valueYRID;
    public Text m_valueAWSID;
    public Text m_valueGameVersion;

    protected YRPopupSupportController __ctrl = null;

	public void setValues(string _yrid, string _awsid, string _gameVersion)
	{
		m_valueYRID.text = _yrid;
        m_valueAWSID.text = _awsid;
        m_valueGameVersion.text = _gameVersion;
	}

	public override void init(YRCanvasControllerInterface _ctrl)
	{
        // init must receive a YRPopupSupportController before onClose runs, otherwise the cast
        // leaves __ctrl null.
        __ctrl = _ctrl as YRPopupSupportController;
	}

	public override void onClose()
	{
        __ctrl.onClose();
	}
}
