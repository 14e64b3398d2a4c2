using System;
using UnityEngine;
using Xunit;

//! The NGUI-era screen framework: the screen stack, the popup, SimpleButton, a tutorial sequence
[Collection("scene")]
public class UIFrameworkTests : IDisposable
{
    public UIFrameworkTests() { EngineLoop.reset(); }
    public void Dispose() { EngineLoop.reset(); }

    //! A screen as the start builds it: hidden, its inspector fields filled with child objects.
    static T screen<T>(string _name) where T : UIScreen
    {
        T s = SceneBuilder.build<T>(_name, null, null, typeof(UIPanel));
        s.gameObject.SetActive(false);
        return s;
    }

    static T child<T>(Component _parent, string _name) where T : Component
    {
        GameObject go = new GameObject(_name);
        go.transform.parent = _parent.transform;
        return go.AddComponent<T>();
    }

    //! The fades end at once, then a frame runs.
    static void settle()
    {
        UIController.Instance.SkipFadeInOuts();
        EngineLoop.step();
    }

    [Fact]
    public void screenStackPushesPopsAndClears()
    {
        UIController ui = UIController.Instance;
        UIScreen home = screen<UIScreen>("Home"), buyLives = screen<UIScreen>("BuyLives");

        home.PushScreen();
        buyLives.PushScreen();
        settle();
        Assert.Same(buyLives, ui.GetCurrentScreen());
        Assert.False(home.IsDisplayed());

        buyLives.PopScreen();
        settle();
        Assert.Same(home, ui.GetCurrentScreen());
        Assert.True(home.IsDisplayed());
        Assert.False(buyLives.IsDisplayed());

        ui.ClearScreenStack();
        settle();
        Assert.Null(ui.GetCurrentScreen());
        Assert.False(home.IsDisplayed());
    }

    [Fact]
    public void popupButtonsCloseItAndCallTheirCallbacks()
    {
        UIScreenPopup popup = UIController.Instance.m_Popup = screen<UIScreenPopup>("Popup");
        UIScreen home = screen<UIScreen>("Home");
        home.PushScreen();
        string answer = null;

        UIScreenPopup.ShowPopupConfirmation("title", "content", "no", () => answer = "no", "yes", () => answer = "yes");
        Assert.Same(popup, UIController.Instance.GetCurrentScreen());
        Assert.True(home.IsDisplayed());
        UICamera.Click(popup.m_btnYes.gameObject);
        Assert.Equal("yes", answer);
        Assert.Same(home, UIController.Instance.GetCurrentScreen());

        UIScreenPopup.ShowPopupConfirmation("title", "content", "no", () => answer = "no", "yes", () => answer = "yes");
        UICamera.Click(popup.m_btnNo.gameObject);
        Assert.Equal("no", answer);

        UIScreenPopup.ShowPopupInformation("title", "content", "ok", () => answer = "ok");
        Assert.False(UICamera.Click(popup.m_btnYes.gameObject));
        UICamera.Click(popup.m_btnOk.gameObject);
        Assert.Equal("ok", answer);
        Assert.Same(home, UIController.Instance.GetCurrentScreen());
    }

    [Fact]
    public void simpleButtonClickRunsItsCallback()
    {
        SimpleButton b = new GameObject("Button").AddComponent<SimpleButton>();
        int clicks = 0;
        b.setCallback(() => clicks++);

        UICamera.Click(b.gameObject);
        Assert.Equal(1, clicks);
    }

    //! The app with its plug-ins only: the tutorial plug-in keeps the tutorials done.
    class TutorialApp : YRJourneyApp
    {
        public TutorialApp() { initPlugins(); }
    }

    static TutorialStep step(Component _sequence, string _messageKey, params SimpleButton[] _buttons)
    {
        TutorialStep s = child<TutorialStep>(_sequence, "Step");
        s.TutorialMessageKey = _messageKey;
        s.Highlights = new System.Collections.Generic.List<DeepLinkHighlight>();
        s.Buttons = new System.Collections.Generic.List<SimpleButton>(_buttons);
        return s;
    }

    [Fact]
    public void tutorialSequenceStepsToItsEndAndStoresItsKey()
    {
        new TutorialApp();
        AnalyticsManager analytics = new GameObject("Analytics").AddComponent<AnalyticsManager>();
        analytics.googleAnalytics = analytics.gameObject.AddComponent<GoogleAnalyticsV4>();
        new GameObject("Swrve").AddComponent<SwrveComponent>();
        TutorialGUIManager gui = new GameObject("Tutorial GUI").AddComponent<TutorialGUIManager>();
        gui.m_camera = new GameObject("Camera").AddComponent<Camera>();
        foreach (string side in new[] { "TOP RIGHT", "TOP LEFT" })
        {
            GameObject panel = child<Transform>(gui, side).gameObject;
            child<UILocalize>(panel.transform, "Label - Text");
            child<Transform>(panel.transform, "Button - OK");
        }
        SimpleButton play = new GameObject("Play").AddComponent<SimpleButton>();
        SimpleButton shop = new GameObject("Shop").AddComponent<SimpleButton>();
        int plays = 0, shops = 0;
        play.setCallback(() => plays++);
        shop.setCallback(() => shops++);
        TutorialSequence sequence = child<TutorialSequence>(new GameObject("Tutorials").AddComponent<TutorialManager>(), "Sequence");
        sequence.TutorialSequenceId = "challenge_welcome";
        sequence.TutorialSteps = new System.Collections.Generic.List<TutorialStep> { step(sequence, "tuto_play", play), step(sequence, "tuto_ok") };
        EngineLoop.step();

        TutorialManager.StartTutorialSequence("challenge_welcome");
        Assert.True(TutorialManager.InTutorial());
        UICamera.Click(shop.gameObject);
        UICamera.Click(play.gameObject);
        Assert.Equal(0, shops);
        Assert.Equal(1, plays);

        TutorialManager.TutorialNextStep();
        Assert.True(gui.OKButtonRight.activeSelf);
        TutorialManager.TutorialNextStep();
        Assert.False(TutorialManager.InTutorial());
        Assert.True(YRJourneyApp.Instance.isTutorialDoneByUser("challenge_welcome"));
        UICamera.Click(shop.gameObject);
        Assert.Equal(1, shops);
    }
}
