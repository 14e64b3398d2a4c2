/*
 * Checks `UIController`'s screen stack and `UIScreenPopup`'s buttons in a scene that `EngineLoop`
 * steps by hand. Each test builds hidden screens with `SceneBuilder` and settles fades before it
 * checks which screens are displayed. Resetting the loop before and after every test keeps scene
 * objects from leaking between tests. The `scene` collection makes xUnit run these tests one after
 * another with the other tests that share it.
 */
using System;
using UnityEngine;
using Xunit;

//! The NGUI-era screen framework: the screen stack, the popup
[Collection("scene")]
public class UIFrameworkTests : IDisposable
{
    /// <summary>
    /// Resetting in both the constructor and `Dispose` leaves a fresh loop no matter how the
    /// previous test ended.
    /// </summary>
    public UIFrameworkTests() { EngineLoop.reset(); }
    public void Dispose() { EngineLoop.reset(); }

    //! A screen as the start builds it: hidden, its inspector fields filled with child objects.
    static T screen<T>(string _name) where T : UIScreen
    {
        // Each screen is built with a `UIPanel` component and hidden, as it would be at start.
        T s = SceneBuilder.build<T>(_name, null, null, typeof(UIPanel));
        s.gameObject.SetActive(false);
        return s;
    }

    //! The fades end at once, then a frame runs.
    static void settle()
    {
        // Skipping the fades lets a single step finish every show and hide transition.
        UIController.Instance.SkipFadeInOuts();
        EngineLoop.step();
    }

    [Fact]
    public void screenStackPushesPopsAndClears()
    {
        UIController ui = UIController.Instance;
        UIScreen home = screen<UIScreen>("Home"), buyLives = screen<UIScreen>("BuyLives");

        // Pushing `buyLives` over `home` makes it current and hides `home` once settled.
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

        // Clearing the stack leaves no current screen and hides every screen that was on it.
        ui.ClearScreenStack();
        settle();
        Assert.Null(ui.GetCurrentScreen());
        Assert.False(home.IsDisplayed());
    }

    [Fact]
    public void popupButtonsCloseItAndCallTheirCallbacks()
    {
        // The popup is stored in `m_Popup` because the static `ShowPopup` methods use that field.
        UIScreenPopup popup = UIController.Instance.m_Popup = screen<UIScreenPopup>("Popup");
        UIScreen home = screen<UIScreen>("Home");
        home.PushScreen();
        string answer = null;

        UIScreenPopup.ShowPopupConfirmation("title", "content", "no", () => answer = "no", "yes", () => answer = "yes");
        // The popup becomes the current screen without hiding `home` beneath it, and any answer
        // button closes it again.
        Assert.Same(popup, UIController.Instance.GetCurrentScreen());
        Assert.True(home.IsDisplayed());
        UICamera.Click(popup.m_btnYes.gameObject);
        Assert.Equal("yes", answer);
        Assert.Same(home, UIController.Instance.GetCurrentScreen());

        UIScreenPopup.ShowPopupConfirmation("title", "content", "no", () => answer = "no", "yes", () => answer = "yes");
        UICamera.Click(popup.m_btnNo.gameObject);
        Assert.Equal("no", answer);

        UIScreenPopup.ShowPopupInformation("title", "content", "ok", () => answer = "ok");
        // Clicking Yes does nothing on an information popup, so `Click` returns false.
        Assert.False(UICamera.Click(popup.m_btnYes.gameObject));
        UICamera.Click(popup.m_btnOk.gameObject);
        Assert.Equal("ok", answer);
        Assert.Same(home, UIController.Instance.GetCurrentScreen());
    }
}
