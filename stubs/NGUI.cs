// Stand-in for the NGUI toolkit: widgets that hold what the game sets, NGUITools, the tweens'
// enable and disable ends, the grid's column layout, centring, springs, and UICamera's touches,
// which the host feeds from its press, drag and release commands.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition { DoNothing, EnableThenPlay, IgnoreDisabledState }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state) { if (go != null) go.SetActive (state); }
	public static bool GetActive (GameObject go) { return go != null && go.activeInHierarchy; }
	public static void Destroy (Object obj)
	{
		if (obj is GameObject go && go != null) go.transform.parent = null;
		Object.Destroy (obj);
	}
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		var go = (GameObject)Object.Instantiate (prefab);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

public class UIWidget : MonoBehaviour { public Color color = Color.white; public int width, height; }
public class UILabel : UIWidget { public string text = string.Empty; }
public class UISprite : UIWidget { public string spriteName = string.Empty; public float fillAmount = 1; }
public class UI2DSprite : UIWidget { public Sprite sprite2D; }
public class UIPanel : MonoBehaviour { }
public class UIProgressBar : MonoBehaviour { public float value; }

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnDragFinished ();
	public OnDragFinished onDragFinished;
	float _barSize = 1;
	public float barSize { get { return _barSize; } set { _barSize = Mathf.Clamp01 (value); } }
}

/// <summary>Reposition lays the active children out in a column, cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;
	public void Reposition ()
	{
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3 (0, -cellHeight * i++, 0);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);
	public OnCenterCallback onCenter;
	public GameObject centeredObject { get; private set; }
	/// <summary>Centres on the first child when it starts.</summary>
	void Start () { if (transform.childCount > 0) CenterOn (transform.GetChild (0)); }
	public void CenterOn (Transform target)
	{
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter (centeredObject);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;
	/// <summary>Moves at once; returns the SpringPanel it added.</summary>
	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		var sp = go.GetComponent<SpringPanel> () ?? go.AddComponent<SpringPanel> ();
		sp.target = pos; sp.strength = strength;
		go.transform.localPosition = pos;
		return sp;
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;

	/// <summary>A click on the button that carries it plays forward.</summary>
	void OnClick () { Play (true); }

	bool disableOnUpdate;

	/// <summary>Play(true) may enable the target at once; the tweens end in this component's next Update, which may disable it.</summary>
	public void Play (bool forward)
	{
		if (tweenTarget == null) return;
		if (forward && ifDisabledOnPlay == AnimationOrTween.EnableCondition.EnableThenPlay) NGUITools.SetActive (tweenTarget, true);
		disableOnUpdate = disableWhenFinished == (forward ? AnimationOrTween.DisableCondition.DisableAfterForward : AnimationOrTween.DisableCondition.DisableAfterReverse);
	}

	void Update ()
	{
		if (disableOnUpdate) NGUITools.SetActive (tweenTarget, false);
		disableOnUpdate = false;
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch { public GameObject current; public Vector2 pos; }
	public static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch> ();
	static Camera fallback;
	public static Camera currentCamera { get { return fallback ??= new Camera (); } set { fallback = value; } }
	public static Ray currentRay;

	/// <summary>True when a touch is down: the host's pointer is on the widget it pressed.</summary>
	public static bool Raycast (Vector3 pos)
	{
		currentRay = currentCamera.ScreenPointToRay (pos);
		return mTouches.Count > 0;
	}

	// The host's pointer: press, drag and release.
	public static void Press (GameObject go, Vector2 pos)
	{
		Input.mousePosition = pos;
		mTouches [-1] = new MouseOrTouch { current = go, pos = pos };
		go.SendMessage ("OnPress", true);
	}
	public static void Drag (Vector2 pos)
	{
		Input.mousePosition = pos;
		if (mTouches.TryGetValue (-1, out var t)) t.pos = pos;
	}
	public static void Release (GameObject go)
	{
		mTouches.Remove (-1);
		go.SendMessage ("OnPress", false);
	}
}
