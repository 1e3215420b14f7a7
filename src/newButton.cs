using UnityEngine;

/// <summary>
/// 点击按钮：点击后调用 nextFunc
/// </summary>
public class newButton : MonoBehaviour
{
    public Callback nextFunc;

    //Unity 在点击这个物体后发送
    void OnMouseUpAsButton()
    {
        if (nextFunc != null)
        {
            nextFunc();
        }
    }
}
