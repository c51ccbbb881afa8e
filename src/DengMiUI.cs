/*
 * Shows one of a fixed set of riddle lines in miTiText, picking a new one at random each time the
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DengMiUI : MonoBehaviour
{
    [SerializeField]
    private Text miTiText;

    private string[] miTiNeiRong = new string[]{
        "【谜题1/6】  请问《点杀魔王》吐槽群中，最帅的人是谁？",
        "【谜题2/6】  请问《点杀魔王》吐槽群里最强的三大势力是？",
        "【谜题3/6】  请问《点杀魔王》吐槽群的特色是什么？",
        "【谜题4/6】  请问进入《点杀魔王》吐槽群里的群花是哪位？",
        "【谜题5/6】  请问《点杀魔王》吐槽群里群主会不会经常发红包？",
        "【谜题6/6】  最后一题了，谁能告诉我这个谜题的答案？"
    };

    void OnEnable()
    {
        // Integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can be
        // picked.
        miTiText.text = miTiNeiRong[Random.Range(0, miTiNeiRong.Length)];
    }
}
