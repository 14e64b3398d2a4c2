using System;
using UnityEngine;
using Xunit;

//! The NGUI-era screen framework: the screen stack, the popup, SimpleButton
public class UIFrameworkTests : IDisposable
{
    public UIFrameworkTests() { EngineLoop.reset(); }
    public void Dispose() { EngineLoop.reset(); }

    static T screen<T>(string _name) where T : UIScreen
    {
        GameObject go = new GameObject(_name);
        go.AddComponent<UIPanel>();
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static T child<T>(Component _parent, string _name) where T : Component
    {
        GameObject go = new GameObject(_name);
        go.transform.parent = _parent.transform;
        return go.AddComponent<T>();
    }

    static SimpleButton button(Component _parent, string _name)
    {
        SimpleButton b = child<SimpleButton>(_parent, _name);
        child<UILocalize>(b, "Label");
        return b;
    }

    [Fact]
    public void screenStackPushesPopsAndClears()
    {
        UIController ui = UIController.Instance;
        UIScreen home = screen<UIScreen>("Home"), buyLives = screen<UIScreen>("BuyLives");

        home.PushScreen();
        buyLives.PushScreen();
        ui.SkipFadeInOuts();
        Assert.Same(buyLives, ui.GetCurrentScreen());
        Assert.False(home.IsDisplayed());

        buyLives.PopScreen();
        ui.SkipFadeInOuts();
        Assert.Same(home, ui.GetCurrentScreen());
        Assert.True(home.IsDisplayed());
        Assert.False(buyLives.IsDisplayed());

        ui.ClearScreenStack();
        ui.SkipFadeInOuts();
        Assert.Null(ui.GetCurrentScreen());
        Assert.False(home.IsDisplayed());
    }

    [Fact]
    public void popupButtonsCloseItAndCallTheirCallbacks()
    {
        UIScreenPopup popup = screen<UIScreenPopup>("Popup");
        popup.m_title = child<UILocalize>(popup, "Title");
        popup.m_content = child<UILocalize>(popup, "Content");
        popup.m_btnOk = button(popup, "OK");
        popup.m_btnNo = button(popup, "No");
        popup.m_btnYes = button(popup, "Yes");
        UIController.Instance.m_Popup = popup;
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
}
