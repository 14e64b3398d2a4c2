using UnityEngine;

//! The interface over the world and region maps: the quiver shop and tricks buttons, the user account buttons (incognito warning or exit),
//! the sale badge on the shop button and the region map's back button (UIController shows it on the region map).
public class UIScreenWorldMap : UIScreen
{
    public SimpleButton m_btnShop = null;
    public SimpleButton m_btnTricks = null;
    public SimpleButton m_btnBack = null;
    public SimpleButton m_btnUserWarning = null;
    public SimpleButton m_btnUserExit = null;
    public GameObject m_shopSpecial = null;

    public void setCallbacks(System.Action _userWarning, System.Action _userExit)
    {
        m_btnUserWarning.setCallback(_userWarning);
        m_btnUserExit.setCallback(_userExit);
        m_btnShop.setCallback(() => YRUIController.Instance.showScreen_Shop());
        m_btnTricks.setCallback(() => YRUIController.Instance.showScreen_Tricks());
        m_btnBack.setCallback(() => YRUIController.Instance.showScreen_WorldMap());
    }

    public void showSpecialOnShop(bool _show)
    {
        m_shopSpecial.SetActive(_show);
    }

    public void showUserAccountBtn(bool _userIncognito)
    {
        m_btnUserWarning.gameObject.SetActive(_userIncognito);
        m_btnUserExit.gameObject.SetActive(!_userIncognito);
    }
}
