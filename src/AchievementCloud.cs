/*
 * Records one achievement's cloud id, its position in the id list and whether it is already
 * unlocked; IsSuccess tests local game counters against a fixed threshold picked by that position.
 */
using UnityEngine;

public class AchievementCloud {
    // Definition...
    public enum eSTATE
    {
        on,
        off,
    }
    // Attribute...
    public string   id;
    public int      index;
    public eSTATE   state = eSTATE.off;
	// Operation...
	public AchievementCloud(string _id, int _index, eSTATE _state = eSTATE.off)
	{
		id = _id;
        index = _index;
        state = _state;
	}
	public bool IsSuccess()
    {
        // Comparisons are strict, so case 1 needs eat_mushroom of 101 or more, and any index
        // outside 0 to 4 never counts as earned.
        switch (index)
        {
            case 0: return GameInfoMgr.Instance.gameData.eat_peach > 1;
            case 1: return GameInfoMgr.Instance.gameData.eat_mushroom > 100;
            case 2: return GameInfoMgr.Instance.gameData.eat_gold > 100;
            case 3: return GameInfoMgr.Instance.userData.GetHaveCount() > 5;
            case 4: return GameInfoMgr.Instance.gameData.play_total_count > 100;
        }
        return false;
    }
}
