/*
 * Stores a clear level for each stage in a list addressed by 1-based stage numbers, plus one
 * special stage record. ReadData appends the entries of the "stagelist" array and WriteData stores
 * them back under that key. On a reused instance, Init, which clears the list, must come before
 * ReadData or the stages are duplicated.
 */
using System.Collections;
using System.Collections.Generic;

public class StageManagement : Management
{
    private List<StageData> m_stageList = new List<StageData>();
    private SpecialStageData m_specialStageData = new SpecialStageData();

    public StageManagement()
    {
        this.m_version = 1;
    }

    public SpecialStageData getSpecialStageData
    {
        get
        {
            return this.m_specialStageData;
        }
    }

    public bool isSpecialStageData
    {
        get
        {
            return this.m_specialStageData.mapIdx > 0;
        }
    }

    public List<StageData> getStageList
    {
        get
        {
            return this.m_stageList;
        }
    }

    public void AddStageData(int _index, int _clearLevel)
    {
        // Only the next stage in sequence is appended. With 2 stages stored, index 3 adds a third,
        // while index 2 or 5 does nothing, so an existing clear level is never updated here.
        _index--;
        if (this.m_stageList.Count == _index)
        {
            StageData stageData = new StageData();
            stageData.clearLevel = _clearLevel;
            this.m_stageList.Add(stageData);
        }
    }

    public bool IsHaveStage(int _index)
    {
        // True for 1-based indices up to Count: with 3 stages stored, 3 returns true and 4 returns
        // false.
        return this.m_stageList.Count >= _index;
    }

    public StageData GetStageData(int _index)
    {
        _index--;
        if (this.m_stageList.Count <= _index)
        {
            return null;
        }
        return this.m_stageList[_index];
    }

    public override void ReadData()
    {
        base.ReadData();
        if (this.m_dataList.ContainsKey("stagelist"))
        {
            ArrayList arrayList = ArrayList.Adapter((IList)this.m_dataList["stagelist"]);
            for (int i = 0; i < arrayList.Count; i++)
            {
                StageData stageData = new StageData();
                // Unboxing must name the exact boxed type, so each stored value has to be a long;
                // an int or a double would throw InvalidCastException.
                stageData.clearLevel = (int)((long)arrayList[i]);
                this.m_stageList.Add(stageData);
            }
        }
    }

    public override void WriteData()
    {
        base.WriteData();
        ArrayList arrayList = new ArrayList();
        for (int i = 0; i < this.m_stageList.Count; i++)
        {
            arrayList.Add(this.m_stageList[i].clearLevel);
        }
        this.m_dataList.Add("stagelist", arrayList);
    }

    public override void Init()
    {
        base.Init();
        this.m_stageList.Clear();
    }
}
