using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class YRTurnKeysWidget : YRTurnStatusWidget
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    public GameObject[] m_keys;
    public Image[] m_keysImg;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Initialize steps status UI.
    /// </summary>
    /// <param name="_steps">List of steps that can be accomplished.</param>
    /// <param name="_nbSteps">Maximum number of steps for this spot.</param>
    public void initSteps(List<YRManeuver> _steps, int _nbSteps)
    {
        // Update steps
        int nbSteps = _steps.Count - 1; // -1 = NONE is not added to this list
        if (nbSteps >= _nbSteps)
        {
            nbSteps = _nbSteps - 1;
        }
        updateValue(0.5f, nbSteps, _nbSteps, true);

        initKeys(_steps);
    }

    /// <summary>
    /// Initialize keys UI.
    /// </summary>
    /// <param name="_steps">List of steps that can be accomplished.</param>
    public void initKeys(List<YRManeuver> _steps)
    {
        int nbSteps = _steps.Count;
        for (int i = 0; i < nbSteps; i++)
        {
            int iSys = i;
            if(iSys >= m_steps.Length)
            {
                iSys = m_steps.Length - 1;
            }

            // Initialize step keys
            string keysConfig = _steps[i].getKeyConfig();
            string[] keys = keysConfig.Split(':');
            for (int j = 0; j < 2; j++)
            {
                if (keys.Length > j)
                {
                    m_keys[iSys * 2 + j].SetActive(true);
                    m_keysImg[iSys * 2 + j].sprite = YRTricksView.Instance.getSpriteForKeyButton(keys[j]); 
                }
                else
                {
                    m_keys[iSys * 2 + j].SetActive(false);
                }
            }
            
        }

        nbSteps = m_steps.Length;
        for (int i = _steps.Count; i < nbSteps; i++)
        {
            m_keys[i * 2].SetActive(false);
            m_keys[i * 2 + 1].SetActive(false);
        }
    }
}
