/*
 * Drives a radial cooldown image. StartCoolTime sets the remaining and maximum time, and Update
 * counts the remaining time down and sets the fill to remaining divided by maximum. The image
 * hides itself once the fill reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoolTime : MonoBehaviour {

	public Image imgCooltime;
	public float coolTimeValue;
	public float maxCoolTime = 1.0f;


	public bool isShow {
		get {
			if( null == imgCooltime ) return false;
			return imgCooltime.gameObject.activeSelf;
		}
	}

	public void SetShow( bool _show )
	{
		if( null == imgCooltime ) return;
		if( imgCooltime.gameObject.activeSelf !=  _show )
			imgCooltime.gameObject.SetActive( _show );
	}

	public void StartCoolTime( float _max, float _value ){
		
		maxCoolTime 	= _max;
		coolTimeValue	= _value;

		// Zero Division Exception
		if ( 0 >= maxCoolTime )
			return;

		// For example, max 5 and value 5 give a fill of 1; after 2.5 seconds of Update the fill is
		// 0.5.
		SetCoolTimeValue( coolTimeValue / maxCoolTime );
	}


	public void SetCoolTimeValue( float fValue ){

		if ( imgCooltime == null )
			return;

		// 0일 때는 아예 끔
		if ( fValue <= 0.0f ) {
			SetShow( false );
			return;
		}else{
			SetShow( true );
		}

		imgCooltime.fillAmount = fValue;
	}

	public float getCoolTimeValue
	{
		get
		{
			if ( imgCooltime == null )
				return 0.0f;
		
			return imgCooltime.fillAmount;
		}
	
	}



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {     

		// Zero Division Exception
		if ( maxCoolTime <= 0.0f )
			return;
		
		if (imgCooltime == null)
			return;
		
		// A hidden image stops the countdown, so after reaching zero the timer stays stopped until
		// StartCoolTime shows the image again.
		if (!imgCooltime.gameObject.activeSelf)
			return;
		
		coolTimeValue -= Time.deltaTime;
		SetCoolTimeValue( coolTimeValue / maxCoolTime );
	}
}
