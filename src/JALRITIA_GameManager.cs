using UnityEngine;

/// <summary>
/// 七日登陆和抽奖界面管理类
/// </summary>
public class JALRITIA_GameManager : MonoBehaviour
{
    /// <summary>
    /// 七日登陆界面
    /// </summary>
    public GameObject LoginDay;

    /// <summary>
    /// 抽奖界面
    /// </summary>
    public GameObject Lottery;

    //单例模式
    public static JALRITIA_GameManager Instance = null;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);//场景不切换就不会返回自动销毁
        }
    }
}
