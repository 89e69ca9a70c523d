/*
 * Holds the player's saved progress and converts it to and from the key/value list that Management
 * stores as JSON. LoadFile runs Init, then ReadData reads each value back, with 0 as the default.
 * SaveFile(fileName) runs WriteData, which writes each value under its key after the base adds the
 * version. Both sides must use the same key strings, or a saved value reads back as its default.
 */
using System.Collections.Generic;

/// <summary>
/// Saved game progress: gold, cash, scores, play counts, eat counters and the boss list.
/// </summary>
public class GameData : Management
{
    public const string fileName = "gamedata";

    public int eat_peach;
    public int eat_mushroom;
    public int eat_gold;
    public int play_total_count;
    public List<int> bossList = new List<int>();

    long m_score = 0;       // the run's score
    long m_bestScore = 0;   // best score
    long m_gold = 0;
    long m_cash = 0;
    int m_playCount = 0;    // runs since the last give-gold

    public GameData()
    {
        // This version is written with every save. ReadData replaces it with the file's version
        // when one is stored, and Init leaves it unchanged.
        m_version = 1;
    }

    public long getScore { get { return m_score; } }
    public long getBestScore { get { return m_bestScore; } }
    public long getGold { get { return m_gold; } }
    public long getCash { get { return m_cash; } }
    public int getPlayCount { get { return m_playCount; } }

    public void AddGold( long _gold )
    {
        m_gold += _gold;
    }

    public void SetPlayCount( int _count )
    {
        m_playCount = _count;
    }

    public void SetBestScore( long _score )
    {
        m_bestScore = _score;
    }

    public void SetScore( long _score )
    {
        m_score = _score;
    }

    public void AddScore( long _score )
    {
        m_score += _score;
    }

    public void SaveFile()
    {
        SaveFile( fileName );
    }

    public override void Init()
    {
        base.Init();
        eat_peach = eat_mushroom = eat_gold = play_total_count = 0;
        bossList.Clear();
        m_score = m_bestScore = m_gold = m_cash = 0;
        m_playCount = 0;
    }

    public override void ReadData()
    {
        base.ReadData();
        m_score = GetLong( "score", 0 );
        // The best score is stored under the key "baseScore", and WriteData uses the same key.
        // Changing the key on one side alone would load every saved best score as 0.
        m_bestScore = GetLong( "baseScore", 0 );
        m_gold = GetLong( "gold", 0 );
        m_cash = GetLong( "cash", 0 );
        m_playCount = (int)GetLong( "playCount", 0 );
        play_total_count = (int)GetLong( "play_total_count", 0 );
        eat_peach = (int)GetLong( "eat_peach", 0 );
        eat_mushroom = (int)GetLong( "eat_mushroom", 0 );
        eat_gold = (int)GetLong( "eat_gold", 0 );
        // A missing or non-list entry gives an empty list, so bossList is never null after a load.
        bossList = GetIntList( "bossList" );
    }

    public override void WriteData()
    {
        base.WriteData();
        m_dataList.Add( "score", m_score );
        m_dataList.Add( "baseScore", m_bestScore );
        m_dataList.Add( "gold", m_gold );
        m_dataList.Add( "cash", m_cash );
        m_dataList.Add( "playCount", m_playCount );
        m_dataList.Add( "play_total_count", play_total_count );
        m_dataList.Add( "eat_peach", eat_peach );
        m_dataList.Add( "eat_mushroom", eat_mushroom );
        m_dataList.Add( "eat_gold", eat_gold );
        // A copy goes into m_dataList, so the dictionary holds the list as it was at this save.
        m_dataList.Add( "bossList", new List<int>( bossList ) );
    }
}
