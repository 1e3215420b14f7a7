/*
 * Bridges the game to the Android activity for startup flags, exit and payment. Outgoing calls go
 * through UnityPlayer's currentActivity by Java method name, and the activity answers through the
 * public javaToU3d_ methods. Those methods store string flags, set isInit, run the static payment
 * callbacks or add purchased gold. Start sends the init request, and the flag fields hold "0"
 * until the activity replies. When isShenHeBao is set, exit and payment are handled locally
 * without the activity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
/// <summary>
/// 密立付管理类
/// </summary>
public class MiliPay : MonoBehaviour {

    //单例模式
    public static MiliPay Instance = null;

    /// <summary>
    /// Mixer whose exposed parameter setShenYing drives to switch the background music on or off.
    /// </summary>
    public AudioMixer new_au;

    /// <summary>
    /// 是否一直播放背景音乐
    /// </summary>
    public  bool bgmBool = true;
    private string TAG = "MiliPay";

    public bool isInit = false;

    /// <summary>
    /// 是否是审核包
    /// </summary>
    public string isShenHeBao = "0";

    /// <summary>
    /// 是否显示商店
    /// </summary>
    public string isShowShop = "0";

    /// <summary>
    /// 是否显示公告
    /// </summary>
    public  string isShowNotice = "0";

    public string isShowAD = "0";

    public bool isFisrt = true;

    public bool heibaoisOver = true;

    /// <summary>
    /// Static and assigned outside this class; javaToU3d_back runs one of them for each payment
    /// reply, and each takes no arguments.
    /// </summary>
    public static Callback PaySuccessCallback;
    public static Callback NoPaySdkCallback;

    private static Dictionary<string, int> cu;

    /// <summary>
    /// Gold per purchase id: javaToU3d_GetGold maps "0" to "3" onto these indexes.
    /// </summary>
    private int[] goldAmounts = { 4000, 9000, 20000, 30000 }; 

    //播放背景音乐的方法
    public  void setShenYing()
    {
        // Reads bgmBool through Instance rather than this object, so every caller follows the
        // surviving manager's setting.
        if (Instance.bgmBool)
        {
            new_au.SetFloat("MyExposedParam", 0f);
        }else
        {
            new_au.SetFloat("MyExposedParam", -80f);
        }
    }
    //通过协成来开始监听不能卡住线程
    private IEnumerator CountTime(int timeNumber)
    {
        // Runs timeNumber times, 0.05 s apart, each time re-applying bgmBool to the AudioListener
        // of the first MainCamera-tagged object; 20 gives about one second, and 0 or less does
        // nothing.
        while (timeNumber > 0)
        {
            var ge = GameObject.FindGameObjectsWithTag("MainCamera");
            if (ge.Length > 0 && ge[0] != null)
            {
                ge[0].GetComponent<AudioListener>().enabled = Instance.bgmBool;
            }
            timeNumber -= 1;
            yield return new WaitForSeconds(0.05f);
        }
    }
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);//场景不切换就不会返回自动销毁
        }
        else
        {
            // A second manager destroys its whole GameObject, so Instance keeps pointing at the
            // first one.
            Destroy(this.gameObject);
        }
        // Runs on duplicates too, before they are destroyed; the survivor stays uninitialized
        // until javaToU3d_InitEnd arrives.
        isInit = false;
        heibaoisOver = true;
    }

    // Use this for initialization
    void Start () {
        u3dToJava_initQuest();
    }

    //退出游戏方法
    public void u3dToJava_exit()
    {
        Debug.Log(TAG + " u3dToJava_exit");
        // Any value other than "0" quits locally, while u3dToJava_msg tests for "1" only, so a
        // value such as "2" quits here but still sends payments to Java.
        if (isShenHeBao != "0")
        {
            Application.Quit();
            return;
        }
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_exit");
            }
        }

    }


    //初始化  传递信息
    public void u3dToJava_initQuest()
    {
        
        Debug.Log(TAG + " u3dToJava_initQuest-----游戏层初始化");

        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_initQuest");
            }
        }
    }

    /// <summary>
    /// 传递支付需要的信息-java层去支付
    /// </summary>
    public void u3dToJava_msg(string str)
    {
        Debug.Log(TAG + " u3dToJava_msg == " + str);
        if (isShenHeBao == "1")
        {
            Debug.Log(TAG + " is ShenHeBao.");
            // The payment counts as succeeded at once, without reaching Java.
            PaySuccessCallback();
            return;
        }
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_msg", str);
            }
        }
    }

    /// <summary>
    /// 充值回调方法
    /// </summary>
    public void javaToU3d_back(string str)
    {
        Debug.Log(TAG + " javaToU3d_back == " + str);
        //游戏层充值失败
        if (str == "Fail" || str == "fail")
        {
            if (NoPaySdkCallback != null)
            {
                NoPaySdkCallback();
            }
        }
        else if (PaySuccessCallback != null)
        {
          PaySuccessCallback();
        }
    }

    /// <summary>
    /// 初始化后调用一次Java层的显示公告
    /// 1代表显示公告，0代表不显示公告
    /// </summary>
    public void javaToU3d_isShowNotice(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowNotice == " + str);
        isShowNotice = str;
    }

    /// <summary>
    /// 是否初始化商店      游戏进入面板的时候使用
    /// 初始化后调用一次Java层的显示商店
    /// 1代表显示商店，0代表不显示商店
    /// </summary>
    public void javaToU3d_isShowShop(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowShop == " + str);
        isShowShop = str;
    }

    /// <summary>
    /// 初始化后调用一次Java层的不是审核包 
    /// 1代表是审核包，0代表不是
    /// </summary>
    public void javaToU3d_isShenHeBao(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShenHeBao == " + str);
        isShenHeBao = str;
    }

    /// <summary>
    /// 初始化后调用一次Java层   
    /// 1代表显示广告，0代表不显示
    /// </summary>
    public void javaToU3d_isShowAD(string str)
    {
        Debug.Log(TAG + "javaToU3d_haveisShowAD ==" + str);
        isShowAD = str;
    }

    public void javaToU3d_InitEnd()
    {
        Debug.Log(TAG + "javaToU3d_isInitEnd");
        isInit = true;
    }


    /// <summary>
    /// 获取金币方法
    /// </summary>
    public void javaToU3d_GetGold(string str)
    {
        Debug.Log(TAG + " javaToU3d_GetGold == " + str);
        Debug.LogError(TAG + "这里需要补道具");
        // Unknown ids fall back to the smallest pack: "2" adds 20000, while "7" adds 4000.
        switch (str)
        {
            case "0":
                Coins.earning += goldAmounts[0];
                break;
            case "1":
                Coins.earning += goldAmounts[1];
                break;
            case "2":
                Coins.earning += goldAmounts[2];
                break;
            case "3":
                Coins.earning += goldAmounts[3];
                break;
            default:
                Coins.earning += goldAmounts[0];
                break;
        }
        // The new total is saved under "Earnings" so it persists between sessions.
        PlayerPrefs.SetInt("Earnings", Coins.earning);

    }
}
