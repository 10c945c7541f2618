// Stand-in for iTween (a tweening kit): each tween is a component on its target that applies its end value when its time is up.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween added to its target by ColorTo, ScaleTo or ShakePosition. It counts scaled time in
/// Update and, once `time` has passed, applies the end value, sends its oncomplete message and
/// removes itself. The values are kept in plain fields (not the Hashtable) so a copied object
/// copies its tweens too.
/// </summary>
public class iTween : MonoBehaviour
{
	enum Kind { TweenColor, TweenScale, TweenShake }

	private Kind kind;
	private float time;
	private float elapsed;
	private bool finished;

	// Colour channels to reach; NaN keeps the channel as it is.
	private float r = float.NaN, g = float.NaN, b = float.NaN, a = float.NaN;
	// The scale to reach, or the shake's offset.
	private Vector3 vector;
	// Where a shake puts the object back.
	private Vector3 startPosition;

	private string onComplete;
	private GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for(int i = 0; i + 1 < pairs.Length; i += 2)
			table[pairs[i]] = pairs[i + 1];
		return table;
	}

	/// <summary>
	/// Keys: r, g, b (and a), time, oncomplete, oncompletetarget (the target itself when not given).
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		if(target == null || args == null)
			return;

		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.TweenColor;
		tween.time = GetFloat(args, "time", 1f);
		tween.r = GetFloat(args, "r", float.NaN);
		tween.g = GetFloat(args, "g", float.NaN);
		tween.b = GetFloat(args, "b", float.NaN);
		tween.a = GetFloat(args, "a", float.NaN);
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
		if(tween.onCompleteTarget == null)
			tween.onCompleteTarget = target;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		if(target == null)
			return;

		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.TweenScale;
		tween.time = time;
		tween.vector = scale;
	}

	/// <summary>
	/// Moves the target by amount now and puts it back where it was when the time is up.
	/// </summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		if(target == null)
			return;

		iTween tween = target.AddComponent<iTween>();
		tween.kind = Kind.TweenShake;
		tween.time = time;
		tween.vector = amount;
		tween.startPosition = target.transform.position;
		target.transform.position = tween.startPosition + amount;
	}

	/// <summary>
	/// Stops the target's own tweens (not its children's) where they are.
	/// </summary>
	public static void Stop(GameObject target)
	{
		if(target == null)
			return;

		foreach(iTween tween in target.GetComponentsInChildren<iTween>())
		{
			if(tween.gameObject == target && !tween.finished)
			{
				tween.finished = true;
				Destroy(tween);
			}
		}
	}

	void Update()
	{
		if(finished)
			return;

		elapsed += Time.deltaTime;
		if(elapsed >= time)
			Finish();
	}

	void Finish()
	{
		finished = true;

		switch(kind)
		{
		case Kind.TweenColor:
			ApplyColor();
			break;
		case Kind.TweenScale:
			transform.localScale = vector;
			break;
		case Kind.TweenShake:
			transform.position = startPosition;
			break;
		}

		if(!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);

		Destroy(this);
	}

	void ApplyColor()
	{
		Renderer renderer = GetComponent<Renderer>();
		if(renderer != null && renderer.material != null)
			renderer.material.color = Blend(renderer.material.color);

		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		if(textMesh != null)
			textMesh.color = Blend(textMesh.color);

		tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
		if(sprite != null)
			sprite.color = Blend(sprite.color);
	}

	Color Blend(Color current)
	{
		return new Color(float.IsNaN(r) ? current.r : r,
		                 float.IsNaN(g) ? current.g : g,
		                 float.IsNaN(b) ? current.b : b,
		                 float.IsNaN(a) ? current.a : a);
	}

	static float GetFloat(Hashtable args, string key, float fallback)
	{
		if(!args.ContainsKey(key) || args[key] == null)
			return fallback;
		return Convert.ToSingle(args[key]);
	}
}
