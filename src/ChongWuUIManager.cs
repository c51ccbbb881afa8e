using UnityEngine;

/// <summary>
/// This has no behaviour of its own yet.
/// </summary>
public class ChongWuUIManager : MonoBehaviour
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
