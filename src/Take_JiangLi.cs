using UnityEngine;

/// <summary>
/// Attaching this component adds no behaviour, because both callbacks are empty.
/// </summary>
public class Take_JiangLi : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
