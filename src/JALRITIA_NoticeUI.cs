using UnityEngine;

/// <summary>
/// 公告界面
/// </summary>
public class JALRITIA_NoticeUI : MonoBehaviour
{
}
