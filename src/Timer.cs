/*
 * Counts GameConstant.timer down until the game ends, fills timeFilled with the fraction of time
 * left, and sets GameConstant.timesUp once the timer reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class Timer : MonoBehaviour
{
    private float timeDivider;
    public Image timeFilled;

    void Start()
    {
        // Level 1 gets 120 + 2*30 = 180 s, and level 3 gets 60 + 4*30 = 180 s as well.
        if (GameConstant.SelectedLevel == 1) { GameConstant.timer = 120 + (GameConstant.SelectedLevel + 1) * 30; }
        else { GameConstant.timer = 60 + (GameConstant.SelectedLevel + 1) * 30; }
        // Keeps the starting time so the fill ratio runs from 1 down to 0.
        timeDivider = GameConstant.timer;
    }

    void Update()
    {
        if (!GameConstant.isEnd)
        {
            if (GameConstant.timer > 0)
            {
                GameConstant.timer -= Time.deltaTime;
                timeFilled.fillAmount = GameConstant.timer / timeDivider;
            }
            else { GameConstant.timesUp = true; }
        }
    }
}
