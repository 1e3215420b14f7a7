using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 签到功能设定
/// </summary>
public class JALRITIA_LoginDayUI : MonoBehaviour {
    /// <summary>
    /// 签到
    /// </summary>
    public Button SignBtn;
    /// <summary>
    /// 关闭
    /// </summary>
    public Button CloseBtn;

    /// <summary>
    /// Stores how many sign-ins have been made this week, kept between 0 and 7 by SignIsMax.
    /// </summary>
    public const string SignNumPrefs = "SignNum";
    //存储签到日期
    public const string SignDataPrefs = "SignData";
    //当前签到数量
    private int signNum;
    //现在的日期
    private DateTime today;
    //之前的日期
    private DateTime beforeDay;
    /// <summary>
    /// 1，使用勾选把
    /// </summary>
    [TooltipAttribute("勾选之后会根据以下的两个参数设定签到的状态")]
    [Header("开启测试登录")]
    public bool IsTest = true;
    /// <summary>
    /// 测试日期:YYYY/MM/DD
    /// </summary>
    [Header("测试日期")]
    [TooltipAttribute("格式：YYYY/MM/DD")]
    public string TestDay;
    /// <summary>
    /// 测试签到的次数
    /// </summary>
    [Range(0, 7)]
    [TooltipAttribute("默认为0，不可超过7")]
    [Header("测试已经签到次数")]
    public int TesdSignNum = -1;

    /// <summary>
    /// 按钮的图标切换 0,已签到状态；1,签到状态
    /// </summary>
    [TooltipAttribute("0,已签到;1,签到")]
    [Header("签到按钮图标")]
    public Sprite[] btnSprite;
    /// <summary>
    /// 设定是否签到的图标
    /// </summary>
    [Header("签到成功图标-不修改")]
    public GameObject[] signIma;
    /// <summary>
    /// 签到签到的按钮
    /// </summary>
    [Header("签到按钮-不修改")]
    public Button signBtn;


    string TAG = "SevenDayLogon";
    private void Awake()
    {
        gameObject.SetActive(true);
        //测试使用设定签到日期
        if (IsTest)
        {
            // Awake runs before Start, so in test mode these values overwrite the saved record
            // every time the panel opens, and Start reads them back.
            PlayerPrefs.SetString(SignDataPrefs, TestDay);
            PlayerPrefs.SetInt(SignNumPrefs, TesdSignNum);
        }
    }
    private void Start()
    {
        CloseBtn.onClick.AddListener(() =>
        {
            Close();
        });
        SignBtn.onClick.AddListener(() =>
        {
            OnSignClick();
        });
        //获取当前日期
        today = System.DateTime.Today;
        Debug.Log(TAG + " today is " + today.ToString());
        //获取上一次存储签到数量
        signNum = PlayerPrefs.GetInt(SignNumPrefs);
        //获取上一次签到日期
        DateTime.TryParse(PlayerPrefs.GetString(SignDataPrefs), out beforeDay);
        //检查和设定签到的量是否为达到最多的签到
        SignIsMax();
        //检测是否需要清理PP
        if (NeedClean() || !IsOneDay(today, beforeDay) && signNum == 7)
        {
            PlayerPrefs.DeleteKey(SignNumPrefs);
            PlayerPrefs.DeleteKey(SignDataPrefs);
            signNum = 0;
        }
        //设置界面
        RefreshView();
    }
    /// <summary>
    /// 设定显示的界面
    /// </summary>
    private void RefreshView()
    {
        //隐藏全部
        for (int i = 0; i < signIma.Length; i++)
        {
            signIma[i].SetActive(false);
        }
        //开启对应的签到
        for (int i = 0; i < signNum; i++)
        {
            // signIma needs at least signNum entries (up to 7), or this indexing throws.
            signIma[i].SetActive(true);
        }

        //判断是否可以当前可以签到
        if (IsOneDay(beforeDay, today) && signNum > 0)
        {
            //显示为设定为已签到状态
            signBtn.enabled = false;
            signBtn.image.sprite = btnSprite[0];
        }
        else
        {
            //设定为签到状态
            signBtn.enabled = true;
            signBtn.image.sprite = btnSprite[1];
        }
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    void Close()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// 按钮签到点击，
    /// </summary>
    private void OnSignClick()
    {
        //1，检测可以签到，同一天只能签到一次
        if (!IsOneDay(beforeDay, today))
        {
            // At most one sign-in per calendar day: beforeDay becomes today, so a second click
            // today fails the check above.
            signNum++;
            //设定签到日期
            beforeDay = today;

            Debug.Log(TAG + " OnSignClick and SignDay " + signNum);
            //记录以前的签到记录
            PlayerPrefs.SetString(SignDataPrefs, today.ToString());
            //签到的次数
            PlayerPrefs.SetInt(SignNumPrefs, signNum);

            //设定显示的图像
            RefreshView();
            //领取东西啦！
            UserGift();
        }
    }
    /// <summary>
    /// 判断是否同一天
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    private bool IsOneDay(DateTime t1, DateTime t2)
    {
        // Compares only the date, so the time of day never matters.
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }
    /// <summary>
    /// 获取周一的日期
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    private DateTime GetMonday(DateTime t)
    {
        int dayOfWeek = (int)t.DayOfWeek;
        // DayOfWeek gives Sunday as 0. Mapping it to 7 makes weeks start on Monday. For example,
        // Sunday gives AddDays(-6) and Wednesday (3) gives AddDays(-2).
        dayOfWeek = dayOfWeek == 0 ? 7 : dayOfWeek;

        return t.AddDays(1 - dayOfWeek);
    }
    /// <summary>
    /// 检测周一是相差一周，清理签到记录
    /// </summary>
    /// <returns></returns>
    private bool NeedClean()
    {
        DateTime nowMonday = GetMonday(today);
        DateTime beforeMonday = GetMonday(beforeDay);

        return !IsOneDay(nowMonday, beforeMonday);
    }
    /// <summary>
    /// 发送物品
    /// </summary>
    private void UserGift()
    {
    }
    /// <summary>
    /// 检测是否满值
    /// </summary>
    private void SignIsMax()
    {
        // Clamps to 0..7 and saves the result, so the test default of -1 is stored as 0.
        if (signNum > 7)
        {
            signNum = 7;
        }
        if (signNum < 0)
        {
            signNum = 0;
        }
        PlayerPrefs.SetInt(SignNumPrefs, signNum);
    }

}
