/*
 * Drives the main menu screen. Awake wires each assigned button to the click sound plus its
 * handler, Start hides a fixed set of buttons, and Open resets child dialogs, boss images, the
 * reward offer and the ad banner each time the menu is shown. Update polls game data for gold and
 * scores, then AdMobMgr, the leave timer and the Escape key. Leaving is two-phase: Action plays
 * the out animations and shows lockImage, and Action_update switches GameSystemMgr to
 * m_enter_state after 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainDlg : MonoBehaviour
{
    public Button btnStart;
    public Button btnTutorial;
    public Toggle toggleSound;

    public Button btnUsershop;
    public Button btnRank;
    public Button btnFacebook;
    public Button btnReview;
    public Button btnAchievement;
    public Button btnNoShowAd;

    public Button btnUnityAd;
    public Button btnGiveGold_playcount;
    public Button btnInappReset;

	public Button btnCoupon;
    public Button btnBoss;

    public uTools.uTweenScale bossTweenScale;

    public GameObject imgHaveBoss;
    public GameObject imgNoHaveBoos;

    public Button btnRank_and;
    public Button btnAchievement_and;

    public Text textReview;
    public Text textUnityAd;
    public Text textGiveGold_playcount;

    public Text textGold;
    public Text textScore;
    public Text textBastScore;
    public Text textBestScore_1;

    public UITutorialDlg tutorialDlg;

    public GameObject scoreParent;
    public GameObject bestScoreParent;
    public GameObject rememberParent;

    public UIQuitDlg quitDlg;

    /// <summary>
    /// Static, so it is shared by all instances and stays true only until the first Reward call in
    /// the session; that first open hides all reward buttons and shows rememberParent instead of
    /// the score panels.
    /// </summary>
    private static bool m_isFirst = true;
	public UICouponDlg couponDlg;
    public UIBossTutorialDlg bossTutorialDlg;
    public UILiberVemberDlg liberDlg;

    public Animation[] aniList;
    public GameObject lockImage;
    float m_time;
    /// <summary>
    /// State handed to GameSystemMgr when the leave timer expires; OnClick_start sets play and
    /// OnClick_UserShop sets select just before calling Action.
    /// </summary>
    GameSystemMgr.eSTATE m_enter_state = GameSystemMgr.eSTATE.play;

	/// <summary>
	/// Sentinel start values: the first Update rewrites all three texts unless a game value happens
	/// to equal -100; afterwards text is rebuilt only when a value changes.
	/// </summary>
	long m_gold = -100L;
	long m_score = -100L;
	long m_bestScore = -100L;

    public void Action()
    {
        // Resets the timer that Action_update counts; activating lockImage is what lets
        // Action_update run.
        m_time = 0f;
        lockImage.SetActive(true);
        foreach (Animation ani in aniList)
        {
            ani.Play("out");
        }
    }

    public bool isOpenDlg {
        get { return this.gameObject.activeSelf; }
    }

    public void Action_update()
    {
        // lockImage doubles as the leaving flag; Open hides it, so nothing happens here until
        // Action is called.
        if (false == lockImage.activeSelf)
        {
            return;
        }
        m_time += Time.deltaTime;
        // m_time is not reset here, so from 0.8 s on SetState is called each frame while lockImage
        // stays active and this object keeps updating; at 60 fps the threshold falls on about the
        // 48th frame after Action.
        if (m_time >= 0.8f)
        {
            XcSingleton<GameSystemMgr>.Instance.SetState(this.m_enter_state);
        }
    }
    void OnClick_start()
    {
        // Game init is requested at click time, 0.8 s before the state switch.
        XcSingleton<GameLogicMgr>.Instance.SetGameInit();
        m_enter_state = GameSystemMgr.eSTATE.play;
        Action();
    }
    void OnClick_Boss()
    {
        Debug.Log("锁");
        // With an empty bossList the boss tutorial opens instead of the boss scene; if that dialog
        // is not assigned the click does nothing.
        if (XcSingleton<GameInfoMgr>.Instance.gameData.bossList.Count <= 0)
        {
            if(null != bossTutorialDlg)
            {
                bossTutorialDlg.Open();
            }
            return;
        }
        GameBaseMgr.Instance.OpenBossScene();
    }
    void OnClick_Tutorial()
    {
        tutorialDlg.Open();
        Debug.Log("问号");
    }
    void OnClick_Sound(bool _isOn)
    {
        // On gives fixed levels, music 0.3 and effects 1.0; off mutes both.
        SoundMgr.Instance.SetBgmVolume(_isOn ? 0.3f : 0.0f, true);
        SoundMgr.Instance.SetEffectSoundVolume(_isOn ? 1.0f : 0.0f, true);
    }
    void OnClick_UserShop()
    {
        m_enter_state = GameSystemMgr.eSTATE.select;
        Action();
    }
    void OnClick_Rank()
    {
        tutorialDlg.Open();
        Debug.Log("问号");
    }
    void OnClick_Facebook()
    {

        Debug.Log("锁");
        if (XcSingleton<GameInfoMgr>.Instance.gameData.bossList.Count <= 0)
        {
            if (null != bossTutorialDlg)
            {
                bossTutorialDlg.Open();
            }
            return;
        }
        GameBaseMgr.Instance.OpenBossScene();
    }
    void OnClick_Review()
    {
        Application.OpenURL(XcSingleton<GameInfoMgr>.Instance.GetReviewURL());
        // Hiding the button and storing review as false stops Reward from offering the review
        // again.
        btnReview.gameObject.SetActive(false);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("review", false);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }
    void OnClick_Achievement()
    {
        CloudMgr.Instance.ShowAchievement();
    }
    void OnClick_NoShowAd()
    {
        // Does nothing once the no-ads item is owned; otherwise it calls the purchase-success
        // handler for eITEM_1 directly.
        if(InappMgr.Instance.IsHaveInven(InappMgr.eINVEN_TYPE.eINVEN_ADS))
        {
            return;
        }
        InappMgr.Instance.SuccsesPurchase(InappMgr.eITEM_TYPE.eITEM_1);
    }
    void OnClick_UnityAd()
    {
		SpinADS();
		
    }

    
    //android调用的Toast
    public void androidToast1()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Toast1");
    }

    
	void SpinADS()
	{
        // With GGInt "2" the reward goes through the Android flow: GGIsReward is raised so
        // AdMobMgr.GGSuccess fires the callback below. Any other value grants the reward at once.
        if (AdMobMgr.GGInt == "2")
		{
			androidToast1();

            //显示激励
            AdMobMgr.GGIsReward = true;
            Debug.Log("点击成功2");



            AdMobMgr.Instance.androidGGinit((bool callback) =>
            {
                Debug.Log("点击成功1");
                // Only a true callback grants gold; both flags are reset afterwards so a later
                // GGSuccess without a new request only logs.
                if (callback)
				{


				    RewardUnityAd();
                    AdMobMgr.GGIsSuccess = "no";
					Debug.Log("点击成功"); 
					AdMobMgr.GGIsReward = false;
				}
			
			});

		}
		else 
		{
            RewardUnityAd();
		}

	}

    void RewardUnityAd()
    {
        // Hiding the button allows one claim per menu open; Reward may show it again on the next
        // Open. The 30 gold matches the figure Reward writes to textUnityAd.
        btnUnityAd.gameObject.SetActive(false);
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(30L);
        XcSingleton<GameInfoMgr>.Instance.gameData.SaveFile();
    }
    void OnClick_GiveGold_playcount()
    {
        // Pays GameDefine.giveGold and resets the play count to 0, so this offer, which Reward
        // shows at 5 or more plays, starts over; SaveFile persists both.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(GameDefine.giveGold);
        XcSingleton<GameInfoMgr>.Instance.gameData.SetPlayCount(0);
        XcSingleton<GameInfoMgr>.Instance.gameData.SaveFile();
        btnGiveGold_playcount.gameObject.SetActive(false);
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        // Child dialogs are closed first; the tutorial may reopen below.
        tutorialDlg.Close();
        quitDlg.Close();
        liberDlg.Close();

        ResetAdShow();
        if(null != bossTutorialDlg)
        {
            bossTutorialDlg.Close();
        }


        // tutorial_show defaults to true, so a fresh install opens the tutorial;
        // UILiberVemberDlg.CheckOpen is consulted only when it is false.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("tutorial_show", true))
        {
            tutorialDlg.Open();
        }
        else if( UILiberVemberDlg.CheckOpen())
        {
            Debug.Log("弹框");
        }

        if (null != toggleSound)
        {
            // Setting isOn fires onValueChanged when the value changes, which runs OnClick_Sound
            // and resets both volumes to its fixed levels.
            toggleSound.isOn = SoundMgr.Instance.getEffectSoundVolume > 0.0f;
        }

		if (null != lockImage)
		{
			lockImage.SetActive(false);
		}
		
        // The two boss images are exclusive: one for a non-empty bossList, the other for an empty
        // one.
        if (XcSingleton<GameInfoMgr>.Instance.gameData.bossList.Count > 0)
        {
            if (null != imgHaveBoss)
            {
                imgHaveBoss.SetActive(true);
            }
            if (null != imgNoHaveBoos)
            {
                imgNoHaveBoos.SetActive(false);
            }
        }
        else
        {
            if (null != imgHaveBoss)
            {
                imgHaveBoss.SetActive(false);
            }
            if (null != imgNoHaveBoos)
            {
                imgNoHaveBoos.SetActive(true);
            }
        }


        Reward();
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("show_boss", false))
        {
            if (null != bossTweenScale)
            {
                bossTweenScale.enabled = false;
            }
        }
        // Must run after Reward: Reward may activate btnUnityAd, and GGAnniu hides it again unless
        // GGInt is "2".
        GGAnniu();
        GGHengFu();
        
    }
    //关闭按钮刷新
    void GGAnniu()
    {
        bool a = AdMobMgr.GGInt != "2";
        if (a)
        {
            btnUnityAd.gameObject.SetActive(false);
        }
    }

    void GGHengFu()
    {
        Debug.Log("此处主界面横幅");
        // The banner request goes to the Android activity on each Open when GGInt is "1" or "2".
        bool a = AdMobMgr.GGInt == "1" || AdMobMgr.GGInt == "2";
        if (a)
        { 
            androidGGHengFu();   
        }
    }

    public void androidGGHengFu()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GGHengPin");
    }

    void Reward()
    {
        // Branches are tested in order and show at most one offer: first open hides all; 5 or more
        // plays shows free gold; a 10% roll with score above 20 and review not yet done shows
        // review; a 50% roll shows the ad button; otherwise none. Example: 3 plays and score 15
        // skip review since 15 is not above 20, so the ad button shows with chance one half.
        if (m_isFirst)
        {
            if (null != btnUnityAd)
            {
                btnUnityAd.gameObject.SetActive(false);
            }
            if (null != btnGiveGold_playcount)
            {
                btnGiveGold_playcount.gameObject.SetActive(false);
            }
			if( null != btnReview )
			{
				btnReview.gameObject.SetActive(false);
			}
        }
        else if (XcSingleton<GameInfoMgr>.Instance.gameData.getPlayCount >= 5)
        {
            if (null != textGiveGold_playcount)
            {
                textGiveGold_playcount.text = GameDefine.giveGold.ToString();
            }
            if (null != btnUnityAd)
            {
                btnUnityAd.gameObject.SetActive(false);
            }
            if (null != btnGiveGold_playcount)
            {
                btnGiveGold_playcount.gameObject.SetActive(true);
            }
			if( null != btnReview )
			{
				btnReview.gameObject.SetActive(false);
			}
        }
        else if (Random.Range(0,100) < 10 && XcSingleton<GameInfoMgr>.Instance.gameData.getScore > 20 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("review", true))
        {
            if (null != textReview)
            {
                textReview.text = 30.ToString();
            }
            if (null != btnUnityAd)
            {
                btnUnityAd.gameObject.SetActive(false);
            }
            if (null != btnGiveGold_playcount)
            {
                btnGiveGold_playcount.gameObject.SetActive(false);
            }
			if( null != btnReview )
			{
				btnReview.gameObject.SetActive(true);
			}
        }
        else if ( Random.Range(0,100) < 50 && m_isFirst == false)
        {
            if (null != textUnityAd)
            {
                // The 30 shown matches the gold that RewardUnityAd adds.
                textUnityAd.text = 30.ToString();
            }
            if (null != btnUnityAd)
            {
                btnUnityAd.gameObject.SetActive(true);
            }
            if (null != btnGiveGold_playcount)
            {
                btnGiveGold_playcount.gameObject.SetActive(false);
            }
			if( null != btnReview )
			{
				btnReview.gameObject.SetActive(false);
			}
        }
        else
        {
            if (null != btnUnityAd)
            {
                btnUnityAd.gameObject.SetActive(false);
            }
            if (null != btnGiveGold_playcount)
            {
                btnGiveGold_playcount.gameObject.SetActive(false);
            }
			if( null != btnReview )
			{
				btnReview.gameObject.SetActive(false);
			}
        }

        // On the first open the score panels are hidden and rememberParent shows the best score;
        // m_isFirst is cleared here, after the offer branches above have read it.
        if(m_isFirst)
        {
            if (null != textBestScore_1)
            {
                textBestScore_1.text = MathUtil.GetLongGoldString(XcSingleton<GameInfoMgr>.Instance.gameData.getBestScore);
            }
            if (null != bestScoreParent)
            {
                bestScoreParent.SetActive(false);
            }
            if(null != scoreParent)
            {
                scoreParent.SetActive(false);
            }
            if (null != rememberParent)
            {
                rememberParent.SetActive(true);
            }
			m_isFirst = false;
		}
        else
        {
            if (null != bestScoreParent)
            {
                bestScoreParent.SetActive(true);
            }
            if (null != scoreParent)
            {
                scoreParent.SetActive(true);
            }
            if (null != rememberParent)
            {
                rememberParent.SetActive(false);
            }
        }


    }


    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void OnClick_Coupon()
    {
        couponDlg.Open();
    }
    void Awake()
    {
        if(null != tutorialDlg)
        {
            tutorialDlg.Close();
        }
        if(null != couponDlg)
        {
            couponDlg.Close();
        }
        if (null != btnCoupon)
        {
            // The sound listener is added before the handler, so each click plays the sound first.
            btnCoupon.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnCoupon.onClick.AddListener(OnClick_Coupon);
            // Hidden at once if a coupon is already used; Update keeps checking while the menu is
            // open.
            if (UICouponDlg.IsUseCoupon())
                btnCoupon.gameObject.SetActive(false);
        }
        if (null != btnBoss)
        {
            btnBoss.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBoss.onClick.AddListener(OnClick_Boss);
        }
        if (null != btnStart)
        {
            btnStart.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnStart.onClick.AddListener(OnClick_start);
        }
        if (null != btnTutorial)
        {
            btnTutorial.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnTutorial.onClick.AddListener(OnClick_Tutorial);
        }
        if (null != toggleSound)
        {
            toggleSound.onValueChanged.AddListener(OnClick_Sound);
        }
        if (null != btnUsershop)
        {
            btnUsershop.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnUsershop.onClick.AddListener(OnClick_UserShop);
        }
        if (null != btnRank)
        {
            btnRank.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRank.onClick.AddListener(OnClick_Rank);
            // btnRank and btnAchievement are wired but hidden; the _and variants carry the same
            // handlers.
            btnRank.gameObject.SetActive(false);
        }
        if (null != btnRank_and)
        {
            btnRank_and.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRank_and.onClick.AddListener(OnClick_Rank);
        }
        if (null != btnFacebook)
        {
            btnFacebook.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnFacebook.onClick.AddListener(OnClick_Facebook);
        }
        if (null != btnReview)
        {
            btnReview.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnReview.onClick.AddListener(OnClick_Review);
        }
        if (null != btnAchievement)
        {
            btnAchievement.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnAchievement.onClick.AddListener(OnClick_Achievement);
            btnAchievement.gameObject.SetActive(false);
        }
        if (null != btnAchievement_and)
        {
            btnAchievement_and.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnAchievement_and.onClick.AddListener(OnClick_Achievement);
        }
        if (null != btnNoShowAd)
        {
            btnNoShowAd.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnNoShowAd.onClick.AddListener(OnClick_NoShowAd);
        }
        if (null != btnUnityAd)
        {
            btnUnityAd.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnUnityAd.onClick.AddListener(OnClick_UnityAd);
        }
        if (null != btnGiveGold_playcount)
        {
            btnGiveGold_playcount.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnGiveGold_playcount.onClick.AddListener(OnClick_GiveGold_playcount);
        }
        if (null != btnInappReset)
        {
            btnInappReset.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappReset.onClick.AddListener(OnClick_InappReset);
        }
    }
    void OnClick_InappReset()
    {
        InappMgr.Instance.InappReset();
    }
    // Use this for initialization
    void Start()
    {
        // These calls have no null checks, so each of these fields must be assigned in the scene.
        btnTutorial.gameObject.SetActive(false);
        btnBoss.gameObject.SetActive(false);
        btnAchievement.gameObject.SetActive(false);
        btnReview.gameObject.SetActive(false);
        btnNoShowAd.gameObject.SetActive(false);
        btnGiveGold_playcount.gameObject.SetActive(false);
        btnInappReset.gameObject.SetActive(false);

        btnCoupon.gameObject.SetActive(false);
        
        btnAchievement_and.gameObject.SetActive(false);

    }

    public void ResetAdShow()
    {
        if (null != btnNoShowAd)
        {
            // Only hides: once the ads item is owned the no-ads button is switched off, and
            // nothing here turns it back on.
            if (InappMgr.Instance.IsHaveInven(InappMgr.eINVEN_TYPE.eINVEN_ADS))
            {
                btnNoShowAd.gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
		if (m_gold != XcSingleton<GameInfoMgr>.Instance.gameData.getGold)
		{
			m_gold = XcSingleton<GameInfoMgr>.Instance.gameData.getGold;
			if (null != textGold)
			{
				textGold.text = MathUtil.GetLongGoldString(XcSingleton<GameInfoMgr>.Instance.gameData.getGold);
			}
		}
        
		if( m_score != XcSingleton<GameInfoMgr>.Instance.gameData.getScore )
		{
			m_score = XcSingleton<GameInfoMgr>.Instance.gameData.getScore;
			if (null != textScore)
			{
				textScore.text = MathUtil.GetLongGoldString(XcSingleton<GameInfoMgr>.Instance.gameData.getScore);
			}
		}
        
		if( m_bestScore != XcSingleton<GameInfoMgr>.Instance.gameData.getBestScore )
		{
			m_bestScore = XcSingleton<GameInfoMgr>.Instance.gameData.getBestScore;
			if (null != textBastScore)
			{
				textBastScore.text = MathUtil.GetLongGoldString(XcSingleton<GameInfoMgr>.Instance.gameData.getBestScore);
			}
		}
        
        if(null != btnCoupon && btnCoupon.gameObject.activeSelf && UICouponDlg.IsUseCoupon())
        {
            btnCoupon.gameObject.SetActive(false);
        }

        // AdMobMgr.Instance creates the ad manager on first use, so polling it here also brings it
        // up.
        AdMobMgr.Instance.CheckUpdate();
        Action_update();

        ExitUpdate();
    }

  
    public void androidinitExit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("initExit");
    }


    public void ExitUpdate()
    {
        // Escape closes the coupon dialog first, then the quit dialog; with neither open it hands
        // exit to the Android activity, after a 50% chance of an ad popup when the no-ads item is
        // not owned.
        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            if(couponDlg.isOpenDlg)
            {
                couponDlg.Close();
            }
            else if(quitDlg.isOpenDlg)
            {
                quitDlg.Close();
            }
            else
            {
				if (Random.Range(0,100) < 50 && !InappMgr.Instance.IsHaveInven(InappMgr.eINVEN_TYPE.eINVEN_ADS))
				{
					AdMobMgr.Instance.OpenPopup();
				}
                androidinitExit();
            }
        }
    }
}
