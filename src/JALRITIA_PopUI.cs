using UnityEngine;

/// <summary>
/// Pop界面
/// </summary>
public class JALRITIA_PopUI : MonoBehaviour
{
}
