/*
 * Floating text that shows a string and hides itself after lifeTime seconds. SetText reactivates
 * the object, moves it back to its parent's origin, restarts any assigned alpha, scale and
 * position tweens, and resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelText:MonoBehaviour
{
	public Text		textShow;
	
	public uTools.uTweenAlpha	alpha_tween;
	public uTools.uTweenScale	scale_tween;
	public uTools.uTweenPosition	pos_tween;
	
	public float		lifeTime = 1.0f;
	float			m_time;

	//=========================================================
	// method
	//=========================================================
	public void SetText(string _text)
	{
		// Without a Text component nothing is shown and the timer is not reset.
		if( null == textShow )	return;
		
		gameObject.SetActive(true);
		transform.localPosition	= Vector3.zero;
		textShow.text	= _text;

		if( null != alpha_tween )	alpha_tween.ResetPosition();
		if( null != scale_tween )	scale_tween.ResetPosition();
		if( null != pos_tween )		pos_tween.ResetPosition();
		
		m_time	= 0;
	}
	
	//-------------------------------------------------------
	void Awake()
	{
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
		
	//-------------------------------------------------------
	public void	SetShow(bool _show)
	{
		gameObject.SetActive(_show);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		m_time	+= Time.deltaTime;
		// For example, with lifeTime 1.0 the text closes on the first frame where the accumulated
		// time reaches one second, and Update no longer runs once the object is inactive.
		if( m_time >= lifeTime )
		{
			Close();
		}
	}
}
