using UnityEngine;
using System;
using System.Collections.Generic;

//! Keeps the stack of the UIScreens shown (the top one is the current screen) and shows the screens and popups
//! that are not one of the main screens (loading icon, buy lives, buy YRC, no more lives, coming soon, rider tip, skip bot wave).
public class UIController : Singleton<UIController>
{
    public float UIScreenTransitionTime = 0.3f;

    public UIScreenLoadingIcon m_LoadingIcon;
    public UIScreenWorldMap m_WorldMapInterface;
    public GameObject m_RegionBackButton;
    public UIScreenPopup m_Popup;
    public UIScreen m_BuyLivesScreen;
    public UIScreen m_BuyYRDScreen;
    public UIScreen m_NoMoreLivesScreen;
    public UIScreen m_ComingSoonScreen;
    public UILabel m_ComingSoonDate;
    public UIScreen m_RiderTipScreen;
    public UITexture m_RiderTipPicture;
    public UILocalize m_RiderTipText;
    public UILabel m_RiderTipName;
    public SimpleButton[] m_RiderTipLinks;          //!< instagram, facebook, twitter, web
    public UIScreen m_SkipBotWaveScreen;
    public UILabel m_SkipBotWavePrice;
    public SimpleButton m_SkipBotWaveButton;

    protected List<UIScreen> __screens = new List<UIScreen>();

    #region Screen stack

    //! The screen under a new one hides, unless the new one is a popup.
    public void PushScreen(UIScreen _screen)
    {
        UIScreen current = GetCurrentScreen();
        if (current != null && current != _screen && !_screen.IsPopUp())
            current.HideScreen();

        __screens.Remove(_screen);
        __screens.Add(_screen);
    }

    //! The screen hides; when it was the current one and not a popup, the screen under it shows again.
    public void PopScreen(UIScreen _screen)
    {
        bool wasCurrent = GetCurrentScreen() == _screen;
        if (!__screens.Remove(_screen))
            return;

        _screen.HideScreen();

        UIScreen current = GetCurrentScreen();
        if (wasCurrent && current != null && !_screen.IsPopUp())
            current.ShowScreen();
    }

    public void ClearScreenStack()
    {
        foreach (UIScreen screen in __screens)
            screen.HideScreen();
        __screens.Clear();
    }

    public UIScreen GetCurrentScreen()
    {
        return __screens.Count > 0 ? __screens[__screens.Count - 1] : null;
    }

    //! Ends the fades at once.
    public void SkipFadeInOuts()
    {
        foreach (UIScreenFadeIn fade in FindObjectsOfType<UIScreenFadeIn>())
            fade.Skip();
        foreach (UIScreenFadeOut fade in FindObjectsOfType<UIScreenFadeOut>())
            fade.Skip();
    }

    #endregion

    #region Interface

    public bool OnWorldMap
    {
        get { return m_WorldMapInterface.gameObject.activeSelf && !m_RegionBackButton.activeSelf; }
    }

    public void ShowLoadingIcon()
    {
        m_LoadingIcon.gameObject.SetActive(true);
    }

    public void HideLoadingIcon()
    {
        m_LoadingIcon.gameObject.SetActive(false);
    }

    public void ShowWorldMapInterface()
    {
        m_WorldMapInterface.gameObject.SetActive(true);
    }

    public void HideWorldMapInterface()
    {
        m_WorldMapInterface.gameObject.SetActive(false);
    }

    public void ShowRegionBackButton()
    {
        m_RegionBackButton.SetActive(true);
    }

    public void HideRegionBackButton()
    {
        m_RegionBackButton.SetActive(false);
    }

    #endregion

    #region Screens and popups

    public void ShowBuyLives()
    {
        m_BuyLivesScreen.PushScreen();
    }

    public void ShowBuyYRD()
    {
        m_BuyYRDScreen.PushScreen();
    }

    public void ShowNoMoreLives()
    {
        m_NoMoreLivesScreen.PushScreen();
    }

    public void ShowComingSoon(DateTime _date)
    {
        m_ComingSoonDate.text = _date.ToString("dd/MM/yyyy");
        m_ComingSoonScreen.PushScreen();
    }

    public void ShowRiderTip(string _rider, string _tipKey, string _firstName, string _lastName, string _linkInsta,
        string _linkFb, string _linkTwitter, string _linkWeb)
    {
        m_RiderTipPicture.mainTexture = UIScreenLocationChallenge.GetRiderTextureRaw(_rider);
        m_RiderTipText.key = _tipKey;
        m_RiderTipText.Localize();
        m_RiderTipName.text = _firstName + " " + _lastName;

        string[] links = { _linkInsta, _linkFb, _linkTwitter, _linkWeb };
        for (int i = 0; i < links.Length; i++)
        {
            string link = links[i];
            m_RiderTipLinks[i].gameObject.SetActive(link != string.Empty);
            m_RiderTipLinks[i].setCallback(() => ISUtils.OpenUrl(link));
        }

        m_RiderTipScreen.PushScreen();
    }

    //! The player pays for the bot to ride its next wave now.
    public void ShowSkipBotWaveScreen()
    {
        m_SkipBotWavePrice.text = GameConfig.GetPriceBossSkipWave().ToString();
        m_SkipBotWaveButton.setCallback(skipBotWave);
        m_SkipBotWaveScreen.PushScreen();
    }

    protected void skipBotWave()
    {
        m_SkipBotWaveScreen.PopScreen();

        int ret = YRJourneyApp.Instance.buySkipHeatBossRun();
        if (ret == 0)
            YRUIController.Instance.updateScreen_LevelBoss();
        else if (ret == -2)
            NotEnoughYRC();
        else
            ErrorBooster();
    }

    public void NotEnoughYRC()
    {
        UIScreenPopup.ShowPopupConfirmation("popup_buylives_needcash_title", "popup_buylives_needcash_content",
            "common_main_btn_no", null, "common_main_btn_yes", ShowBuyYRD);
    }

    public void ErrorBooster()
    {
        UIScreenPopup.ShowPopupInformation("shop_popup_error_title", "shop_popup_error_content", "common_main_btn_ok", null);
    }

    #endregion
}
