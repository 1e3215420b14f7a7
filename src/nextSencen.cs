/*
 * Loads the Newmenu scene once, on the first frame MiliPay.Instance reports it is initialized.
 */
using UnityEngine;

public class nextSencen : MonoBehaviour
{

    private bool thisIsFirst=true;

    void Start()
    {

    }

    void Update()
    {
        if (MiliPay.Instance.isInit && thisIsFirst)
        {
            Application.LoadLevel("Newmenu");
            thisIsFirst = false;
        }


    }
}
