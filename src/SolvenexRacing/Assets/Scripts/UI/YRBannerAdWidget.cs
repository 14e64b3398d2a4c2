using UnityEngine;
using UnityEngine.UI;

// Manage ad appearance by GameObject enable/disable
public class YRBannerAdWidget: MonoBehaviour
{
    public string m_adIdAndroid;
    public string m_adIdIOS;
    public Vector2 m_topLeft = Vector2.zero;
    public Vector2 m_bottomRight = Vector2.zero;

    public YRBannerAdWidget()
    {

    }

    public void OnEnable()
    {
        if(!YRUIController.IsReady()) return;
        showAd();
    }

    public void OnDisable()
    {
        if(!YRUIController.IsReady()) return;
        hideAd();
    }

	// PROTECTED

    protected void showAd()
    {
        // Get scale of canvas lock by screen
        CanvasScaler canvasScaler = GetComponentInParent<CanvasScaler>();
        Vector2 scaler = Vector2.one;
        if(canvasScaler) {
            scaler.x = (float)Screen.width / canvasScaler.referenceResolution.x;
            scaler.y = (float)Screen.height / canvasScaler.referenceResolution.y;
        }
        Debug.Log("Screen: width=" + Screen.width + ", height=" + Screen.height + " => scaler=" + scaler.ToString());

        // Compute ad container size
        Vector2 adPosition = new Vector2(m_topLeft.x * scaler.x, m_topLeft.y * scaler.y);
        Vector2 adPosition2 = new Vector2(m_bottomRight.x * scaler.x, m_bottomRight.y * scaler.y);

        // Adapt for uniwebview resolution
        float ratioWidth = (float)UniWebViewHelper.screenWidth / (float)Screen.width;
        float ratioHeight = (float)UniWebViewHelper.screenHeight / (float)Screen.height;

        adPosition.x = adPosition.x * ratioWidth;
        adPosition.y = adPosition.y * ratioHeight;
        adPosition2.x = adPosition2.x * ratioWidth;
        adPosition2.y = adPosition2.y * ratioHeight;

        Debug.Log("Ratio width = " + ratioWidth + ", height = " + ratioHeight);
        
        Vector2 adSize = new Vector2(320, 50);
        int width = Mathf.FloorToInt(adPosition2.x-adPosition.x);
        int height = Mathf.FloorToInt(adPosition2.y-adPosition.y);
        Debug.Log("Width = " + width + ", height = " + height);
        Debug.Log("AdSize = " + adSize);
        Debug.Log("AdPosition = " + adPosition);
	    
        if(adSize.x > 0 && adSize.y > 0) {
                string adId = string.Empty;

            #if UNITY_IOS
                adId = m_adIdIOS;
            #elif UNITY_ANDROID
                adId = m_adIdAndroid;
            #endif
            
            YRUIController.Instance.showAd(adId, adSize, adPosition);
        }
    }

    protected void hideAd()
    {
        YRUIController.Instance.hideAd();
    }

    // STATIC

    public static Vector2 FindBestAdSize(int _width, int _height)
    {
        Vector2 result = Vector2.zero;

        if(_width >= 728 && _height >= 90) {
            result.x = 728;
            result.y = 90;
        
        } else if(_width >= 468 && _height >= 60) {
            result.x = 468;
            result.y = 60;
        
        } else if(_width >= 320 && _height >= 50) {
            result.x = 320;
            result.y = 50;
        
        } else if(_width >= 300 && _height >= 250) {
            result.x = 300; 
            result.y = 250;
        }

        return result;
    }
}
