using System;
using UnityEngine;

//! The main scene, built in code as the editor's scene holds it: the host's services, the engine, the UI root with
//! its eight screens and the framework's screens, the prefabs the code loads, and the app's driver.
public static class MainScene
{
    public static YRJourneyAppLauncher build()
    {
        EngineLoop.reset();
        SceneBuilder.reset();
        prefabParts();
        SceneBuilder.build<SwrveComponent>("SwrveComponent");
        SceneBuilder.build<AnalyticsManager>("AnalyticsManager", null, a => a.googleAnalytics = a.gameObject.AddComponent<GoogleAnalyticsV4>());
        SceneBuilder.build<GameManager>("GameManager");
        Camera camera = SceneBuilder.build<Camera>("UICamera");
        camera.tag = "MainCamera";
        SceneBuilder.build<UICameraAnimator>("CameraAnimator");
        SceneBuilder.build<LifeManager>("LifeManager");
        YRLauncher engine = EngineScene.build();
        prefabs();
        SceneBuilder.build<TutorialManager>("TutorialManager", null, t => tutorials(t.transform));
        tutorialGUI(camera);
        SceneBuilder.build<YRUIController>("UI", null, ui =>
        {
            Transform root = ui.transform;
            ui.m_ScreenHome = screen<YRHomeView>("Home", root);
            ui.m_ScreenShop = screen<YRShopView>("Shop", root);
            ui.m_ScreenWorldMap = screen<YRWorldMapView>("WorldMap", root);
            ui.m_ScreenRegionMap = screen<YRRegionMapView>("RegionMap", root);
            ui.m_ScreenLevelInfos = screen<YRLevelInfosView>("LevelInfos", root);
            ui.m_ScreenLevelBoss = screen<YRLevelBossView>("LevelBoss", root);
            ui.m_ScreenTricks = screen<YRTricksView>("Tricks", root);
            ui.m_ScreenGameplay = screen<YRGamePlayView>("Gameplay", root, v =>
            {
                v.m_engine = engine;
                v.m_riderDisplay = engine.GetComponentInChildren<YRRiderDisplay>(true);
            });
            ui.m_audio = ui.gameObject.AddComponent<AudioListener>();
            UIController framework = ui.gameObject.AddComponent<UIController>();
            framework.m_BuyLivesScreen = packs<SB_BuyLivesPack>("BuyLives", root, (b, i) => { b.packId = new[] { "lives_1", "lives_10", "lives_25", "lives_100" }[i]; });
            framework.m_BuyYRDScreen = packs<SB_BuyYRDPack>("BuyYRC", root, (b, i) => { b.ProductId = "yrc_pack_" + (i + 1); });
            SceneBuilder.fill(framework, 0);
            foreach (var f in typeof(UIController).GetFields())
                if (f.GetValue(framework) is UIScreen s) s.gameObject.SetActive(false);
        });
        return SceneBuilder.build<YRJourneyAppLauncher>("App");
    }

    //! A screen: its view, with a UIScreen and a UIPanel on the same object.
    static GameObject screen<V>(string name, Transform parent, Action<V> setup = null) where V : Component
    {
        return SceneBuilder.build<V>(name, parent, setup, typeof(UIPanel), typeof(UIScreen)).gameObject;
    }

    //! A shop screen of four pack buttons, each with its Active/Inactive/Selected looks.
    static UIScreen packs<B>(string name, Transform parent, Action<B, int> setup) where B : SimpleButton
    {
        return SceneBuilder.build<UIScreen>(name, parent, s =>
        {
            for (int i = 0; i < 4; i++)
                SceneBuilder.build<B>("Pack" + (i + 1), s.transform, b => setup(b, i));
        });
    }

    //! What the prefabs of these types hold beside their inspector fields.
    static void prefabParts()
    {
        SceneBuilder.empty.Add("TutorialSequence.RequiredScreenToStart");
        SceneBuilder.parts[typeof(UIScreen)] = c => { if (c.GetComponent<UIPanel>() == null) c.gameObject.AddComponent<UIPanel>(); };
        SceneBuilder.parts[typeof(UILocalize)] = c => c.gameObject.AddComponent<UILabel>();
        SceneBuilder.parts[typeof(UIScreenPopup)] = c =>
        {
            UIScreenPopup p = (UIScreenPopup)c;
            p.m_txtOk = buttonText(p.m_btnOk = SceneBuilder.child(c.transform, "btnOk", typeof(SimpleButton)) as SimpleButton);
            p.m_txtNo = buttonText(p.m_btnNo = SceneBuilder.child(c.transform, "btnNo", typeof(SimpleButton)) as SimpleButton);
            p.m_txtYes = buttonText(p.m_btnYes = SceneBuilder.child(c.transform, "btnYes", typeof(SimpleButton)) as SimpleButton);
        };
        SceneBuilder.parts[typeof(YRWorldMapBtnRegion)] = c => c.gameObject.AddComponent<UISprite>();
        SceneBuilder.parts[typeof(HUDAlert)] = c =>
        {
            c.gameObject.AddComponent<TweenScale>();
            Transform labels = SceneBuilder.child(c.transform, "Labels").transform;
            SceneBuilder.child(labels, "Label - Title", typeof(UILabel));
            SceneBuilder.child(labels, "Label - Subtitle", typeof(UILabel));
        };
        SceneBuilder.parts[typeof(UIScoreDisplay)] = c => SceneBuilder.child(c.transform, "Label - Score", typeof(UILabel));
        SceneBuilder.parts[typeof(SB_BuyYRDPack)] = SceneBuilder.parts[typeof(SB_BuyLivesPack)] = c =>
        {
            foreach (string look in new[] { "Active", "Inactive", "Selected" })
                SceneBuilder.child(SceneBuilder.child(c.transform, look).transform, "Label", typeof(UILabel));
        };
    }

    //! A button's text, its child.
    static UILocalize buttonText(Component button) { return SceneBuilder.child(button.transform, "txt", typeof(UILocalize)) as UILocalize; }

    //! The objects the code loads from Resources or instantiates.
    static void prefabs()
    {
        SceneBuilder.prefab<YRRegionMapSpotWidget>("RegionMapSpotWidget", "Prefabs/WorldMap/RegionMapSpotWidget");
        SceneBuilder.prefab<YRWorldMapRegionWidget>("WorldMapRegionWidget", "Prefabs/WorldMap/WorldMapRegionWidget");
        SceneBuilder.prefab<ShopItem>("Shop Item Prefab", "Shop Item Prefab").gameObject.AddComponent<UIDragPanelContents>();
        SceneBuilder.prefab<UILabel>("Shop Delimiter", "Shop Delimiter");
        SceneBuilder.prefab<TrickItem>("Trick Item Prefab", "Trick Item Prefab");
        UIChallenge challenge = SceneBuilder.prefab<UIChallenge>("Challenge", "Challenge");
        SceneBuilder.child(challenge.transform, "SUCCESS");
        SceneBuilder.child(challenge.transform, "FAILURE");
        SceneBuilder.child(challenge.transform, "Label - Challenge Text", typeof(UILabel));
        SceneBuilder.child(challenge.transform, "Sprite - Challenge Icon", typeof(UISprite));
    }

    //! One sequence of one step for each tutorial the main screens start.
    static void tutorials(Transform manager)
    {
        foreach (string key in new[] { "world_welcome", "region_welcome", "region_shop", "region_boss", "challenge_welcome", "shop_welcome", "trick_welcome", "boss_welcome", "wave_welcome", "ingame_intro" })
            SceneBuilder.build<TutorialSequence>(key, manager, s =>
            {
                s.TutorialSequenceId = key;
                s.TutorialSteps = new System.Collections.Generic.List<TutorialStep> { SceneBuilder.build<TutorialStep>("step", s.transform, t => t.TutorialMessageKey = key + "_txt_1") };
            });
    }

    //! The tutorial's message panels, right and left, each with its text and OK button.
    static void tutorialGUI(Camera camera)
    {
        SceneBuilder.build<TutorialGUIManager>("TutorialGUI", null, g =>
        {
            g.m_camera = camera;
            foreach (string side in new[] { "TOP RIGHT", "TOP LEFT" })
            {
                Component panel = SceneBuilder.child(g.transform, side);
                SceneBuilder.child(panel.transform, "Label - Text", typeof(UILocalize));
                SceneBuilder.child(panel.transform, "Button - OK");
            }
        });
    }
}
