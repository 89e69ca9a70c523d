/*
 * Samples frame rate and memory use every frame. Update sums per-frame fps over half-second
 * windows and stores each window's mean as the current fps. From those means it keeps a running
 * average, a minimum and a maximum. The memory figures are copied from Unity's Profiler on every
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SystemInfoMgr : XcSingleton <SystemInfoMgr>
{
	#region FPS
	const float updateInterval = 0.5f;
	float accum;
	int frames;
	float timeleft;

	float m_Curfps;		//현재 fps
	float m_Avefps;		//평균 fps
	float m_Minfps;		//최소 fps
	float m_Maxfps;		//최대 fps

	int sampleFrames = 30;	// 몇 프레임을 가지고 평균을 낼건지

	List<float> frameTimes = new List<float> ();
	#endregion
	#region MEMORY
	uint m_monoUsed;	//mono사용메모리
	uint m_monoSize;	//mono예약메모리
	uint m_totalUsed;	//unity사용메모리
	uint m_totalSize;	//unity에약메모리
	#endregion

	#region properties
	public float Curfps { get { return m_Curfps; } }
	public float Avefps { get { return m_Avefps; } }
	public float Minfps { get { return m_Minfps; } }
	public float Maxfps { get { return m_Maxfps; } }
	public float MonoUsed { get { return (float)m_monoUsed; } }
	public float MonoSize { get { return (float)m_monoSize; } }
	public float TotalUsed { get { return (float)m_totalUsed; } }
	public float TotalSize { get { return (float)m_totalSize; } }
	#endregion

	void Start()
	{

	}

	public void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds this frame's rate. For example, deltaTime 0.02 at timeScale 1 adds 50, and the mean
		// over the window becomes Curfps.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		if (timeleft <= 0.0) 
		{
			m_Curfps = accum / frames;
			frameTimes.Add (m_Curfps);

			m_Avefps = frameTimes.Average ();

			// Zero means not yet set, so the first window sets both the minimum and the maximum.
			if (m_Minfps > m_Curfps || m_Minfps == 0f)
				m_Minfps = m_Curfps;
			
			if (m_Maxfps < m_Curfps || m_Maxfps == 0f)
				m_Maxfps = m_Curfps;

			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}

		// Once 30 window means are held, the list is emptied, so Avefps restarts from the next
		// window instead of sliding.
		if (frameTimes.Count == sampleFrames)
			frameTimes.Clear ();

		m_monoUsed = Profiler.GetMonoUsedSize ();
		m_monoSize = Profiler.GetMonoHeapSize ();
		m_totalUsed = Profiler.GetTotalAllocatedMemory ();
		m_totalSize = Profiler.GetTotalReservedMemory ();
	}
}
