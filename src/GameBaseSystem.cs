/*
 * Drives the top-level flow of a scene. On Start it reads the state held by GameSystemMgr and runs
 * the matching Start_ method, which resets shared managers and shows one of the three dialogs.
 * Awake loads tables and saved game info first, then sets up ads, the store and the cloud only if
 * they have not been set up before. Update forwards each frame to the input and system-info
 * managers.
 */
using UnityEngine;

#region Header
/**
 * 名称：游戏主流程
 
 * 日期：2016.04.23
 * 描述：用于管理游戏的主流程状态
 **/
#endregion

public class GameBaseSystem : MonoSingletonBase<GameBaseSystem>{

    /// <summary>
    /// Dialogs assigned in the scene; Start_Main, Start_Play and Start_Select each open one of them
    /// and close the other two.
    /// </summary>
    public UIMainDlg mainDlg;
    public UIPlayDlg playDlg;
    public UIUserShopDlg userShopDlg;

    //过场流程
    public void Start_Intro()
    {
        // Ads show unless InappMgr reports item 0 as owned; Start_Main repeats the same check.
        if (!InappMgr.Instance.IsHaveInven(0))
        {
            AdMobMgr.Instance.Open();
        }
        else
        {
            AdMobMgr.Instance.Close();
        }
        // Intro opens no dialog; it only hands control on by switching the shared state to main.
        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.main);
    }

    //主菜单流程
    public void Start_Main()
    { 
        if(!InappMgr.Instance.IsHaveInven(0))
        {
            AdMobMgr.Instance.Open();
        }
        else
        {
            AdMobMgr.Instance.Close();
        }

		// Key inversion is reset and entities, effects and sounds are cleared before the menu
		// shows, so nothing from a previous round carries over.
		XcSingleton<GameLogicMgr>.Instance.SetKeyInverse(false);
		XcSingleton<EntityMgr>.Instance.Clear();
		XcSingleton<EffectMgr>.Instance.Clear();
		XcSingleton<SoundMgr>.Instance.Clear();
		
		mainDlg.Open();
        playDlg.Close();
        userShopDlg.Close();
    }

    //游戏开始流程
    public void Start_Play()
    {
		// Same reset as Start_Main, so a round starts with no entities or effects; unlike the
		// menu, ad visibility is left as it was.
		XcSingleton<GameLogicMgr>.Instance.SetKeyInverse(false);
		XcSingleton<EntityMgr>.Instance.Clear();
		XcSingleton<EffectMgr>.Instance.Clear();
        XcSingleton<SoundMgr>.Instance.Clear();

        mainDlg.Close();
        playDlg.Open();
        userShopDlg.Close();
    }

    /// <summary>
    /// The switch in Start has no select case, so the shop dialog opens on scene start only if this
    /// method is called elsewhere.
    /// </summary>
    public void Start_Select()
    {
        XcSingleton<GameLogicMgr>.Instance.SetKeyInverse(false);
        XcSingleton<EntityMgr>.Instance.Clear();
        XcSingleton<EffectMgr>.Instance.Clear();
        XcSingleton<SoundMgr>.Instance.Clear();

        mainDlg.Close();
        playDlg.Close();
        userShopDlg.Open();
    }
    void Start()
    {

        // A state with no case here, such as select, leaves every dialog as it is in the scene.
        switch(XcSingleton<GameSystemMgr>.Instance.getState)
        {
            case GameSystemMgr.eSTATE.intro:
                {
                    Start_Intro();
                }
                break;
            case GameSystemMgr.eSTATE.main:
                {
                    Start_Main();
                }
                break;
            case GameSystemMgr.eSTATE.play:
                {
                    Start_Play();
                }
                break;
        }
    }

    void Update()
    {
        // Input and system info are polled from this object, so both stop updating if the
        // component is disabled.
        XcSingleton<InputMgr>.Instance.Update();
        XcSingleton<SystemInfoMgr>.Instance.Update();
    }

    public override void Awake()
    {
        base.Awake();
        // Table data loads before saved game info, and both load again on every Awake.
        XcSingleton<TableMgr>.Instance.Load();
        XcSingleton<GameInfoMgr>.Instance.LoadData();
        // Ads, the store and the cloud start once, with the first scene; the cloud signs in at once.
        if (null == AdMobMgr.Instance.m_admob)
        {
            AdMobMgr.Instance.Init();
            InappMgr.Instance.Init();
        }
        // An empty achievement list is read as the cloud not being set up yet; once it holds
        // entries, later scenes skip init and login.
        if (0 == CloudMgr.Instance.getAchievementList.Count)
        {
            CloudMgr.Instance.Init();
            CloudMgr.Instance.Login();
        }
        // Unlike the guarded setup above, input init runs on every Awake.
        XcSingleton<InputMgr>.Instance.Init();
    }
}
