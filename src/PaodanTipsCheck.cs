/*
 * On level 1 only, polls once a second, starting after half a second, and hides this object once
 * no "LaserPlatform(Clone)" remains in the scene.
 */
using UnityEngine;

public class PaodanTipsCheck : MonoBehaviour {

    public void StartCheck()
    {
        if (PlayInfor.Instance.getSelectLevel()!= 1)
            return;
        InvokeRepeating("Check", 0.5f, 1f);
    }

    void Check()
    {
        GameObject paodan = GameObject.Find("LaserPlatform(Clone)");
        if (null == paodan)
        {
            this.gameObject.SetActive(false);
            CancelInvoke("Check");
        }
    }
}
