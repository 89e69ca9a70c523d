/*
 * Checks that the loaded tables agree with the rows TableMaker.ReadSheet gives, that records and
 * converters handle duplicate indexes, missing columns and mixed-case values, and that saved data
 * reads back. The table tests compare against the sheet rows rather than fixed numbers, so they
 * follow whatever the sheets hold. Each test starts with TestWorld.Reset, directly or through
 * LoadTables, so singleton state and save files left by earlier tests do not carry over. Tests
 * that change static Application settings restore them in a finally block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// Tables and saved data.
/// </summary>
public class DataTests
{
    static TableMgr LoadTables()
    {
        TestWorld.Reset();
        XcSingleton<TableMgr>.Instance.Load();
        return XcSingleton<TableMgr>.Instance;
    }

    /// <summary>
    /// Builds one sheet row from alternating key and value arguments, e.g. Row("index", "5",
    /// "strPath", "first") gives {index: 5, strPath: first}; a repeated key keeps its last value,
    /// and an odd count throws at _pairs[i + 1].
    /// </summary>
    static Dictionary<string, string> Row(params string[] _pairs)
    {
        Dictionary<string, string> row = new Dictionary<string, string>();
        for (int i = 0; i < _pairs.Length; i += 2)
        {
            row[_pairs[i]] = _pairs[i + 1];
        }
        return row;
    }

    // ---- tables ----

    [Fact]
    public void BakedRecordEqualsItsSheetRow()
    {
        TableMgr tables = LoadTables();

        // If no row has index 51, Find returns null and the next line throws instead of failing an
        // assertion.
        Dictionary<string, string> row = TableMaker.ReadSheet("monster").Find(r => r["index"] == "51");
        MonsterRecord boss = tables.monsterTable.GetRecord(51);
        Assert.Equal(row["strPath"], boss.strPath);
        // Parsing with the invariant culture keeps the decimal point from depending on the
        // machine's culture.
        Assert.Equal(float.Parse(row["scale"], CultureInfo.InvariantCulture), boss.scale);
        Assert.Equal(int.Parse(row["mobGroupIdx"]), boss.mobGroupIdx);
        Assert.Equal(eENTITY_TYPE.MONSTER, boss.entityType);

        // spawn rows sharing an index are one record; the boss map has its boss slot
        Assert.True(tables.mapTable.GetRecord(GameBaseMgr.BOSS_MAP_IDX).boss);
        SpawnRecord spawn = tables.spawnTable.GetRecord(tables.mapTable.GetRecord(GameBaseMgr.BOSS_MAP_IDX).spawnIdx);
        // This counts sheet rows with index 100, so it matches only while the boss map's spawnIdx
        // is 100.
        Assert.Equal(TableMaker.ReadSheet("spawn").FindAll(r => r["index"] == "100").Count, spawn.spawnList.Count);
        Assert.Contains(spawn.spawnList, d => d.isBoss);
        // Follows the boss's skill at EntityAttack.skillLevel to its hit action, which must have a
        // positive attackTime.
        Assert.True(tables.actionTable.GetRecord(tables.skillTable.GetRecord(boss.skillIdx, EntityAttack.skillLevel).hitActionIdx).attackTime > 0f);
    }

    [Fact]
    public void LevelComesFromExperience()
    {
        LevelTable levels = LoadTables().levelTable;
        List<Dictionary<string, string>> rows = TableMaker.ReadSheet("level");
        float firstStep = float.Parse(rows[0]["exp"], CultureInfo.InvariantCulture);

        // A threshold belongs to the next level: if the first row's exp were 10, then 9.5 gives
        // level 1 and 10 gives level 2. The last line expects the highest level to equal the
        // sheet's row count.
        Assert.Equal(1, levels.GetRecord_exp(0f).level);
        Assert.Equal(1, levels.GetRecord_exp(firstStep - 0.5f).level);
        Assert.Equal(2, levels.GetRecord_exp(firstStep).level);
        Assert.Equal(rows.Count, levels.GetRecord_exp(float.MaxValue).level);
    }

    [Fact]
    public void GroupPickFollowsTheRates()
    {
        // Rate 0 is never picked, so every one of the 50 draws must be the second mob, index 12.
        MonsterGroupRecord group = new MonsterGroupRecord(Row("group_code", "9",
            "mob1", "11", "type1", "MONSTER", "rate1", "0",
            "mob2", "12", "type2", "monster", "rate2", "5"));
        for (int i = 0; i < 50; i++)
        {
            Assert.Equal(12, group.GetRandomIdx().tableIdx);
        }

        int first = 0;
        // With weights 1 and 3, index 0 is expected a quarter of the time, about 1000 of 4000
        // draws; the 800 to 1200 range allows for random spread.
        for (int i = 0; i < 4000; i++)
        {
            if (0 == GameDefine.GetRandomRate(new List<int> { 1, 3 }))
            {
                first++;
            }
        }
        Assert.InRange(first, 800, 1200);
        // When every weight is zero, the test expects the last index.
        Assert.Equal(1, GameDefine.GetRandomRate(new List<int> { 0, 0 }));
    }

    [Fact]
    public void StringFollowsTheSystemLanguage()
    {
        TableMgr tables = LoadTables();
        Dictionary<string, string> row = TableMaker.ReadSheet("string").Find(r => r["index"] == "7");
        SystemLanguage before = Application.systemLanguage;
        try
        {
            Application.systemLanguage = SystemLanguage.English;
            Assert.Equal(row["eng_text"], tables.stringTable.GetText(7));
            Application.systemLanguage = SystemLanguage.Korean;
            Assert.Equal(row["kor_text"], tables.stringTable.GetText(7));
            Application.systemLanguage = SystemLanguage.French;
            Assert.Equal(row["eng_text"], tables.stringTable.GetText(7));
        }
        finally
        {
            // systemLanguage is static, so it is put back for the tests that follow.
            Application.systemLanguage = before;
        }
    }

    /// <summary>
    /// Writes &lt;root&gt;&lt;item&gt;&lt;value&gt;n&lt;/value&gt;&lt;/item&gt;&lt;/root&gt; and
    /// reads "value" back from the first node it is handed; an empty node list makes nodes[0]
    /// throw.
    /// </summary>
    class SampleXml : XmlAccess
    {
        public int value;

        protected override void ReadXmlData(XmlNodeList nodes)
        {
            XmlUtil.ParserXmlData(ref value, nodes[0], "value");
        }

        protected override void WriteXmlData(XmlWriter writer)
        {
            writer.WriteStartElement("root");
            writer.WriteStartElement("item");
            writer.WriteElementString("value", value.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

    [Fact]
    public void XmlWrittenUnderResourcesReadsBack()
    {
        TestWorld.Reset();
        string before = Application.dataPath;
        try
        {
            // UnityHost.Reset keeps dataPath, so the test points it under persistentDataPath for
            // the write and restores it in finally.
            Application.dataPath = Path.Combine(Application.persistentDataPath, "Assets");
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources"));

            new SampleXml { value = 42 }.WriteXml("sample");
            SampleXml read = new SampleXml();
            Assert.True(read.ReadXml("sample"));
            Assert.Equal(42, read.value);
            // A name that was never written reads back as false.
            Assert.False(new SampleXml().ReadXml("missing"));
        }
        finally
        {
            Application.dataPath = before;
        }
    }

    [Fact]
    public void DuplicateIndexKeepsTheFirstRow()
    {
        // Both rows have index 5: the table keeps one record, the first, and drops the second.
        MonsterTable table = new MonsterTable(new List<Dictionary<string, string>>
        {
            Row("index", "5", "strPath", "first"),
            Row("index", "5", "strPath", "second"),
        });
        Assert.Single(table.getRecordList);
        Assert.Equal("first", table.GetRecord(5).strPath);
    }

    [Fact]
    public void MissingOrEmptyColumnLeavesTheDefault()
    {
        // A missing column and an empty value both leave the 7 unchanged; only "12" replaces it.
        int value = 7;
        Converter.Convert(ref value, Row("other", "1"), "value");
        Assert.Equal(7, value);
        Converter.Convert(ref value, Row("value", ""), "value");
        Assert.Equal(7, value);
        Converter.Convert(ref value, Row("value", "12"), "value");
        Assert.Equal(12, value);

        System.TypeCode code = System.TypeCode.Int32;
        // The lower-case "single" still parses to TypeCode.Single.
        Converter.Convert(ref code, Row("type", "single"), "type");
        Assert.Equal(System.TypeCode.Single, code);

        // A row with only index and mob_cat leaves scale at 1, mobGroupIdx at 0 and strPath empty.
        MonsterRecord record = new MonsterRecord(Row("index", "3", "mob_cat", "trap"));
        Assert.Equal(eMOB_CAT.trap, record.mob_cat);
        Assert.Equal(1.0f, record.scale);
        Assert.Equal(0, record.mobGroupIdx);
        Assert.Equal(string.Empty, record.strPath);
    }

    // ---- saved data ----

    [Fact]
    public void SavedDataLoadsBackInANewGameInfoMgr()
    {
        TestWorld.Reset();
        GameInfoMgr info = new GameInfoMgr();
        info.LoadData();
        info.gameData.AddGold(120);
        info.gameData.SetBestScore(55);
        info.gameData.SetPlayCount(3);
        info.gameData.eat_peach = 2;
        info.gameData.bossList.Add(100);
        info.SaveData();

        // A second GameInfoMgr has none of the first one's in-memory state, so these values can
        // only come from the saved file.
        GameInfoMgr again = new GameInfoMgr();
        again.LoadData();
        Assert.Equal(120, again.gameData.getGold);
        Assert.Equal(55, again.gameData.getBestScore);
        Assert.Equal(3, again.gameData.getPlayCount);
        Assert.Equal(2, again.gameData.eat_peach);
        Assert.Equal(new List<int> { 100 }, again.gameData.bossList);
    }

    [Fact]
    public void StageManagementRoundTrip()
    {
        TestWorld.Reset();
        StageManagement stages = new StageManagement();
        stages.AddStageData(1, 3);
        stages.AddStageData(2, 5);
        // After the round trip, the second argument to AddStageData comes back as clearLevel.
        stages.SaveFile("stages");

        StageManagement read = new StageManagement();
        Assert.True(read.LoadFile("stages"));
        Assert.Equal(2, read.getStageList.Count);
        Assert.Equal(5, read.GetStageData(2).clearLevel);
    }

    [Fact]
    public void MissingOrBrokenSaveStartsAtZero()
    {
        TestWorld.Reset();
        GameInfoMgr info = new GameInfoMgr();
        info.LoadData();
        Assert.Equal(0, info.gameData.getGold);
        Assert.Equal(0, info.gameData.getBestScore);
        Assert.Equal(0, info.gameData.getPlayCount);
        Assert.Empty(info.gameData.bossList);
        // Without a save file, a fresh load starts at zero gold, score and play count, with no
        // bosses and the default user index.
        Assert.Equal(UserSaveData.defaultUserIdx, info.userData.getSelectUserIdx);

        // Writes cut-off JSON at the path GameData reads from; LoadFile must report false and
        // leave gold at 0.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, GameData.fileName + ".json"), "{\"gold\":");
        GameData data = new GameData();
        Assert.False(data.LoadFile(GameData.fileName));
        Assert.Equal(0, data.getGold);
    }

    [Fact]
    public void LoadDataKeepsTheRunAcrossScenes()
    {
        TestWorld.Reset();
        GameInfoMgr info = new GameInfoMgr();
        info.LoadData();
        info.gameData.SetScore(9);
        // A second LoadData keeps the score already set in memory instead of overwriting it from
        // the file.
        info.LoadData();
        Assert.Equal(9, info.gameData.getScore);
    }
}
