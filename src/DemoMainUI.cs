/*
 * Wires the main screen's buttons to their actions in Start. Exit goes through MiliPay, notice and
 * pop-up messages go through JALRITIA_Manager, and the seven-day login and lottery buttons show
 * panels held by JALRITIA_GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoMainUI : MonoBehaviour
{
	//退出游戏
	public Button ExitBtn;
	public Button ShopBtn;
	public Button NoticeBtn;
	public Button SevenBtn;

	public Button showPop;

	public Button LotteryBtn;
	//输入按钮
	public InputField InputText;

	string TAG = "MainUI";

	/// <summary>
	/// Each button wired here must be assigned in the Inspector, otherwise AddListener throws a
	/// null reference when Start runs.
	/// </summary>
	void Start ()
	{

		//退出
		ExitBtn.onClick.AddListener (delegate() {
			ExitGame ();
		});

		//公告
		NoticeBtn.onClick.AddListener (delegate() {
			ShowNotice ();
		});	

		SevenBtn.onClick.AddListener (delegate() {
			ShowSevenDayLogon ();
		});

		showPop.onClick.AddListener (delegate() {
			ShowPop ();
		});
 
		//抽卡
		LotteryBtn.onClick.AddListener (delegate() {
			OnLotteryBtnClick ();
		});

	}
		

	/// <summary>
	/// 退出游戏
	/// </summary>
	void ExitGame ()
	{
		MiliPay.Instance.u3dToJava_exit ();
	}


	/// <summary>
	/// 七日登陆
	/// </summary>
	void ShowSevenDayLogon ()
	{
		//7日登陆
		JALRITIA_GameManager.Instance.LoginDay.SetActive (true);
	}

	/// <summary>
	/// 公告
	/// </summary>
	void ShowNotice()
	{
		Debug.Log (TAG+"  this is ShowNotice");
		//打开公告界面
		JALRITIA_Manager.Instance.ShowNotice(delegate {
			print("点击了领取按钮");
		},0);
	

	}

	void  ShowPop()
	{
		JALRITIA_Manager.Instance.ShowPop ("这是一条Pop提示");
	}

	/// <summary>
	/// 抽卡
	/// </summary>
	void OnLotteryBtnClick()
	{
		JALRITIA_GameManager.Instance.Lottery.SetActive (true);
	}

}
