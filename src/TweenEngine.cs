/*
 * Moves, rotates or scales GameObjects over time toward a target vector. The static Tween call
 * reads the current value, picks the engine component on the object or the one cached from the
 * main camera, and queues a _Tween there. That engine's Update then advances each queued tween
 * once per frame. Each _Tween turns elapsed time into a 0-to-1 progress value, shapes it with one
 * of the ease functions, and writes the result back through SetObjectTweenVar, firing started,
 * complete and reset callbacks along the way. StopTweensFor resolves the engine the same way Tween
 * does, so it searches the list that received the tweens.
 */
#region Using Statements
using UnityEngine;
using System.Collections.Generic;
#endregion

/// <summary>
/// Basic wrapper in case I decide to makes a different code
/// </summary>
public class TweenEngine : MonoBehaviour
{
	/// <summary>
	/// Fraction of the gap to the preferred pitch closed per frame in processAngles, so the x angle
	/// approaches it gradually instead of snapping.
	/// </summary>
	private const float ANGLEROTATE = 0.1f;
	
	//------------------------------------------------------------------------
	/*
	 * Single Tween object
	 * such as scale UP and down
	 */
	private class _Tween
	{
		private Vector3 startPosition = Vector3.zero;
		private Vector3 targetPosition = Vector3.zero;
		private GameObject gameObject;
		private TweenType tweenType;
		private TweenFlags tweenFlags;
		/// <summary>
		/// Progress added per second; Tween sets it to 1/time, so a 2-second tween adds 0.5 per
		/// second.
		/// </summary>
		private float tweenVelocity = 1.0f;
		private TweenEaseType tweenEaseType;
		/// <summary>
		/// Normalized progress: 0 means not yet started, and reaching 1 ends the cycle.
		/// </summary>
		private float deltaT;
		/// <summary>
		/// Last real-time stamp, used only with the UI flag to measure unscaled time between
		/// updates; it starts at creation time.
		/// </summary>
		private float uiTime;
		
		private TweenCallback startedCallback;
		private TweenCallback resetCallback;
		private TweenCallback completeCallback; 
				
		public _Tween(TweenType tType, GameObject target, Vector3 startPos, Vector3 endPos, float twVelocity, TweenEaseType tEaseType, TweenCallback started, TweenCallback reset, TweenCallback finished, TweenFlags flags)
		{
			gameObject = target;
			tweenType = tType;
			tweenVelocity = twVelocity;
			startPosition = startPos;
			targetPosition = endPos;
			tweenEaseType = tEaseType;
			startedCallback = started;
			completeCallback = finished;
			resetCallback = reset;				
			tweenFlags = flags;
			// The reset callback fires once on creation, before any update, and again at each loop
			// restart.
			InvokeResetCallback();
			uiTime = Time.realtimeSinceStartup;
		}
                
		public GameObject Target {
		    get { return gameObject; }
		}
	
		public  void InvokeCompleteCallback()
		{
			if(completeCallback != null)completeCallback();
		}
		
		public  void InvokeStartedCallback()
		{
			if(startedCallback != null)startedCallback();
		}
		
		public  void InvokeResetCallback()
		{
			if(resetCallback != null)resetCallback();
		}	
		
		/// <summary>
		/// Advances one frame and returns true only when the tween has ended and should be removed;
		/// looping tweens always return false.
		/// </summary>
		public bool RunUpdate()
		{
			// Started fires whenever progress is exactly zero: on the first update and again after
			// each loop reset.
			if(deltaT == 0)
				InvokeStartedCallback();
			
			float dt = 0f;
			if((tweenFlags & TweenFlags.UI) == TweenFlags.UI){
				 // ignore time scale
				float t = Time.realtimeSinceStartup;
				dt = tweenVelocity * (t - uiTime);
				uiTime = t;
			}
			else{
				dt = tweenVelocity * Time.deltaTime;
			}
			
			deltaT += dt;
			
			// At or past the end the exact target is written, since OutExpo alone stops just short
			// of it; any progress beyond 1 is dropped.
			if(deltaT >= 1f){
				UpdateValue(targetPosition);
				InvokeCompleteCallback();
				
				// Looping jumps straight back to the start value and clears progress instead of
				// ending.
				if((tweenFlags & TweenFlags.Looping) == TweenFlags.Looping){
					UpdateValue(startPosition);
					deltaT = 0;
					InvokeResetCallback();
					return false;
				}
				
				return true;
			}
			
			Vector3 pos;
			switch(tweenEaseType){
			case TweenEaseType.Linear:
				pos = processLinearTween();
				break;
			case TweenEaseType.Cosine:
				pos = processCosineTween();
				break;
			case TweenEaseType.Cubic:
				pos = processCubicTween();
				break;
			case TweenEaseType.OutExpo:
				pos = processOutExpoTween();
				break;
			default:
				pos = Vector3.zero;
				throw new System.Exception(string.Format("Unhandled tween ease type ({0})", tweenEaseType));
			}
			
			UpdateValue(pos);
			
			if((tweenFlags & TweenFlags.TurnToFace) == TweenFlags.TurnToFace){
				processAngles();
			}
			
			return false;
		}
		
		private void processAngles()
		{
			//
			// Tweak the look at direction
			//
			Vector3 projectionPosition = targetPosition - startPosition;
			// Heading of the whole start-to-target path from its x and y parts; for a path
			// straight along +y it is 0, giving a preferred pitch of -90 degrees.
			float azimuth = Mathf.Atan2(projectionPosition.x, projectionPosition.y);
			
			float unchangedAngle = gameObject.transform.eulerAngles.x;
			float _prefAngle = azimuth * Mathf.Rad2Deg;
			
			//
			// look at the downward slope rotation, but we don't want you to look down or up spears
			//
                
			gameObject.transform.LookAt(targetPosition);
				
			// LookAt sets the facing first; the pitch is then replaced by easing the previous
			// pitch toward the path heading rather than keeping the pitch LookAt chose.
			gameObject.transform.eulerAngles = new Vector3(
					Mathf.LerpAngle(unchangedAngle, (_prefAngle - 90), ANGLEROTATE),
					gameObject.transform.eulerAngles.y,
					gameObject.transform.eulerAngles.z); 
		}
		
		private Vector3 processLinearTween()
		{       
			return Vector3.Lerp(startPosition, targetPosition, deltaT);	
		}
		
		private Vector3 processCosineTween()
		{
			return CosLerp(startPosition, targetPosition, deltaT);
		}
		
		private Vector3 processCubicTween()
		{			
			return CubicLerp(startPosition, targetPosition, deltaT);
		}        
		
		private Vector3 processOutExpoTween()
		{
			return OutExpo(startPosition, targetPosition, deltaT);
		}	
		
		private void UpdateValue(Vector3 newValue)
		{
			// RelativeToParent chooses local rather than world transform values.
			SetObjectTweenVar(gameObject, tweenType, (tweenFlags & TweenFlags.RelativeToParent) == TweenFlags.RelativeToParent, newValue);
		}
	};
	
	public delegate void TweenCallback();
	
	// Private Data
	private List<_Tween> tweens = new List<_Tween>();
	
	/// <summary>
	/// Helper function to Singleton the engine
	/// </summary>
	private static TweenEngine singleton = null;
	/// <summary>
	/// Caches the TweenEngine on the main camera on first use; objects without their own engine
	/// share that one.
	/// </summary>
	private static TweenEngine Get()
	{
		if(singleton == null){
			singleton = Camera.main.transform.GetComponent<TweenEngine>();
		}
		
		return singleton;
	}
	
	/// <summary>
	/// Tween static function
	/// </summary>
	public static void Tween(TweenType tweenType, GameObject obj, Vector3 target, float time, TweenEaseType tweenEaseType = TweenEaseType.Linear, TweenFlags flags = TweenFlags.None, float sharpness = 0, TweenCallback started = null, TweenCallback reset = null, TweenCallback finished = null)
	{
		TweenEngine engine = obj.GetComponent<TweenEngine>();
		if(engine == null){
			engine = TweenEngine.Get();
		}
		
		// Zero or negative duration applies the target at once with no tween or callbacks; with
		// Backwards nothing changes at all.
		if(time <= 0f){
			// No time to tween, just set the values
			if((flags & TweenFlags.Backwards) != TweenFlags.Backwards){ // actually not future proof
				SetObjectTweenVar(obj, tweenType,(flags & TweenFlags.RelativeToParent) == TweenFlags.RelativeToParent, target);
			}
			return;
		}
		
		Vector3 startPos = GetObjectTweenVar(obj, tweenType,(flags & TweenFlags.RelativeToParent) == TweenFlags.RelativeToParent);
		
		Vector3 a, b;
		if((flags & TweenFlags.Backwards) == TweenFlags.Backwards){
			// Backwards sets the object to the targeted position immediately and tweens from there to the start position
			SetObjectTweenVar(obj, tweenType,(flags & TweenFlags.RelativeToParent) == TweenFlags.RelativeToParent, target);
			a = target;
			b = startPos;
		}
		else{
			a = startPos;
			b = target;
		}
		
		// Time is positive here, so the velocity is finite and positive.
		float tweenVelocity = 1 / time;
		
		engine.AddTween(tweenType, obj, a, b, tweenVelocity, tweenEaseType, started, reset, finished, flags);
	}
	
	/// <summary>
	/// Stops all tweens for a gameObject
	/// </summary>
	public static void StopTweensFor(GameObject target)
	{
		TweenEngine engine = target.GetComponent<TweenEngine>();
		if(engine == null){
			engine = TweenEngine.Get();
		}
		
		// Walks backwards so RemoveAt never shifts an entry not yet visited; every tween for the
		// target is stopped, each firing its complete callback first.
		int count = engine.tweens.Count;
		for(int i = count-1; i >= 0 ; i--){
			if(engine.tweens[i].Target == target){
				engine.tweens[i].InvokeCompleteCallback();
				engine.tweens.RemoveAt(i);
			}
		}
	}
	
	private const float PI = 3.1415927f;
	private static float CosLerp(float a, float b, float t)
	{
		// Maps progress onto half a cosine wave: t=0.25 gives about 0.146, t=0.5 gives 0.5, t=1
		// gives 1.
		float t2 = (1 - Mathf.Cos(t * PI)) * 0.5f;
		
		return a * (1 - t2) + b * t2;
	}
	
	private static Vector3 CosLerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(CosLerp(a.x, b.x, t), CosLerp(a.y, b.y, t), CosLerp(a.z, b.z, t));
	}
	
	private static Vector3 CubicLerp(Vector3 a, Vector3 b, float t)
	{
		// Eases in and out along a cubic: t=0.25 gives 0.0625, and t=0.5 gives 0.5.
		float t2 = t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(2 - 2 * t, 3) * 0.5f;
		
		// The second half mirrors the first: t=0.75 gives 1 - 0.125*0.5 = 0.9375, before Lerp
		// blends a toward b.
		return Vector3.Lerp(a, b, t2);
	}
	
	private static Vector3 EulerAngleLerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(Mathf.LerpAngle(a.x, b.x, t),Mathf.LerpAngle(a.y, b.y, t), Mathf.LerpAngle(a.z, b.z, t));
	}
	
	private static float OutExpo(float a, float b, float t)
	{
		// b becomes the distance to travel; the result is a plus that distance times 1 - 2^(-10t),
		// so t=0.5 covers 0.96875 of it and t=1 about 0.999.
		b -= a;
		
		return b * (-Mathf.Pow(2, -10 * t / 1) + 1) + a;
		
	}	
	
	private static Vector3 OutExpo(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(OutExpo(a.x, b.x, t), OutExpo(a.y, b.y, t), OutExpo(a.z, b.z, t));
	}
	//------------------------------------------------------------------------
	private static Vector3 GetObjectTweenVar(GameObject obj, TweenType tweenType, bool relative)
	{
		// Reads the value a tween starts from; Scale has only a local form here, so Scale tweens
		// need RelativeToParent.
		switch(tweenType){
		case TweenType.Move:
			if(relative)
				return obj.transform.localPosition;
			
			return obj.transform.position;
			
		case TweenType.Scale:
			if(relative)
				return obj.transform.localScale;	
			
			throw new System.Exception("Cannot do ScaleTo tween on absolute scale");
			
		case TweenType.Rotate:
			if(relative)
				return obj.transform.localEulerAngles;
			
			return obj.transform.eulerAngles;
		}
		
		// Reached only for values outside the three defined members.
		return Vector3.zero;
	}
	
	private static void SetObjectTweenVar(GameObject obj, TweenType tweenType, bool relative, Vector3 newValue)
	{
		// A missing or destroyed object is skipped silently, so tweens on it write nothing.
		if(obj == null)
		{
			return;
		}
		
		switch(tweenType){
		case TweenType.Move:
			if(relative)
				obj.transform.localPosition = newValue;
			else
				obj.transform.position = newValue;
			break;
			
		case TweenType.Scale:
			if(relative)
				obj.transform.localScale = newValue;
			else
				throw new System.Exception("Cannot do ScaleTo tween on absolute scale");
			break;
			
		case TweenType.Rotate:
			// Rotate Tween
			if(relative)
				obj.transform.localEulerAngles = newValue;
			else
				obj.transform.eulerAngles = newValue;
			break;
		}
	}
	//------------------------------------------------------------------------
	
	void Start () 
	{
	}
	
	private void AddTween(TweenType tType, GameObject target, Vector3 startPos, Vector3 endPos, float twVelocity, TweenEaseType tEaseType, TweenCallback started, TweenCallback reset, TweenCallback finished, TweenFlags flags)
	{
		tweens.Add(new _Tween(tType, target, startPos, endPos, twVelocity, tEaseType, started, reset, finished, flags));
	}
	
	void Update () 
	{
		_Tween[] running = tweens.ToArray();
		// Runs over a copy, backwards, so callbacks may add or stop tweens. Tweens added by
		// callbacks first run next frame; tweens stopped by a callback no longer run.
		for(int i = running.Length - 1; i >= 0; i--){
			// RunUpdate returning true means a non-looping tween finished, so it leaves the live
			// list.
			if(tweens.Contains(running[i]) && running[i].RunUpdate())
				tweens.Remove(running[i]);
		}
	}
}

public enum TweenType {Move, Rotate, Scale}

public enum TweenEaseType {Linear, Cosine, Cubic, OutExpo}

/// <summary>
/// Flags are distinct bits so they combine, for example UI | Looping is 3; each check masks out one
/// bit.
/// </summary>
[System.Flags]
public enum TweenFlags
{
	None = 0,
	UI = 1,
	Looping = 2,
	TurnToFace = 4,
	RelativeToParent = 8,
	Backwards = 16
}
