/*
 * Scrolls the main texture toward negative x once playDelay seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class textureOffset : MonoBehaviour {
	
	Renderer rend;
    [SerializeField]
    float scrollSpeed = 0.5f;
    [SerializeField]
    float playDelay = 0.5f;
    bool playTexture;
	void Start ()
	{
		rend = GetComponent<Renderer>();
		StartCoroutine(offsetTexture());
    }
	IEnumerator offsetTexture ()
	{
		yield return new WaitForSeconds(playDelay);
		playTexture = true;
        Debug.Log(playDelay);
		}
		
	void Update() 
    {
        if(playTexture)
        {
            // Delay 0.5, speed 0.5 and time 2.5 give an offset of 1, which is set as (-1, 0).
            float offset = (Time.time - playDelay ) * scrollSpeed;
		    rend.material.SetTextureOffset ("_MainTex", new Vector2(-offset, 0));
        }
    }
}
