/*
 * Shows a tutorial message with a rider picture in a panel pinned to the top-left or top-right
 * corner, and shows or hides the OK button together with its highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRTutorialView : YRPopupViewInterface
{
	/* PUBLIC FIELDS */
	public RectTransform m_canvas;
	public Text m_content;
	public YRImgTileWidget m_riderPicture;
	public Button m_next;
	public YRTutorialHighlight m_btnHighlight;

	protected YRTutorialController __ctrl = null;

	/* PUBLIC METHODS */
	public YRTutorialView () : base () { }

	public override void init (YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRTutorialController;
	}

	public void showMessage (ISImgTilesItem _image, string _key, bool _onTheLeft = false, bool _btnOk = true)
	{
		m_riderPicture.setImage (_image, "Riders");
		m_content.text = Localization.Localize (_key);
		// The two branches mirror each other: pivot and anchors go to the chosen top corner, and
		// the panel's corner sits 10 units inward and 45 down from it.
		if (_onTheLeft) {
			m_canvas.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			m_canvas.pivot = new Vector2 (0.0f, 1.0f);
			m_canvas.anchorMin = new Vector2 (0.0f, 1.0f);
			m_canvas.anchorMax = new Vector2 (0.0f, 1.0f);
			m_canvas.anchoredPosition = new Vector2 (10.0f, -45.0f);
		} else {
			m_canvas.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			m_canvas.pivot = new Vector2 (1.0f, 1.0f);
			m_canvas.anchorMin = new Vector2 (1.0f, 1.0f);
			m_canvas.anchorMax = new Vector2 (1.0f, 1.0f);
			m_canvas.anchoredPosition = new Vector2 (-10.0f, -45.0f);
		}
		// Hiding the OK button also hides its highlight.
		m_next.gameObject.SetActive (_btnOk);
		m_btnHighlight.setActive (_btnOk);
	}

	public override void onClose ()
	{
		__ctrl.onClose ();
	}
}
