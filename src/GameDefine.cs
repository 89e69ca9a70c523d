using System.Collections.Generic;
using UnityEngine;

public class GameDefine
{
    static long m_giveGold = 100;

    /// <summary>
    /// Gold the give-gold button hands out after enough plays.
    /// </summary>
    public static long giveGold
    {
        get { return m_giveGold; }
    }

    /// <summary>
    /// Draws the next give-gold amount: 50 to 150 in steps of 10.
    /// </summary>
    public static void ResetGiveGold()
    {
        m_giveGold = Random.Range( 5, 16 ) * 10;
    }

    /// <summary>
    /// Weighted pick: returns the index of the chosen rate. With rates 10, 30 and 60, rolls 0..9
    /// give 0, 10..39 give 1 and 40..99 give 2. When every rate is 0 the last index is returned,
    /// and 0 for an empty list.
    /// </summary>
    public static int GetRandomRate( List<int> _rateList )
    {
        if ( 0 == _rateList.Count )
        {
            return 0;
        }

        int total = 0;
        for ( int i = 0; i < _rateList.Count; ++i )
        {
            total += _rateList[i];
        }

        int randValue = Random.Range( 0, total );
        int weight = 0;
        for ( int i = 0; i < _rateList.Count; ++i )
        {
            weight += _rateList[i];
            if ( randValue < weight )
            {
                return i;
            }
        }

        return _rateList.Count - 1;
    }
}
