using UnityEngine;

public class PushNoticeIos : PushNoticeBase
{



    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
