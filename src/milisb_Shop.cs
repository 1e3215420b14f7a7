/*
 * Runs a three-pack coin shop. now_Index selects the pack, buttons 0 and 1 step it down and up,
 * and button 2 registers this class's callbacks and sends the index to
 * MiliPay.Instance.u3dToJava_msg. Button 3 loads the Newmenu scene. SuccessCallback turns the
 * index into a coin amount, adds it to Coins.earning and saves it. updata_UI redraws the pack
 * image, text and coin total after every click.
 */
using UnityEngine;
using UnityEngine.UI;

public class milisb_Shop : MonoBehaviour
{

    public int now_Index = 0;

    public GameObject[] button_UI;


    public Text button_NowJingBi; 
    public Image zhongjianlibao;
    public Sprite[] zhongjianlibao_pic;
    public Text zhongjianlibao_Text;

    string[] miaoshu = new string[]{
            "6元购买4000金币",
            "10元购买9000金币",
            "20元购买20000金币",
    };


    public AudioSource theAudioSource;
    // Use this for initialization
    void Start()
    {


        for (int i = 0; i < button_UI.Length; i++)
        {
            int index = i;
            // Every button GameObject needs a newButton component; the index copy gives each
            // closure its own value.
            button_UI[i].GetComponent<newButton>().nextFunc = delegate
            {
                Debug.Log("go-->temp==" + index);
                button_oncliked(index);
            };

        }
        updata_UI();

    }



    #region 支付回调
    /// <summary>
    /// 支付成功回调
    /// </summary>
    public void SuccessCallback()
    {
        int jiangli = 0;
        // Reads now_Index when the callback runs, so the amount follows the pack selected then;
        // for example, index 1 grants 9000. An index that matches no case leaves jiangli at 0.
        switch (now_Index)
        {
            case 0:
                jiangli = 4000;
                break;
            case 1:
                jiangli = 9000;
                break;
            case 2:
                jiangli = 20000;
                break;
             
            //30000的没用了呀
            case 90:
                jiangli = 30000;
                break;

        }
        Coins.earning += jiangli;
        PlayerPrefs.SetInt("Earnings", Coins.earning);
        PlayerPrefs.Save();
        

    }

    public void NoSdkCallback()
    {
        

    }



    #endregion

    public void button_oncliked(int Number)
    {
        Debug.Log("button_oncliked Number==" + Number);

        // Numbers without a case still fall through to the redraw and the click sound below.
        switch (Number)
        {
            case 0:
                now_Index--;
                break;
            case 1:
                now_Index++;
                break;
            case 2:
                MiliPay.PaySuccessCallback = new Callback(SuccessCallback);
                MiliPay.NoPaySdkCallback = new Callback(NoSdkCallback);
                MiliPay.Instance.u3dToJava_msg("" + now_Index);
                break;
            case 3:
                Application.LoadLevel("Newmenu");
                break;
        }

        updata_UI();

        theAudioSource.Play();

    }

    public void updata_UI()
    {
        // zhongjianlibao_pic needs one sprite for each pack index from 0 to 2.
        zhongjianlibao.sprite = zhongjianlibao_pic[now_Index];
        zhongjianlibao.SetNativeSize();
        zhongjianlibao_Text.text = miaoshu[now_Index];
        button_NowJingBi.text = "$" + Coins.earning;

        button_UI[0].SetActive(true);
        button_UI[1].SetActive(true);
        // The arrows are hidden at the ends so that now_Index stays within 0 to 2, the size of
        // miaoshu; for example, at 2 only the down arrow is shown.
        if (now_Index == 0)
        {
            button_UI[0].SetActive(false);
        }
        if (now_Index == 2)
        {
            button_UI[1].SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
