/// <summary>
/// Owns every table. Load builds each one from its baked Resources file Table/&lt;name&gt;.
/// </summary>
public class TableMgr : XcSingleton<TableMgr>
{
    /// <summary>
    /// Each table field stays null until Load assigns it, so a getter read before Load returns
    /// null.
    /// </summary>
    StringTable m_stringTable = null;
    ItemTable m_itemTable = null;
    MapTable m_mapTable = null;
    LevelTable m_levelTable = null;
    SpawnTable m_spawnTable = null;
    MonsterGroupTable m_monsterGroupTable = null;
    MonsterTable m_monsterTable = null;
    ObjectTable m_objectTable = null;
    GlobalEtcTable m_globalEtcTable = null;
    ActionTable m_actionTable = null;
    SkillTable m_skillTable = null;
    AiTable m_aiTable = null;
    MakeTable m_makeTable = null;
    GatchaTable m_gatchaTable = null;
    MapGroupTable m_mapGroupTable = null;
    PontencyTable m_pontencyTable = null;
    SceneTable m_sceneTable = null;

    /// <summary>
    /// The getters return the live table objects, so callers share what Load built; after a later
    /// Load, a reference kept from before still points at the old table and its old data.
    /// </summary>
    public StringTable stringTable { get { return m_stringTable; } }
    public ItemTable itemTable { get { return m_itemTable; } }
    public MapTable mapTable { get { return m_mapTable; } }
    public LevelTable levelTable { get { return m_levelTable; } }
    public SpawnTable spawnTable { get { return m_spawnTable; } }
    public MonsterGroupTable monsterGroupTable { get { return m_monsterGroupTable; } }
    public MonsterTable monsterTable { get { return m_monsterTable; } }
    public ObjectTable objectTable { get { return m_objectTable; } }
    public GlobalEtcTable globalEtcTable { get { return m_globalEtcTable; } }
    public ActionTable actionTable { get { return m_actionTable; } }
    public SkillTable skillTable { get { return m_skillTable; } }
    public AiTable aiTable { get { return m_aiTable; } }
    public MakeTable makeTable { get { return m_makeTable; } }
    public GatchaTable gatchaTable { get { return m_gatchaTable; } }
    public MapGroupTable mapGroupTable { get { return m_mapGroupTable; } }
    public PontencyTable pontencyTable { get { return m_pontencyTable; } }
    public SceneTable sceneTable { get { return m_sceneTable; } }

    /// <summary>
    /// (Re)reads every table; a missing file gives an empty table.
    /// </summary>
    public void Load()
    {
        // Load replaces every field with a fresh instance instead of filling the old one, so a
        // second call rereads all seventeen files from scratch rather than merging records.
        m_stringTable = new StringTable( "Table/string" );
        m_itemTable = new ItemTable( "Table/item" );
        m_mapTable = new MapTable( "Table/map" );
        m_levelTable = new LevelTable( "Table/level" );
        // These names match the ones TableMaker.BakeAll passes to WriteTable, so each table reads
        // the file its own bake step wrote; renaming one side alone leaves that table empty.
        m_spawnTable = new SpawnTable( "Table/spawn" );
        m_monsterGroupTable = new MonsterGroupTable( "Table/monster_group" );
        m_monsterTable = new MonsterTable( "Table/monster" );
        m_objectTable = new ObjectTable( "Table/object" );
        m_globalEtcTable = new GlobalEtcTable( "Table/global_etc" );
        m_actionTable = new ActionTable( "Table/action" );
        m_skillTable = new SkillTable( "Table/skill" );
        m_aiTable = new AiTable( "Table/ai" );
        m_makeTable = new MakeTable( "Table/make" );
        m_gatchaTable = new GatchaTable( "Table/gatcha" );
        m_mapGroupTable = new MapGroupTable( "Table/map_group" );
        m_pontencyTable = new PontencyTable( "Table/pontency" );
        // The scene table is baked without a sheet, so what loads here is the empty table
        // TableMaker writes for it.
        m_sceneTable = new SceneTable( "Table/scene" );
    }
}
