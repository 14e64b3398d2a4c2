/*
 * List row previewing one heat: its number, one line per player slot, scores once the heat is
 * running or over, and strike marks for non-winners when it is over. setHeat stores the heat and
 * the callback and fills the row. updateHeat can be called again later to refresh the row.
 * setSelected colors the row background against the currently chosen heat.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRHeatPreviewListItem: YRListItem
{
    public Text m_name;
    public YRHeatPreviewPlayerLine[] m_players;

    protected System.Action<ISHeat> __callback;
    protected ISHeat __heat;

    public YRHeatPreviewListItem()
    {
        
    }

    public void setHeat(ISHeat _heat, System.Action<ISHeat> _callback)
    {
        __heat = _heat;
        __callback = _callback;

        // The shown number is one-based: heat index 0 displays "1".
        m_name.text = (__heat.getHeatIndexInRound() + 1).ToString();

        // Init players
        initPlayers();

        // Update heat
        updateHeat();
    }

    protected void initPlayers()
    {
        for(int i=0; i<m_players.Length; i++) {
            // Slots with no player get null infos, which setPlayer receives in place of a player.
            ISHeatPlayer heatPlayer = __heat.getPlayerAt(i);            
            ISPlayerInfos playerInfos = null;
            if(heatPlayer != null) playerInfos = heatPlayer.getPlayerInfo();
            m_players[i].setPlayer(playerInfos, true);
        }
    }

    public void updateHeat()
    {
        // Lines are reset before scores and strikes are applied, so setHeat fills the players
        // twice.
        initPlayers();

        if(__heat.isRunning() || __heat.isOver()) {
            // Set score for each player
            for(int i=0; i<m_players.Length; i++) {
                ISHeatPlayer heatPlayer = __heat.getPlayerAt(i);
                
                int bestScore = 0;
                // The best score is cast to int, dropping any fraction; empty slots show 0.
                if(heatPlayer != null) bestScore = (int)heatPlayer.getBestScore(0);
                m_players[i].setScore(bestScore);
            }
        
            // Set strike flag
            if(__heat.isOver() && __heat.playersAreValid()) {
                for(int i=0; i<m_players.Length; i++) {
                    bool strike = !__heat.isPlayerAtWinner(i);
                    m_players[i].setStrike(strike);
                }
            }
        }
    }

    public void setSelected(ISHeat _heat)
    {
        bool selected = false;
        bool running = false;
        if(_heat != null) {
            selected = (_heat.getId() == __heat.getId());
            // running is read from this row's own heat, and only when some heat is passed in.
            running = __heat.isRunning();
        }

        Color color = Color.white;
        if(selected) color = GameConfig.COLOR_ORANGE;
        else if(running) color = GameConfig.COLOR_BLUE;

        if(m_bgOdd != null) {
            m_bgOdd.GetComponent<Image>().color = color;
            // The background stays visible when highlighted or at an even index: index 3 with no
            // highlight hides it, and index 2 shows it in white.
            m_bgOdd.SetActive(selected || running || !ISUtils.IsOdd(m_indexInList));
        }
    }

    public ISHeat getHeat()
    {
        return __heat;
    }

    public void onClick()
    {
        if(__callback != null && __heat != null) __callback(__heat);
    }

	public Vector3 getCenter()
	{
		return this.GetComponent<RectTransform>().anchoredPosition3D;
	}
}
