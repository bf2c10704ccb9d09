// Stand-in for the 2D Toolkit plugin (tk2d sprites, text, camera and UI controls), written from the game's callers in src/
// (not the plugin's code). Each keeps what the game sets and reads; nothing is drawn.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dTiledSprite : tk2dBaseSprite {}

public class tk2dSlicedSprite : tk2dBaseSprite {
	public Vector2 dimensions;
	public int spriteId;

	public void SetSprite(int newSpriteId) {
		spriteId = newSpriteId;
	}
}

public class tk2dClippedSprite : tk2dBaseSprite {
	public Vector3 scale = new Vector3(1f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class tk2dCamera : MonoBehaviour {
	public int nativeResolutionWidth = 640;
	public int nativeResolutionHeight = 1136;

	// The native resolution, centred on the camera.
	public Rect ScreenExtents {
		get { return new Rect(-nativeResolutionWidth * 0.5f, -nativeResolutionHeight * 0.5f, nativeResolutionWidth, nativeResolutionHeight); }
	}
}

public class tk2dUIProgressBar : MonoBehaviour {
	public float Value;
}

public class tk2dUIScrollbar : MonoBehaviour {
	public event Action<tk2dUIScrollbar> OnScroll;
	private float _value;
	// The bar drawn along the slider (the scene links it; the sound icons read it): it shows the value.
	public tk2dUIProgressBar ProgressBar;

	// Setting the value raises OnScroll with the bar.
	public float Value {
		get { return _value; }
		set {
			SetScrollPercentWithoutEvent(value);
			if (OnScroll != null) OnScroll(this);
		}
	}

	public void SetScrollPercentWithoutEvent(float percent) {
		_value = percent;
		if (ProgressBar != null) ProgressBar.Value = percent;
	}
}

public class tk2dUIScrollableArea : MonoBehaviour {
	public float Value;

	public void SetScrollPercentWithoutEvent(float percent) {
		Value = percent;
	}
}
