/*
 * Creates pop-up and notice UI from prefabs under one chosen canvas, reached through the static
 * Instance. Awake picks the canvas once, and ShowPop and ShowNotice then parent each new object to
 * it. Each Show call first checks that the prefab carries the expected UI script; if it does not,
 * it logs a warning and creates nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop 和 公告管理类
/// </summary>
public class JALRITIA_Manager : MonoBehaviour {


    #region 公告和Tip
    /// <summary>
    /// 主画布
    /// </summary>
    Canvas MainCanvas;

    /// <summary>
    /// 公告预制体
    /// </summary>
    public GameObject pfNotice;

   

    /// <summary>
    /// Pop预制体
    /// </summary>
    public GameObject pfPop;

    string TAG = "JALRITIA_Manager: ";

    //单例模式
    public static JALRITIA_Manager Instance = null;


    private void Awake()
    {
        // Only the first manager becomes Instance and survives scene loads; later copies stay
        // alive and still pick a canvas of their own.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);//场景不切换就不会返回自动销毁
        }
        GetMainCanvas();

    }


    /// <summary>
    /// 获取画布的方法
    /// </summary>
    private void GetMainCanvas()
    {
        Canvas[] mainCanvases = FindObjectsOfType<Canvas>();
        if (mainCanvases.Length == 0)
        {
            Debug.LogWarning(TAG + "场景中没有画布，请添加画布");
            return;
        }
        // Starts from the first canvas found, even a disabled one, and replaces it only with an
        // enabled canvas of strictly higher sortingOrder; for enabled orders 0, 5, 5 the first
        // canvas with 5 wins.
        MainCanvas = mainCanvases[0];
        foreach (Canvas canvas in mainCanvases)
        {
            if (canvas.enabled && canvas.sortingOrder > MainCanvas.sortingOrder)
            {
                MainCanvas = canvas;
            }
        }
        print(TAG + "MainCanvas name is " + MainCanvas.name + " And sortingOrder = " + MainCanvas.sortingOrder);
    }


    /// <summary>
    /// 显示pop的方法
    /// </summary>
    public void ShowPop(string  str)
    {
        if (pfPop.GetComponent<JALRITIA_PopUI>() == null)
        {
            Debug.LogWarning(TAG + "预制体无基本脚本");
            return;
        }
        // MainCanvas is chosen only in Awake, so a canvas created afterwards is never used as the
        // parent here.
        GameObject pop = Instantiate(pfPop, MainCanvas.transform);
        pop.SetActive(true);
        pop.GetComponent<JALRITIA_PopUI>().PopText.text = str;
    }


    /// <summary>
    /// 显示公告的脚本
    /// </summary>
    public void ShowNotice(Callback back,int type = 0)
    {
        if (pfNotice.GetComponent<JALRITIA_NoticeUI>() == null)
        {
            Debug.LogWarning(TAG + "公告预制体无基本公告脚本");
            return;
        }
        GameObject notice = Instantiate(pfNotice, MainCanvas.transform);
        notice.SetActive(true);
        // The callback is stored on the new notice object's script, not on this manager, so each
        // notice carries its own.
        notice.GetComponent<JALRITIA_NoticeUI>().back = back;
    }



    #endregion

}
