/*
 * Dialog that shows frame-rate and memory figures from SystemInfoMgr. Open and Close show or hide
 * its two text fields along with the base dialog, and while it is active Update rewrites both
 * texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SystemInfoDlg : UIDlgActiveBase {
	public Text		m_FpsInfo;
	public Text		m_MemoryInfo;

	public override void Open()
	{
		base.Open();
		m_FpsInfo.gameObject.SetActive(true);
		m_MemoryInfo.gameObject.SetActive(true);
	}
	public override void Close()
	{
		base.Close();
		m_FpsInfo.gameObject.SetActive(false);
		m_MemoryInfo.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// {0:0} rounds each FPS value to a whole number.
		String fpsText = string.Format( "FPS:{0:0}\nAVG:{1:0}\nMIN:{2:0} MAX:{3:0}\n",
			XcSingleton<SystemInfoMgr>.Instance.Curfps,
			XcSingleton<SystemInfoMgr>.Instance.Avefps, XcSingleton<SystemInfoMgr>.Instance.Minfps,
			XcSingleton<SystemInfoMgr>.Instance.Maxfps );
		m_FpsInfo.text = fpsText ;

		// Sizes are divided by 1024 to show kb. Because 100.0 is a double, the percentage is
		// computed in floating point; for example, 524288 used of 1048576 gives mono:512/1024
		// kb(50.0%).
		String memoryInfo = string.Format( "mono:{0}/{1} kb({2:f1}%)\ntotal:{3}/{4} kb({5:f1}%)\n",
			XcSingleton<SystemInfoMgr>.Instance.MonoUsed / 1024.0f, XcSingleton<SystemInfoMgr>.Instance.MonoSize / 1024.0f, 100.0 * XcSingleton<SystemInfoMgr>.Instance.MonoUsed / XcSingleton<SystemInfoMgr>.Instance.MonoSize ,
			XcSingleton<SystemInfoMgr>.Instance.TotalUsed / 1024.0f, XcSingleton<SystemInfoMgr>.Instance.TotalSize / 1024.0f, 100.0 * XcSingleton<SystemInfoMgr>.Instance.TotalUsed / XcSingleton<SystemInfoMgr>.Instance.TotalSize );

		m_MemoryInfo.text = memoryInfo;

	}
}
