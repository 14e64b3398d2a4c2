/*
 * Builds a live competition for one of three fixed event keys and reports the outcome through a
 * callback. createForEvent sends the key to one of the init methods, which set the spot and fill
 * the roster. finishCreatingEvent then sets the id, type, title, subtitle and icon, calls start,
 * and invokes the stored callback with true. The Trestles roster is looked up asynchronously from
 * a fixed id list, so its completion runs inside the lookup's callback. The other two events add
 * their players one by one and finish synchronously. saveScore records each submitted score as a
 * run for the heat's next player.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A manager built on ISCompetitionMgr whose players, spot and presentation come from hard-coded
/// per-event data rather than from a server round list.
/// </summary>
public class YRMultiLiveMgr : ISCompetitionMgr
{
    /// <summary>
    /// These three keys are the only values createForEvent accepts, and each is also passed to
    /// setId once its event has been built.
    /// </summary>
    public const string EVENT_BODYBOARD_FRONTON_2016 = "2016_bodyboard_fronton";
    public const string EVENT_BODYBOARD_ITACOATIARA_2016 = "2016_bodyboard_itacoatiara";
    public const string EVENT_SURF_TRESTLES_2016 = "2016_surf_trestles";

    /// <summary>
    /// Supplies icons, customization strings and player-info lookups used while building an event.
    /// </summary>
    protected YRJourneyApp __app = null;
    /// <summary>
    /// Written by createForEvent and read by finishCreatingEvent, it is never cleared, so a later
    /// finish reuses whatever callback was stored last.
    /// </summary>
    protected Action<bool> __callback = null;

    public YRMultiLiveMgr(YRJourneyApp _app)
    {
        __app = _app;
        // The inherited timeout-finish flag is turned off for this manager.
        __finishOnTimeout = false;
    }

    /// <summary>
    /// Starts building the event named by _event unless the manager is already running, and reports
    /// success or failure through _callback.
    /// </summary>
    public void createForEvent(string _event, Action<bool> _callback)
    {
        if (!__isRunning)
        {
            // The callback is stored before the key is checked, so even an unknown key replaces
            // the previously stored callback.
            __callback = _callback;
            // A matching key hands off to its init method, which ends in finishCreatingEvent and
            // so reports true there. An unknown key reports false at once and nothing is built.
            switch (_event)
            {
                case YRMultiLiveMgr.EVENT_BODYBOARD_ITACOATIARA_2016:
                    initForItacoatiaraEvent();
                    break;
                case YRMultiLiveMgr.EVENT_SURF_TRESTLES_2016:
                    initForTrestles2016();
                    break;
                case YRMultiLiveMgr.EVENT_BODYBOARD_FRONTON_2016:
                    initForFronton2016();
                    break;
                default:
                    _callback(false);
                    break;
            }
        }
        else
        {
            // An already running manager reports true without looking at _event, so asking for a
            // different event while one is running does not switch to it.
            _callback(true);
        }
    }

    /// <summary>
    /// Turns a manager whose spot and players are already set into a running live event, then
    /// reports success.
    /// </summary>
    protected void finishCreatingEvent(string _event)
    {
        setId(_event);
        __type = ISCompetitionMgr.Type.Live; ;
        __title = "multi_live_round_topbar_title_live_event";
        __subtitle = string.Empty;
        __icon = __app.getIcon("yrl");
        // start runs only after the id, type and presentation fields are set, and the callback
        // fires after start, so the caller receives a manager that is already started.
        start();
        __callback(true);
    }

    /// <summary>
    /// Builds the Trestles event from a fixed list of 16 player ids instead of adding players by
    /// name.
    /// </summary>
    public void initForTrestles2016()
    {
        // 45 / 310
        setSpot(45, 310);

        List<string> ids = new List<string>()
        {
            "08c1aa93-7f92-eba9-9bb6-ed097ab4328e",
            "9278f574-5823-b491-548d-14431e0d7d29",
            "78e9b0c1-da31-57ae-7ccb-39591c9388f1",
            "86aa8216-0e80-5eca-fac9-d271978ca00d",
            "014da167-849d-15dd-f772-84ff23a5937d",
            "1caa02e1-ca91-b118-e00a-3104655b7c96",
            "20f41861-08bf-02c7-9dea-d74f4963d5c6",
            "eea46551-f075-6c25-d80d-81565264e28d",
            "93560b23-8393-be3a-bd1e-ab395c854e41",
            "89372edf-4392-01a1-cbc5-6d18a85f70d5",
            "938915cb-07d1-87cd-6a3c-3324eeb24a8d",
            "e99bcb79-c442-9856-2ef2-81e57b50001c",
            "78b70264-802e-a86c-09ab-17d01e09646b",
            "081565a7-59fb-67d1-da8f-2001428fbc40",
            "6bfdd5c4-8fed-e0a5-cc7e-8ff1f7d082f9",
            "e833da9c-d6e9-4a42-2f7c-63b6a9446ea6"
        };

        // The inherited PrepareListForSeeding produces the list that is sent to the lookup, and
        // the raw list is not used after this.
        List<string> finalids = PrepareListForSeeding(ids);

        // Completion is asynchronous, so finishCreatingEvent runs only when getPlayersInfo invokes
        // this lambda. If the lookup never calls back, the stored callback is never called either.
        // setPlayers runs first so that the roster is in place before start.
        __app.getPlayersInfo(finalids, (List<ISPlayerInfos> _infos) =>
        {
            setPlayers(_infos);
            finishCreatingEvent(YRMultiLiveMgr.EVENT_SURF_TRESTLES_2016);
        });

    }

    /// <summary>
    /// Builds the Fronton event synchronously from 16 named players, all given the same board, fins
    /// and suit.
    /// </summary>
    public void initForFronton2016()
    {
        setSpot(11, 12);
        ISPlayerInfos player = null;
        string custom = string.Empty;
        // addPlayer returns the new player's info object, and the following setCustomization
        // applies the customization to that object. Each name therefore needs its own addPlayer
        // and setCustomization pair.
        player = addPlayer("Primo", "es", -1);
        // createCustomization combines the board, fins and suit keys with an empty fourth value
        // into one string, and that string is what the player stores.
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Caja", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Payaso", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Chispa", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Chino", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Mi Niño", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Flaco", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Chacho", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Peluo", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Giri", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Zanahoria", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Cabezon", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Bicho", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Chulo", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("La Flaca", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("El Tio", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        // Reached only after every player has been added and customized, so start sees the
        // complete roster.
        finishCreatingEvent(YRMultiLiveMgr.EVENT_BODYBOARD_FRONTON_2016);
    }

    /// <summary>
    /// Builds the Itacoatiara event synchronously from 16 players. Two of them have their own
    /// board, fins or suit keys, and the rest share the default set used for Fronton.
    /// </summary>
    public void initForItacoatiaraEvent()
    {
        setSpot(7, 746);
        ISPlayerInfos player = null;
        string custom = string.Empty;
        player = addPlayer("Jean-Marc Duval", "fr", -1);
        custom = __app.createCustomization("bodyboard_pride_plcs_custom_answer_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Tiago", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Wild Card 1", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Kai Mercer", "ha", -1);
        // This entry changes the board, the fins and the suit together. The keys must all be
        // values that createCustomization accepts.
        custom = __app.createCustomization("bodyboard_science_pocket_ltd_crescent_tail", "bodyboard_fins_viper_ms_viper_msviper_shape", "wetsuit_gyroll_primus_springsuit", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Bruno Costa Nova", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Wild Card 2", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Rodrigo", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Leandro Saraiva", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Fabio lobo teixeira", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Wild Card 3", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Wild Card 4", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Wild Card 5", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Sergio Molina", "es", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Caio Ferraz", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Wild Card 6", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        player = addPlayer("Henrique Lima", "br", -1);
        custom = __app.createCustomization("bodyboard_youriding_yr_bodyboard_crescent_tail", "bodyboard_fins_youriding_yr_fins_delta_shape", "wetsuit_youriding_yr_boardshort_boardshort", string.Empty);
        player.setCustomization(custom);
        // Same finishing step as Fronton, run after the last of the 16 players has been
        // customized.
        finishCreatingEvent(YRMultiLiveMgr.EVENT_BODYBOARD_ITACOATIARA_2016);

    }

    /// <summary>
    /// Records a score without any round-trip. The heat's next player to play gets a run with the
    /// given score and a false flag, and _callback always receives 0. For example, if
    /// getNextPlayerToPlayIndex returns 3, a score of 12 is added as a run for index 3. _pbp is not
    /// used.
    /// </summary>
    public override void saveScore(ISHeat _heat, int _score, string _pbp, Action<int> _callback)
    {
        int index = _heat.getNextPlayerToPlayIndex();
        _heat.addRun(index, _score, false);
        _callback(0);
    }
}
