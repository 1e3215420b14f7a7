/*
 * Runs a paged notice dialog whose last page offers a 30000-coin gift through MiliPay. Start wires
 * each newButton to button_onclicked by its index and draws page now_Index. Update opens the
 * dialog once MiliPay reports init and first run, and separately sends "111" once with no-op
 * callbacks. Buttons 0 and 2 advance the page: stepping past page 3 registers SuccessCallback and
 * NoSdkCallback and sends "90". Button 1 closes the dialog.
 */
using UnityEngine;

public class libao : MonoBehaviour {


    public int now_Index = 0;

    public GameObject all_pic;

    string[] miaosu_string = new string[]{
            "为了使各位玩家更能\n快乐简单的畅游此游戏\n",
            "此次更新后将追加\n多个稀有枪\n",
            "激光枪\n离子枪等\n快来试试把！",
            "\n\n\n\n\n\n新手超值大礼包\n30000金币",
            "  ",
    };




    public newButton[] allbuuton;

    public GUITexture button;

    public Texture[] button_pic;
    public GameObject[] libao_obj;
    public GUIText miaosu;

	// Use this for initialization
	void Start () {
        // Loads the saved coins so that the += in SuccessCallback adds to the stored total; a
        // missing key gives 0.
        Coins.earning = PlayerPrefs.GetInt("Earnings");

        for (int i = 0; i < allbuuton.Length; i++)
        {
            // Copies i for the closure. A C# for loop shares one i across iterations, so capturing
            // it directly would give every handler the final value.
            int index = i;
            allbuuton[i].nextFunc = delegate
            {
                Debug.Log("allbuuton-->newButton==" + index);
                button_onclicked(index);
            };

        }



        updata_UI(now_Index);

        // When the dialog starts on page 0 it stays hidden until Update opens it.
        if (now_Index == 0)
        {
            all_pic.SetActive(false);
        }

        if (MiliPay.Instance.isShowNotice == "0")
        {
            all_pic.SetActive(false); 
        }

	}
	

	// Update is called once per frame

    bool this_is_First=true;
	void Update () {


        // Clearing isFisrt keeps this branch from reopening the dialog on later frames.
        if (MiliPay.Instance.isInit && MiliPay.Instance.isFisrt&& MiliPay.Instance.isShowNotice != "0")
        {
            MiliPay.Instance.heibaoisOver = false;
            MiliPay.Instance.isFisrt = false;
            all_pic.SetActive(true);
        }
        if (MiliPay.Instance.isInit && MiliPay.Instance.isShowNotice != "0" && this_is_First)
        {
            this_is_First = false;
            // Both handlers are replaced with no-ops before "111" is sent, so any handler set
            // earlier, such as this class's coin grant, is no longer registered.
            MiliPay.PaySuccessCallback = new Callback(EmptyCallback);
            MiliPay.NoPaySdkCallback = new Callback(EmptyCallback);

            MiliPay.Instance.u3dToJava_msg("111");

        }

	}

    

	#region 领取30000金币
    /// <summary>
    /// 支付成功回调
    /// </summary>
    public void SuccessCallback() {
     
	    // The coin total is written back under the same Earnings key that Start reads.
	    Coins.earning += 30000;
	    PlayerPrefs.SetInt("Earnings", Coins.earning);
			
		all_pic.SetActive(false);
    } 

    public void NoSdkCallback()
    {
	    all_pic.SetActive(false);		
    }

    

	#endregion


    public void button_onclicked(int Number)
    {

        Debug.Log("button_onclicked==" + Number);
        switch (Number)
        {
            case 0:
            case 2:
                {

                    now_Index++;
                    // Page 4 is not drawn. Instead the 30000-coin purchase starts with message
                    // "90"; for example, a click on page 3 makes now_Index 4 and takes this
                    // branch.
                    if (now_Index == 4)
                    {

                        MiliPay.Instance.heibaoisOver = true;
                       MiliPay.PaySuccessCallback = new Callback(SuccessCallback);
                       MiliPay.NoPaySdkCallback = new Callback(NoSdkCallback);
                       MiliPay.Instance.u3dToJava_msg("90");
                       
                    }
                    else
                    {



                        updata_UI(now_Index);
                    }
                }
                break;
            case 1:
                {

                    MiliPay.Instance.heibaoisOver = true;


                    all_pic.SetActive(false);

                }
                break;
            default:
                break;
        }
    }
    

    public void updata_UI(int theIndex)
    {
        // theIndex must be from 0 to 4, the range of miaosu_string.
        miaosu.text = miaosu_string[theIndex];

        bool isGiftPage = false;
        // Page 3 is the gift page: it uses the second button texture and shows every libao_obj.
        // All other pages use the first texture and hide them.
        if (theIndex == 3)
        {
            isGiftPage = true;
            button.texture = button_pic[1];

        }
        else
        {
            button.texture = button_pic[0];
        }

        for (int i = 0; i < libao_obj.Length;i++ )
        {
            libao_obj[i].SetActive(isGiftPage);
        }

    }

    void EmptyCallback()
    {

    }
}
