/*
 * Loads the scene named by NeedLoadSceneName in the background and holds activation back until the
 * slider reaches 100 and MiliPay reports isInit. Start begins the coroutine, and Update moves the
 * slider one step per frame toward the load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JALRITIA_LoadGame : MonoBehaviour
{

	string TAG = "JALRITIA_LoadGame: ";

	[Header("以下控件不变")]
	[Tooltip("进度条")]
	public Slider slider;

	[Header("以下必填参数")]
	[Tooltip("需要加载的场景")]
	public string NeedLoadSceneName;

	//异步加载场景加载情况
	AsyncOperation async_operation;

	int curProgressValue = 0;


	void Start ()
	{
		if (NeedLoadSceneName == null || NeedLoadSceneName == string.Empty) {

			Debug.LogError ("需要加载场景名为空");

		} else {
			StartCoroutine (LoadScene (NeedLoadSceneName));
		}
	}


	/// <summary>
	/// 异步加载场景
	/// </summary>
	/// <param name="scene_name">Scene name.</param>
	IEnumerator LoadScene (string scene_name)
	{
		Debug.Log (TAG + scene_name);
		async_operation = SceneManager.LoadSceneAsync (scene_name);
		//加载完毕之前不允许 切换场景
		async_operation.allowSceneActivation = false;
		yield return async_operation;
	}


	void Update ()
	{
		if (async_operation == null)
			return;
		
		int goal = 0;

		// Unity stops progress at 0.9 while activation is disallowed, so 0.9 and above counts as
		// full. For example, 0.45 gives a goal of 45.
		if (async_operation.progress < 0.9f) {
			goal = (int)(async_operation.progress * 100);
		} else {
			goal = 100;
		}

		if (curProgressValue < goal) {
			// The bar moves one unit per frame, so it takes at least 100 frames to fill however
			// fast the load is.
			curProgressValue++;
		}

		slider.value = curProgressValue;
		if (curProgressValue == 100 && MiliPay.Instance.isInit) {
			async_operation.allowSceneActivation = true;
		}
	}
}
