/*
 * Once Start has added the listener, a click on GetBtn runs the back callback if one is set, then
 * destroys this whole object with its children.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公告界面
/// </summary>
public class JALRITIA_NoticeUI : MonoBehaviour
{
    [TooltipAttribute("领取按钮")]
    public Button GetBtn;

    /// <summary>
    /// 点击领取后的回调
    /// </summary>
    public Callback back;

    void Start()
    {
        GetBtn.onClick.AddListener(() =>
        {
            if (back != null)
            {
                back();
            }
            Close();
        });
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
