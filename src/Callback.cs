/// <summary>
/// 回调（支付结果、按钮点击等）
/// </summary>
public delegate void Callback();
