/*
 * Turns shop button clicks into MiliPay requests. Each purchase button passes its item code to
 * BuyGold, which stores the code, registers AddGold as the success callback and sends the code on.
 * The ad button sends its own code with both callbacks cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoShopUI : MonoBehaviour
{
	public Button SixBtn;
	public Button TenBtn;
	public Button TwnBtn;
	public Button GiftBtn;
	public Button ADBtn;

	public Button BackBtn;

	private const string ADID = "99";

	string TAG = "ShopUI";

	private string goldType;

	void Start ()
	{
		SixBtn.onClick.AddListener (delegate() {
			BuyGold ("0");
		});

		TenBtn.onClick.AddListener (delegate() {	
			BuyGold ("1");
		});

		TwnBtn.onClick.AddListener (delegate() {
			BuyGold ("2");
		});

		GiftBtn.onClick.AddListener (delegate() {
			BuyGold ("90");
		});

		//观看视频领取
		ADBtn.onClick.AddListener (delegate() {
			// Clearing the callbacks stops an AddGold left over from an earlier purchase from
			// granting gold after the ad.
			MiliPay.PaySuccessCallback = null;
			MiliPay.NoPaySdkCallback = null;

			MiliPay.Instance.u3dToJava_msg (ADID);

		});
	}

	void BuyGold (string type)
	{
		switch (type) {
		case "0"://购买6元
			goldType = type;
			break;
		case "1"://购买10元
			goldType = type;
			break;
		case "2"://购买30元
			goldType = type;
			break;
		case "90":
			goldType = type;
			break;

		// Any other code is ignored, so nothing is sent and goldType keeps its earlier value.
		default:
			return;
		}
		MiliPay.PaySuccessCallback = AddGold;//支付成功后的回调
		MiliPay.NoPaySdkCallback = null;

		MiliPay.Instance.u3dToJava_msg (type);
	}


	void AddGold ()
	{
		// goldType stays null until a valid purchase starts, so a success callback before then
		// grants nothing.
		if (goldType == null)
			return;
		MiliPay.Instance.javaToU3d_GetGold (goldType);
	}
}
