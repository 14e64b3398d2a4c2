/*
 * Hosts a web view fitted to the screen area of a UI container. loadPage recenters and clears the
 * view, then loadPageRaw records the callback and an optional URL prefix; while a prefix is
 * pending, the view stays hidden until a page starting with it finishes loading. A close message
 * from the page and the close button both lead to close, which blanks the page, hides the view and
 * tells the callback whether the user clicked.
 */
using UnityEngine;

public class YRWebviewController : MonoBehaviour {

	public UniWebView m_webview;
	public Camera m_camera;
	public RectTransform m_container;

	protected System.Action<bool> __callback;
	protected string __currentUrl = string.Empty;
	protected string __hideUntilUrl = string.Empty;

	public void Start()
	{
		m_webview.OnLoadBegin += onLoadBegin;
		m_webview.OnLoadComplete += onLoadComplete;
		m_webview.OnReceivedMessage += onReceivedMessage;
		m_webview.OnWebViewShouldClose += onShouldClose;
		m_webview.autoShowWhenLoadComplete = true;
		m_webview.backButtonEnable = false;
		m_webview.toolBarShow = false;
		m_webview.zoomEnable = false;
	}

	/* ****************************************** */
	// SCREEN DIMENSIONS
	/* ****************************************** */
	protected void recenter()
	{
		// Turns the container's screen corners into distances from the screen edges and uses them
		// as the web view's insets.
		Vector2[] corners = getViewCorners();
		int top = Mathf.RoundToInt(corners[0].y);
		int bottom = Mathf.RoundToInt(UniWebViewHelper.screenHeight - corners[1].y);
		int left = Mathf.RoundToInt(corners[0].x);
		int right = Mathf.RoundToInt(UniWebViewHelper.screenWidth - corners[2].x);

		m_webview.insets = new UniWebViewEdgeInsets(bottom, left, top, right);
	}

	protected Vector2[] getViewCorners()
	{
		Vector3[] corners = new Vector3[4];
		Vector2[] screenPoints = new Vector2[4];
		for (int i = 0; i < 4; i++)
		{
			corners[i] = Vector3.zero;
			screenPoints[i] = Vector2.zero;
		}
		
		// GetWorldCorners fills the corners in Unity's order: bottom-left, top-left, top-right,
		// bottom-right.
		m_container.GetWorldCorners(corners);
		// The ratios map Unity screen pixels onto the helper's screen size; for example, a helper
		// width of 360 on a 1080 pixel screen gives 1/3, so x 540 becomes 180.
		float widthRatio = (float)UniWebViewHelper.screenWidth / (float)Screen.width;
		float heightRatio = (float)UniWebViewHelper.screenHeight / (float)Screen.height;
		
		Debug.Log("Screen DPI: " + Screen.dpi);
		Debug.Log("Screen: width=" + Screen.width  + ", height= " + Screen.height);
		Debug.Log("Helper: width=" + UniWebViewHelper.screenWidth + ", height=" + UniWebViewHelper.screenHeight);
		Debug.Log("Width Ratio = " + widthRatio + ", Height Ratio = " + heightRatio);
		
		for (int i = 0; i < 4; i++)
		{
			screenPoints[i] = m_camera.WorldToScreenPoint(new Vector2(corners[i].x, corners[i].y));
			screenPoints[i].x = screenPoints[i].x * widthRatio;
			screenPoints[i].y = screenPoints[i].y * heightRatio;
		}

		return screenPoints;
	}

	/* ****************************************** */
	// OTHER
	/* ****************************************** */
	public Vector2 getViewSize()
	{
		Vector2[] corners = getViewCorners();

		Vector2 size = Vector2.zero;
		// Width runs from the first corner to the third, and height from the first corner to the
		// second.
		size.x = corners[2].x - corners[0].x;
		size.y = corners[1].y - corners[0].y;

		return size;
	}

	public int getScreenWidth()
	{
		return Mathf.FloorToInt(UniWebViewHelper.screenWidth);
	}

	public int getScreenHeight()
	{
		return Mathf.FloorToInt(UniWebViewHelper.screenHeight);
	}

	public void show()
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void loadPage(string _url, string _hideUntilUrl = "", System.Action<bool> _callback = null)
	{
		recenter();
		
		m_webview.Hide(false);
		m_webview.CleanCache();

		Debug.Log("[YRWebviewController] Load page: " + _url);
		loadPageRaw(_url, _hideUntilUrl, _callback);
	}

	protected void loadPageRaw(string _url, string _hideUntilUrl = "", System.Action<bool> _callback = null)
	{
		__callback = _callback;
		__hideUntilUrl = _hideUntilUrl;
		// The current URL is cleared so that a URL left from an earlier load cannot match the
		// awaited prefix.
		__currentUrl = string.Empty;
		// A pending prefix turns auto-show off, so intermediate pages stay hidden.
		m_webview.autoShowWhenLoadComplete = (__hideUntilUrl == string.Empty);
		m_webview.url = _url;
		m_webview.Load();
	}

	protected void loadBlank()
	{
		loadPageRaw("about:blank");
	}

	protected void onLoadBegin(UniWebView _webview, string _url)
	{
		Debug.Log("[YRWebviewController] On load begin: " + _url);
		__currentUrl = _url;
	}

	protected void onLoadComplete(UniWebView _webview, bool _success, string _error)
	{
		Debug.Log("[YRWebviewController] On load complete, stat=" + _success + ", error = " + _error);

		if (__hideUntilUrl != null)
		{
			// Once the awaited page has loaded, the view is shown and auto-show is turned back on
			// so later loads show themselves.
			if (__currentUrl.StartsWith(__hideUntilUrl))
			{
				Debug.Log("[YRWebviewController] That's the URL we were waiting for! We show the view");
				m_webview.Show(false);
				__hideUntilUrl = string.Empty;
				m_webview.autoShowWhenLoadComplete = true;
			}
		}
	}

	protected void onReceivedMessage(UniWebView _webview, UniWebViewMessage _message)
	{
		Debug.Log("[YRWebviewController] Message received:" + _message.rawMessage);
		if (string.Equals(_message.path, "close"))
		{
			// The close goes through the ISEventProcessor queue and passes false, meaning it did
			// not come from the close button.
			ISEventProcessor.QueueEvent(new System.Action<bool>(close), false);
		}
	}

	protected bool onShouldClose(UniWebView _webview)
	{
		return true;
	}

	public void onBtnClose()
	{
		Debug.Log ("[YRWebviewController] Close webview");
		close (true);
	}

	protected void close(bool _fromUserClick)
	{
		// The callback is saved first because loadBlank goes through loadPageRaw, which replaces
		// __callback with null.
		System.Action<bool> callback = __callback;

		loadBlank();
		m_webview.Hide(false);
		YRUIController.Instance.hideWebView();

		if (callback != null)
		{
			callback(_fromUserClick);
		}
	}

}
