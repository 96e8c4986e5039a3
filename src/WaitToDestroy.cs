/*
 * Waits waitSecond seconds, passes param to callback if one is set, then destroys the GameObject
 * this component sits on.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Tool;

public class WaitToDestroy : MonoBehaviour {

    public float waitSecond;
    public SimpleCall callback;
    public object param;

	// Use this for initialization
    void Start() {

        // With zero or negative waitSecond no coroutine starts, so neither the callback nor the
        // destroy ever happens.
        if (waitSecond > 0)
        {
            StartCoroutine(ToWait());                 
        }
	}

    IEnumerator ToWait()
    {
        yield return new WaitForSeconds(waitSecond);               
        if (callback != null)
        {
            callback(param);
        }       
        GameTool.Destroy(gameObject);
    }


	// Update is called once per frame
	void Update () {
	
	}
}
