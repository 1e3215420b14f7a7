/*
 * Runs a timed draw. The lottery button marks a draw as running and starts a coroutine that swaps
 * the item image to random sprites at slowing intervals until the summed wait time reaches
 * ChangeAllTime. It then picks a random item index and shows the hint panel with that index
 * appended to HintStr. The hint button hands the item over through GetItem and then closes, and
 * Close does nothing while a draw is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 抽奖功能
/// </summary>
public class JALRITIA_Lottery : MonoBehaviour {
    [Header("以下为控件")]
    [TooltipAttribute("抽奖的按钮")]
    public Button LotteryBtn;
    [TooltipAttribute("物品的图片")]
    public Image ItemIma;
    [TooltipAttribute("物品的描述")]
    public Text ExplainText;
    [TooltipAttribute("关闭界面的按钮")]
    public Button BackBtn;
    [TooltipAttribute("提示领取UI")]
    public GameObject HintUI;
    [TooltipAttribute("提示领取Btn")]
    public Button HintBtn;
    [TooltipAttribute("提示领取Text")]
    public Text HintText;
    [Header("以下为需要添加的资源")]
    [TooltipAttribute("物品的闪图")]
    public Sprite[] ItemSprite;
    [TooltipAttribute("物品的描述")]
    [Multiline]
    public string ExplainStr;
    /// <summary>
    /// 提示抽中的物品
    /// </summary>
    [Multiline]
    [TooltipAttribute("获得物品的提示")]
    public string HintStr;
    [Header("以下为设定")]
    [TooltipAttribute("图片闪动的时间")]
    public float ChangeAllTime;
    /// <summary>
    /// 图片闪动的三个频率(1/3,3/5)
    /// </summary>
    [TooltipAttribute("图片闪动的三个频率(1/3,3/5)")]
    public float[] showItem = {0.05f,0.1f,0.3f };
    /// <summary>
    /// Set by the lottery click and cleared when the flashing loop ends, so Close ignores both
    /// buttons during a draw.
    /// </summary>
    bool isBegin = false;
    /// <summary>
    /// Elapsed flashing time, summed from the waits in ShowItem rather than read from a clock.
    /// </summary>
    float nowTime;
    int itemId;
    string TAG = "JALRITIA_Lottery: ";
	void Start () {
        LotteryBtn.onClick.AddListener(() => {
            BeginLotteryBtnClick();
        });
        BackBtn.onClick.AddListener(() => {
            Close();
        });
        HintBtn.onClick.AddListener(() => {
            GetItem();
            Close();
        });
        HintUI.SetActive(false);

        ExplainText.text = ExplainStr;
    }
    /// <summary>
    /// 闪动
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowItem() {
        Debug.Log(TAG + " ShowItem Begin " + ChangeAllTime);
        // A do-while, so at least one sprite is shown even when ChangeAllTime is zero or negative.
        do
        {
            int showTimeType = 0;

            ItemIma.sprite = ItemSprite[Random.Range(0, ItemSprite.Length)];
            // Example with ChangeAllTime 3: waits are 0.05 s until nowTime passes 1, then 0.1 s
            // until it passes 1.8, then 0.3 s.
            if (nowTime > ChangeAllTime/3)
            {
                showTimeType = 1;
            }
            if (nowTime > ChangeAllTime/5*3)
            {
                showTimeType = 2;
            }
            yield return new WaitForSeconds(showItem[showTimeType]);
            nowTime += showItem[showTimeType];
        } while (nowTime < ChangeAllTime);
        isBegin = false;
        //随机一个ID，用于提示和发奖
        itemId = Random.Range(0, ItemSprite.Length);
        HintUI.SetActive(true);
        HintText.text = HintStr+" " + itemId;
    }
    //抽奖按钮点击
    private void BeginLotteryBtnClick()
    {
        Debug.LogError(TAG + "这里需要调用支付");
        isBegin = true;
        StartCoroutine(ShowItem());
    }
    private void GetItem()
    {
        Debug.Log(TAG + " 获得物品ID：" + itemId);
        Debug.LogError(TAG + "这里需要给物品");

    }
    void Close()
    {
        if (isBegin)
        {
            return;
        }
        Debug.Log(TAG + " Close");
        Destroy(gameObject);
    }
}
