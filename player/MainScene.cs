using System;
using System.Reflection;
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
        tutorialGUI(SceneBuilder.build<TutorialManager>("TutorialManager", null, t => tutorials(t.transform)));
        SceneBuilder.build<YRUIController>("UI", null, ui =>
        {
            Transform root = ui.transform;
            ui.m_ScreenHome = screen<YRHomeView>("Home", root);
            ui.m_ScreenShop = screen<YRShopView>("Shop", root);
            ui.m_ScreenWorldMap = screen<YRWorldMapView>("WorldMap", root);
            ui.m_ScreenRegionMap = screen<YRRegionMapView>("RegionMap", root, regionMap);
            ui.m_ScreenLevelInfos = screen<YRLevelInfosView>("LevelInfos", root);
            ui.m_ScreenLevelBoss = screen<YRLevelBossView>("LevelBoss", root, null, typeof(UIScreenCompetitionHeat));
            ui.m_ScreenTricks = screen<YRTricksView>("Tricks", root, null, typeof(UIScreenTricks));
            ui.m_ScreenGameplay = screen<YRGamePlayView>("Gameplay", root, v =>
            {
                v.m_engine = engine;
                v.m_riderDisplay = engine.GetComponentInChildren<YRRiderDisplay>(true);
            });
            gameplayHUD(ui.m_ScreenGameplay.GetComponent<YRGamePlayView>());
            ui.m_audio = ui.gameObject.AddComponent<AudioListener>();
            UIController framework = ui.gameObject.AddComponent<UIController>();
            framework.m_BuyLivesScreen = packs<SB_BuyLivesPack>("BuyLives", root, livesPack);
            framework.m_BuyYRDScreen = packs<SB_BuyYRDPack>("BuyYRC", root, (b, i) => { b.ProductId = "yrc_pack_" + (i + 1); });
            livesParts();
            comingSoon(framework);
            nest(framework, "SkipBotWaveScreen", "SkipBotWavePrice", "SkipBotWaveButton");
            message(SceneBuilder.child(framework.m_SkipBotWaveScreen.transform, "btnClose"), framework.m_SkipBotWaveScreen, "PopScreen");
            SceneBuilder.fill(framework, 0);
            mapInterface(ui, framework);
            livesScreens(root, framework);
            tutorialSteps(framework);
            foreach (var f in typeof(UIController).GetFields())
                if (f.GetValue(framework) is UIScreen s) s.gameObject.SetActive(false);
        });
        SceneBuilder.build<IAPManager>("IAPManager");
        return SceneBuilder.build<YRJourneyAppLauncher>("App");
    }

    //! A screen: its view, with a UIScreen (or the screen's own kind, which brings its UIPanel) on the same object.
    static GameObject screen<V>(string name, Transform parent, Action<V> setup = null, Type kind = null) where V : Component
    {
        return SceneBuilder.build<V>(name, parent, setup, kind ?? typeof(UIScreen)).gameObject;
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
        SceneBuilder.parts[typeof(UIScreen)] = c => { if (c.GetComponent<UIPanel>() == null) c.gameObject.AddComponent<UIPanel>(); };
        SceneBuilder.empty.Add("TutorialSequence.RequiredScreenToStart");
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

    //! The objects the code loads from Resources or instantiates.
    static void prefabs()
    {
        journeyParts();
        shopParts();
        SceneBuilder.prefab<YRRegionMapSpotWidget>("RegionMapSpotWidget", "Prefabs/WorldMap/RegionMapSpotWidget");
        SceneBuilder.prefab<YRWorldMapRegionWidget>("WorldMapRegionWidget", "Prefabs/WorldMap/WorldMapRegionWidget");
        SceneBuilder.prefab<ShopItem>("Shop Item Prefab", "Shop Item Prefab").gameObject.AddComponent<UIDragPanelContents>();
        SceneBuilder.prefab<UILabel>("Shop Delimiter", "Shop Delimiter");
        SceneBuilder.prefab<TrickItem>("Trick Item Prefab", "Trick Item Prefab");
        foreach (string model in "bodyboard/crescent_tail bodyboard/bat_tail bodyboard_fins/delta_shape bodyboard_fins/msviper_shape bodyboard_fins/ally_shape wetsuit/boardshort wetsuit/wetsuit tshirt/tshirt".Split(' '))
            SceneBuilder.prefab<MeshRenderer>(model, YRMaterialFactory.PATH_SHOP_PREFAB + "/" + model).gameObject.AddComponent<MeshFilter>();
        UIChallenge challenge = SceneBuilder.prefab<UIChallenge>("Challenge", "Challenge");
        SceneBuilder.child(challenge.transform, "SUCCESS");
        SceneBuilder.child(challenge.transform, "FAILURE");
        SceneBuilder.child(challenge.transform, "Label - Challenge Text", typeof(UILabel));
        SceneBuilder.child(challenge.transform, "Sprite - Challenge Icon", typeof(UISprite));
    }

    //! The on-screen buttons of a gameplay layout ("field:pressFunction[:releaseFunction]"): each a visual input button whose
    //! press and release messages go to the gameplay view (set by gameplayHUD); the layout's fields (GameObject and its UIButton) set.
    static void inputButtons(Component layout, string buttons)
    {
        foreach (string spec in buttons.Split(' '))
        {
            string[] p = spec.Split(':');
            YRVisualInputButton b = (YRVisualInputButton)SceneBuilder.child(layout.transform, p[0], typeof(YRVisualInputButton));
            b.gameObject.AddComponent<BoxCollider>();
            b.button = b.gameObject.AddComponent<UIButton>();
            b.gameObject.AddComponent<UIButtonMessage>().functionName = p[1];
            b.gameObject.AddComponent<UIButtonMessage>().functionName = p.Length > 2 ? p[2] : "";
            SceneBuilder.fill(b, 1);
            layout.GetType().GetField(p[0])?.SetValue(layout, b.gameObject);
            layout.GetType().GetField(p[0].Replace("Bottom", "Bot") + "_btn")?.SetValue(layout, b.button);
        }
    }

    //! The gameplay HUD: its buttons' messages sent to the view, the cutback gauge.
    static void gameplayHUD(YRGamePlayView view)
    {
        foreach (UIButtonMessage m in view.GetComponentsInChildren<UIButtonMessage>(true)) m.target = view.gameObject;
        SceneBuilder.fill((UICutbackInfo)SceneBuilder.child(view.transform, "CutbackInfo", typeof(UICutbackInfo)), 1);
    }

    //! The coming soon screen: the region's date, a button that closes it.
    static void comingSoon(UIController framework)
    {
        nest(framework, "ComingSoonScreen", "ComingSoonDate");
        message(SceneBuilder.child(framework.m_ComingSoonScreen.transform, "btnClose"), framework.m_ComingSoonScreen, "PopScreen");
    }

    //! One interface over the world and region maps: the framework's, which the two map views share.
    static void mapInterface(YRUIController ui, UIController framework)
    {
        ui.m_ScreenWorldMap.GetComponent<YRWorldMapView>().m_worldMap = ui.m_ScreenRegionMap.GetComponent<YRRegionMapView>().m_worldMap = framework.m_WorldMapInterface;
        framework.m_RegionBackButton = framework.m_WorldMapInterface.m_btnBack.gameObject;
    }

    //! What the map, spot and level widgets hold: the region's clickable overlay, the icons that a state shows under one holder.
    static void journeyParts()
    {
        SceneBuilder.empty.UnionWith(new[] { "YRWorldMapView.m_worldMap", "YRRegionMapView.m_worldMap", "UIController.m_RegionBackButton" });
        SceneBuilder.parts[typeof(UILocalize)] = c => { if (c.GetComponent<UILabel>() == null) c.gameObject.AddComponent<UILabel>(); };
        SceneBuilder.parts[typeof(UIScreenPopup)] = c =>
        {
            foreach (string b in new[] { "Ok", "No", "Yes" }) nest(c, "btn" + b, "txt" + b);
        };
        SceneBuilder.parts[typeof(YRWaveStartInputLayout)] = c => inputButtons(c, "startLeft:onTakeoffLeft startRight:onTakeoffRight startBottomLeft:onTakeoffBottomLeft startBottomRight:onTakeoffBottomRight");
        SceneBuilder.parts[typeof(YRGameplayInputLayout)] = c => inputButtons(c, "upBtn:onRidingDirectionUp:onRidingDirectionStop downBtn:onRidingDirectionDown:onRidingDirectionStop "
            + "stallBtn:onStallStart:onStallStop tubeBtn:onClaimStart:onClaimStop cutbackBtn:onCutbackStart:onTurnStop cameraBtn:onChangeCamera exitBtn:onDoExit");
        SceneBuilder.parts[typeof(UITubeInfo)] = c => nest(c, "tubeinfo", "longSprite", "superLongSprite", "timeBonusLbl", "deepSprite", "superDeepSprite", "depthBonusLbl", "claimSprite", "claimBonusLbl", "ScoreLbl");
        SceneBuilder.parts[typeof(UICutbackInfo)] = c => nest(c, "cutbackInfo", "progressBarRootTr", "speedCheck", "fullCutback", "currentValue");
        SceneBuilder.parts[typeof(UITrickWheel)] = c =>
        {
            UITrickWheel wheel = (UITrickWheel)c;
            for (int i = 0; i < 8; i++)
            {
                wheel.m_active[i] = SceneBuilder.child(c.transform, "active_" + (YRSwipeDirection)(i + 1)).gameObject;
                wheel.m_disabled[i] = SceneBuilder.child(c.transform, "disabled_" + (YRSwipeDirection)(i + 1)).gameObject;
            }
        };
        SceneBuilder.parts[typeof(YRWorldMapBtnRegion)] = c => c.gameObject.AddComponent<UISprite>();
        SceneBuilder.parts[typeof(YRWorldMapRegionWidget)] = c => nest(c, "Infos", "IconLocked", "IconUnlocked", "IconStar", "StarsUnlocked");
        SceneBuilder.parts[typeof(YRRegionMapSpotWidget)] = c => nest(c, "StatusUnlocked", "Star1", "Star2", "Star3", "StarBackground", "WaveIcon", "BossIcon");
        SceneBuilder.parts[typeof(UIScreenLocationChallenge)] = c =>
        {
            nest(c, "result", "success", "failure", "score");
            nest(c, "specialEvent", "btnEventMoreInfos");
            nest(c, "btnReplay", "videoAvailable");
        };
    }

    //! The shop item's name, its price label in its price look; the tricks screen's control and locked looks with their labels; the boss
    //! heat's scores and preparation pages with their parts, a score table's labels in it, one label or icon a player.
    static void shopParts()
    {
        SceneBuilder.parts[typeof(ShopItem)] = c =>
        {
            field(c, "name", c.transform);
            nest(c, "price", "priceLbl");
        };
        SceneBuilder.parts[typeof(UIScreenTricks)] = c =>
        {
            nest(c, "control", "controlType", "controlSwipe");
            nest(c, "locked", "lockedRegion");
        };
        SceneBuilder.parts[typeof(UIScreenCompetitionHeat)] = c =>
        {
            players(c, c.transform, "headerImgPlayer");
            players(c, c.transform, "headerRankPlayer", 4);
            nest(c, "endEvent", "endEventTimer");
            Transform scores = field(c, "scores", c.transform);
            foreach (string f in "scoreHeaderName scoreHeaderRunNumber scoreHeaderImg scoreTotal".Split(' ')) players(c, scores, f);
            foreach (string t in new[] { "Best1", "Best2", "Last" }) players(c, field(c, "table" + t, scores), "score" + t);
            foreach (string f in "success failure btnScoreNext btnScoreExtra btnScoreFinish".Split(' ')) field(c, f, scores);
            field(c, "nextWaveTimer", field(c, "btnNextWave", scores));
            Transform prepa = field(c, "prepa", c.transform);
            foreach (string f in "prepaTargetTxt prepaTargetNeedScore prepaTargetNeedTxt1 prepaTargetNeedTxt2 btnPreparationPrevious btnPlayRun".Split(' ')) field(c, f, prepa);
            SceneBuilder.fill(field(c, "prepaCost", prepa).GetComponent<UIBoosterCostWidget>(), 1);
        };
    }

    //! An array field (m_NAME) set with children of its element type under the parent: NAME1, NAME2... (one a player by default).
    static void players(Component c, Transform parent, string name, int count = UIScreenCompetitionHeat.NB_PLAYERS)
    {
        FieldInfo f = c.GetType().GetField("m_" + name);
        Type type = f.FieldType.GetElementType();
        Array items = Array.CreateInstance(type, count);
        for (int i = 0; i < count; i++)
        {
            Component child = SceneBuilder.child(parent, name + (i + 1), type == typeof(GameObject) ? null : type);
            items.SetValue(type == typeof(GameObject) ? (object)child.gameObject : child, i);
        }
        f.SetValue(c, items);
    }

    //! The inspector fields (m_NAME or NAME) set with children of their type under the holder (itself a field), as the prefab nests them.
    static void nest(Component c, string holder, params string[] fields)
    {
        Transform h = field(c, holder, c.transform);
        foreach (string f in fields) field(c, f, h);
    }

    static Transform field(Component c, string name, Transform parent)
    {
        var f = c.GetType().GetField("m_" + name) ?? c.GetType().GetField(name);
        Component child = SceneBuilder.child(parent, name, f.FieldType == typeof(GameObject) ? null : f.FieldType);
        f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)child.gameObject : child);
        return child.transform;
    }

    //! The region map's background: a quad showing the region's texture; the art of the dotted lines to the spots.
    static void regionMap(YRRegionMapView view)
    {
        Resources.Register("Interface/DashedLine/DotLineMat", Resources.Load<Material>("Interface/DashedLine/DotLineMat"));
        Resources.Register("Interface/DashedLine/Dot", Resources.Load<Texture2D>("Interface/DashedLine/Dot"));
        view.m_Background = SceneBuilder.child(view.transform, "Background", typeof(MeshRenderer)).gameObject;
    }

    //! The tutorial's message panels (right and left), each with its text and an OK button that moves the tutorial on.
    static void tutorialGUI(TutorialManager manager)
    {
        foreach (string field in "MessageLocalizeRight MessageLocalizeLeft OKButtonRight OKButtonLeft PanelRight PanelLeft".Split(' '))
            SceneBuilder.empty.Add("TutorialGUIManager." + field);
        SceneBuilder.build<TutorialGUIManager>("TutorialGUI", null, g =>
        {
            foreach (string side in new[] { "TOP RIGHT", "TOP LEFT" })
            {
                Transform panel = SceneBuilder.child(g.transform, side).transform;
                SceneBuilder.child(panel, "Label - Text", typeof(UILabel)).gameObject.AddComponent<UILocalize>();
                message(SceneBuilder.child(panel, "Button - OK"), manager, "TutorialNextStep");
            }
        });
    }

    //! One sequence of one step for each tutorial the code starts: maps, shop, tricks, boss, level infos, gameplay.
    static void tutorials(Transform manager)
    {
        string keys = "world_welcome worldmap_unlock region_welcome region_shop region_lastspot region_end region_welcome2 region_boss "
            + "worldmap_trick worldmap_trick_elrollo worldmap_trick_airreverse worldmap_trick_reversespin worldmap_trick_ars worldmap_trick_invert_air "
            + "region_lives shop_welcome trick_welcome boss_welcome boss_welcome2 boss_play boss_success boss_fail "
            + "challenge_welcome challenge_star challenge_speedcheck challenge_combo challenge_speedcheck2 challenge_cutback challenge_barrel "
            + "challenge_barrel_combo challenge_barrel_deep challenge_barrel_superdeep challenge_duration challenge_claim challenge_forwardspin "
            + "challenge_spin_combo challenge_timing_good challenge_timing_amazing challenge_spin_barrel challenge_freeride challenge_elrollo "
            + "challenge_airreverse challenge_reversespin challenge_ars challenge_invert_air challenge_success challenge_fail challenge_boostbarrel "
            + "challenge_boostspin wedge_welcome elgringo_welcome itacotiara_welcome elfronton_welcome mundaka_welcome annaelle_welcome saint_leu_welcome "
            + "wave_welcome wave_different wave_direction wave_speedcheck wave_cutback wave_takeoffbottom wave_barrel wave_forwardspin wave_elrollo "
            + "wave_airreverse wave_reversespin wave_ars wave_invert_air ingame_intro ingame_speedcheck ingame_cutback ingame_stall ingame_camera "
            + "ingame_claim ingame_forwardspin ingame_elrollo ingame_airreverse ingame_reversespin ingame_ars ingame_invert_air";
        foreach (string key in keys.Split(' '))
            sequence(manager, key);
    }

    //! The lives widget (count and timer) with its labels.
    static void livesParts()
    {
        SceneBuilder.parts[typeof(LifeWidget)] = c =>
        {
            SceneBuilder.child(c.transform, "Label - Lives Count", typeof(UILabel));
            SceneBuilder.child(c.transform, "Label - Lives Timer", typeof(UILabel));
        };
    }

    //! The lives widget over the maps opens the buy-lives screen, a button there the buy-YRC screen (the editor's UIButtonMessages
    //! calling YRUIController); the no-more-lives screen shows the widget and a button to the buy-lives screen; the three screens close.
    static void livesScreens(Transform ui, UIController framework)
    {
        Transform maps = framework.m_WorldMapInterface.transform, noLives = framework.m_NoMoreLivesScreen.transform;
        message(SceneBuilder.child(maps, "Lives", typeof(LifeWidget)), ui, "openBuyLives");
        message(SceneBuilder.child(maps, "btnBuyYRC"), ui, "openBuyYRC");
        SceneBuilder.child(noLives, "Lives", typeof(LifeWidget));
        message(SceneBuilder.child(noLives, "btnBuyLives"), framework, "ShowBuyLives");
        foreach (UIScreen s in new[] { framework.m_NoMoreLivesScreen, framework.m_BuyLivesScreen, framework.m_BuyYRDScreen })
            message(SceneBuilder.child(s.transform, "btnClose"), s, "PopScreen");
    }

    //! A lives pack button, its labels saying the lives and the price.
    static void livesPack(SB_BuyLivesPack b, int i)
    {
        b.packId = new[] { "lives_1", "lives_10", "lives_25", "lives_100" }[i];
        b.nbLives = GameConfig.LivesGetNbLives(b.packId);
        foreach (UILabel label in b.GetComponentsInChildren<UILabel>(true))
            label.text = b.nbLives + " lives: " + GameConfig.LivesGetPrice(b.packId) + " YRC";
    }

    static void message(Component button, Component target, string function)
    {
        UIButtonMessage m = button.gameObject.AddComponent<UIButtonMessage>();
        m.target = target.gameObject;
        m.functionName = function;
    }

    //! Beside the one-step sequences: the region map's welcome goes on with the first spot highlighted (tapping it moves on),
    //! the lives tutorial highlights the lives widget over the maps.
    static void tutorialSteps(UIController framework)
    {
        Transform manager = UnityEngine.Object.FindObjectOfType<TutorialManager>().transform;
        step<TutorialStepWithSpotHighlight>(manager.Find("region_welcome").GetComponent<TutorialSequence>(), "region_welcome_txt_2").SpotIdToHighlight = 0;
        DeepLinkHighlight lives = (DeepLinkHighlight)SceneBuilder.child(framework.m_WorldMapInterface.transform, "LivesHighlight", typeof(DeepLinkHighlight));
        lives.gameObject.AddComponent<UISprite>();
        manager.Find("region_lives/step").GetComponent<TutorialStep>().Highlights.Add(lives);
    }

    //! A sequence of one message step (returned).
    static TutorialStep sequence(Transform manager, string key)
    {
        TutorialSequence s = SceneBuilder.build<TutorialSequence>(key, manager, q => q.TutorialSequenceId = key);
        return step<TutorialStep>(s, key + "_txt_1");
    }

    static T step<T>(TutorialSequence s, string messageKey) where T : TutorialStep
    {
        T t = SceneBuilder.build<T>("step", s.transform, x => x.TutorialMessageKey = messageKey);
        s.TutorialSteps.Add(t);
        return t;
    }
}
