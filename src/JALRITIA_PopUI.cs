/*
 * Once Start has added the listener, CloseBtn destroys this whole object with its children;
 * PopText is not touched here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop界面
/// </summary>
public class JALRITIA_PopUI : MonoBehaviour
{
    [TooltipAttribute("Pop的文字")]
    public Text PopText;
    [TooltipAttribute("关闭界面的按钮")]
    public Button CloseBtn;

    void Start()
    {
        CloseBtn.onClick.AddListener(() =>
        {
            Close();
        });
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
