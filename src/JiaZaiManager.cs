using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Level_Loading scene: goes on to the map when no stage is chosen (LoadLevel_Int 0), else to
/// the battle scene for the chosen stage.
/// </summary>
public class JiaZaiManager : MonoBehaviour
{
    void Start()
    {
        if (PlayerDataModel.GetInstance().LoadLevel_Int == 0)
        {
            SceneManager.LoadScene("Level_GuanKa");
        }
        else
        {
            SceneManager.LoadScene("Level_01");
        }
    }
}
