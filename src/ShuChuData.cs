using UnityEngine;

/// <summary>
/// 输出数据，用于平衡性测试
/// </summary>
public class ShuChuData : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    

}
