/*
 * Slides a logo and some text back into their scene positions, then loads scene 1 when the text
 * tween ends. It also tries one game-service connection per run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {
	public GameObject			Logo;
	public GameObject			Text;
	
	public float				StartYL;
	public float				StartYT;
	
	public LeanTweenType		animType;
	
	public static bool			TriedConnectingToGPlay = false;
	
	void Awake () {
		StartYL = Logo.transform.position.y;
		StartYT = Text.transform.position.y;
		
		// The offsets are applied after the start heights are saved, so the tweens in Start return
		// each object to where the scene placed it.
		Logo.transform.Translate(0f, 20f, 0f);
		Text.transform.Translate(0f, -20f, 0f);
	}
	
	// Use this for initialization
	void Start () {
		LeanTween.moveY(Logo.gameObject, StartYL, 2f).setEase(animType);
		LeanTween.moveY(Text.gameObject, StartYT, 2f).setDelay(0.5f).setEase(animType).setOnComplete(LoadNext);
	
		if (!TriedConnectingToGPlay && !SA_Singleton<UM_GameServiceManager>.Instance.IsConnected){
		
			SA_Singleton<UM_GameServiceManager>.Instance.Connect();
			
			// The flag is static and is set even if the connection fails, so coming back to this
			// scene makes no second attempt.
			TriedConnectingToGPlay = true;
		}
		
	}
	
	void LoadNext () {
		SceneManager.LoadScene(1);
	}


}
