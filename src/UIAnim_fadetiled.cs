using UnityEngine;
using System.Collections;

public class UIAnim_fadetiled : MonoBehaviour {


	public tk2dTiledSprite sprite;
	private Color fullcol;

	public float FadeInTime=.5f;
	public float FadeOutTime=.5f;
	
	/// <summary>
	/// Caches the starting colour. Both fades use it as full opacity, whatever alpha the sprite has
	/// later.
	/// </summary>
	void Awake()
	{
        if (sprite == null)
        {
            sprite = GetComponent<tk2dTiledSprite>();
        }

        fullcol = sprite.color;
	}



	public void FadeIn()
	{
		Color origCol=fullcol;

		Color newcol=origCol;

		newcol.a=0;
        // FadeInTime 0.25 gives a rate of 4, so the fade lasts a quarter second. A time of zero
        // gives an infinite rate and finishes after one frame. A new fade replaces one still running.
        StopAllCoroutines();
        StartCoroutine(FadeSprite(sprite, newcol, origCol, 1.0f / FadeInTime));
	}



	public void FadeOut()
	{	
		Color origCol=fullcol;
		
		Color newcol=origCol;
		
		newcol.a=0;
        StopAllCoroutines();
        StartCoroutine(FadeSprite(sprite, origCol, newcol, 1.0f / FadeOutTime));
	}


	IEnumerator FadeSprite(tk2dTiledSprite s, Color start, Color end, float rate)
	{

		
		
		float timer=0;
		while (timer<1.0f)
		{
			s.color=Color.Lerp(start,end,timer);
			timer+=Time.deltaTime * rate;

            yield return null;
		}
		
		// Needed because the loop exits before Lerp is called with a timer of 1.
		s.color=end;
		
		
		
	}
}
