/*
 * Keeps the first awakened GPA as a static singleton that stays alive across scene loads.
 */
using UnityEngine;

/// <summary>
/// 广告管理类
/// </summary>
public class GPA : MonoBehaviour
{
    /// <summary>
    /// 是否输出广告日志
    /// </summary>
    public bool isLog = false;

    //单例模式
    public static GPA Instance = null;

    private void Awake()
    {
        // A later copy is not destroyed here and leaves Instance pointing at the first.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
