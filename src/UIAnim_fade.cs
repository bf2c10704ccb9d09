using UnityEngine;
using System.Collections;

public class UIAnim_fade : MonoBehaviour {


	public tk2dSprite sprite;
	private Color fullcol;

	public float FadeInTime=.5f;
	public float FadeOutTime=.5f;

	/// <summary>
	/// Caches the starting colour. Every fade goes to or from this colour, so alpha changes made
	/// after Awake are ignored.
	/// </summary>
	void Awake()
	{
        if (sprite == null)
        {
            sprite = GetComponent<tk2dSprite>();
        }


		fullcol=sprite.color;
	}



	public void FadeIn()
	{
		Color origCol=fullcol;

		Color newcol=origCol;

		newcol.a=0;
        
        // The rate is the inverse of the time. 0.5 seconds gives 2 per second, so the timer
        // reaches 1 after half a second. A new fade replaces one still running.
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


	 IEnumerator FadeSprite(tk2dSprite s, Color start, Color end, float rate)
	{

		
		
		float timer=0;
		while (timer<1.0f)
		{
			s.color=Color.Lerp(start,end,timer);
			timer+=Time.deltaTime * rate;
			
			yield return null;
		}
		
		// The last Lerp runs with a timer below 1, so the end colour is set explicitly.
		s.color=end;
		
		
		
	}



}
