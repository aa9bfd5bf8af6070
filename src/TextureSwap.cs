/*
 * Puts one texture as the main texture on every renderer in one of three object groups, chosen by
 * side: 0 inside, 1 laterals, 2 outside; other values change nothing.
 */
using UnityEngine;

public class TextureSwap : MonoBehaviour
{
	public GameObject[] inside;
	public GameObject[] laterals;
	public GameObject[] outside;
	
	public void ChangeTexture(int side, Texture2D texture)
	{
		switch(side)
		{
		case 0:
			foreach (GameObject go in inside)
			{
				go.renderer.material.mainTexture = texture;
			}
			break;
		case 1:
			foreach (GameObject go in laterals)
			{
				go.renderer.material.mainTexture = texture;
			}		
			break;
		case 2:
			foreach (GameObject go in outside)
			{
				go.renderer.material.mainTexture = texture;
			}	
			break;
		}
	}
}
