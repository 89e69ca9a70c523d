/*
 * Dialog base that, after running the base dialog logic, shows or hides its own GameObject and the
 * listed extra objects when opened or closed. Null list entries are skipped.
 */
using UnityEngine;

public class UIDlgActiveBase : UIDlgBase
{
	public GameObject[]	childrenList;
	
	public override void Open()
	{
		base.Open();
		gameObject.SetActive(true);
		SetChildrenListActive(true);
	}
	
	public override void Close()
	{
		base.Close();
		gameObject.SetActive(false);
		SetChildrenListActive(false);
	}
	
	public virtual void SetChildrenListActive(bool _active)
	{
		if (childrenList == null)	return;
		
		for (int i=0; i<childrenList.Length; i++) {
			if (null == childrenList[i]) continue;
			
			childrenList[i].SetActive(_active);
		}
	}
}
