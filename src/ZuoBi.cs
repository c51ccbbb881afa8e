/*
 * Wipes all ObscuredPrefs, the default ES2 save folder and ChongWuPool's save when its object
 * starts.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ZuoBi : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        ObscuredPrefs.DeleteAll();
        ES2.DeleteDefaultFolder();
        ChongWuPool.Instens.DeleteSave();



    }
}
