/*
 * Shows or hides the shop and ad objects on every frame from MiliPay.Instance flags. The string
 * "0" hides a panel; any other value, including null or empty, shows it.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
    public GameObject shangdian;
    public GameObject guanggao;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        if(MiliPay.Instance.isShowShop=="0")
        {
            shangdian.SetActive(false);
        }
        else
        {
            shangdian.SetActive(true); 
        }

       
        if (MiliPay.Instance.isShowAD == "0")
        {
            guanggao.SetActive(false);
        }
        else
        {
             guanggao.SetActive(true); 
        }
	}
	 
}
