// Stands in for iTween, the tween library: each tween is an iTween component on its target that moves, scales,
// turns or fades it over frames, then calls "oncomplete" on "oncompletetarget" and removes itself.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string type;
	Vector3 from, to;
	float time, elapsed, turned;
	bool linear, loop, stopped, hasParams;
	string oncomplete;
	GameObject oncompletetarget;
	object oncompleteparams;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", target.transform.position, (Vector3)args["position"], args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", target.transform.localScale, (Vector3)args["scale"], args);
	}

	// "amount" is in full turns: z = 1 is 360 degrees about z.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", Vector3.zero, (Vector3)args["amount"], args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		float alpha = Convert.ToSingle(args["alpha"]);
		Launch(target, "fade", new Vector3(GetAlpha(target), 0f, 0f), new Vector3(alpha, 0f, 0f), args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	// One step of a fade that is driven by repeated calls: moves the alpha toward its goal by deltaTime/time.
	public static void FadeUpdate(GameObject target, float alpha, float time)
	{
		float a = GetAlpha(target);
		SetAlpha(target, time > 0f ? a + (alpha - a) * Mathf.Min(1f, Time.deltaTime / time) : alpha);
	}

	static void Launch(GameObject target, string type, Vector3 from, Vector3 to, Hashtable args)
	{
		// A new move, scale or fade replaces a running one of its kind; turns add up.
		if (type != "rotate")
			foreach (iTween running in target.GetComponents<iTween>())
				if (running.type == type && !running.stopped)
					running.Stop();
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.from = from;
		tween.to = to;
		tween.time = Convert.ToSingle(args["time"]);
		tween.linear = (args["easetype"] as string) == "linear";
		tween.loop = (args["looptype"] as string) == "loop";
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		tween.hasParams = args.Contains("oncompleteparams");
		tween.oncompleteparams = args["oncompleteparams"];
		if (tween.time <= 0f)
			tween.Tick(0f);
	}

	void Update()
	{
		if (!stopped)
			Tick(Time.deltaTime);
	}

	void Tick(float dt)
	{
		elapsed += dt;
		float t = time > 0f ? Mathf.Min(1f, elapsed / time) : 1f;
		Apply(linear ? t : 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t));
		if (t < 1f)
			return;
		if (loop)
		{
			elapsed = 0f;
			turned = 0f;
		}
		else
		{
			Stop();
		}
		Complete();
	}

	void Apply(float e)
	{
		if (type == "move")
		{
			transform.position = from + (to - from) * e;
		}
		else if (type == "scale")
		{
			transform.localScale = from + (to - from) * e;
		}
		else if (type == "rotate")
		{
			float d = 360f * (e - turned);
			turned = e;
			transform.localRotation = transform.localRotation
				* Quaternion.AngleAxis(to.z * d, Vector3.forward)
				* Quaternion.AngleAxis(to.x * d, new Vector3(1f, 0f, 0f))
				* Quaternion.AngleAxis(to.y * d, Vector3.up);
		}
		else
		{
			SetAlpha(gameObject, from.x + (to.x - from.x) * e);
		}
	}

	void Stop()
	{
		stopped = true;
		Destroy(this);
	}

	// Calls the named method (public or not, own type first, then its bases) on each script of the target.
	void Complete()
	{
		if (oncomplete == null || oncompletetarget == null)
			return;
		foreach (MonoBehaviour script in oncompletetarget.GetComponents<MonoBehaviour>())
		{
			if (script is iTween)
				continue;
			MethodInfo method = null;
			for (Type t = script.GetType(); t != null && method == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == oncomplete && m.GetParameters().Length == (hasParams ? 1 : 0))
						method = m;
			if (method != null)
				method.Invoke(script, hasParams ? new object[] { oncompleteparams } : new object[0]);
		}
	}

	// Each object of the tree: a script's public setAlpha(float) when it has one, else its material colour's alpha.
	static void SetAlpha(GameObject go, float a)
	{
		bool done = false;
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod("setAlpha", new Type[] { typeof(float) });
			if (m != null)
			{
				m.Invoke(script, new object[] { a });
				done = true;
			}
		}
		if (!done && go.renderer != null && go.renderer.material != null)
		{
			Color c = go.renderer.material.color;
			c.a = a;
			go.renderer.material.color = c;
		}
		for (int i = 0; i < go.transform.childCount; i++)
			SetAlpha(go.transform.GetChild(i).gameObject, a);
	}

	// The alpha of the first material found in the tree, depth first; 1 when there is none.
	static float GetAlpha(GameObject go)
	{
		Material m = FindMaterial(go);
		return m != null ? m.color.a : 1f;
	}

	static Material FindMaterial(GameObject go)
	{
		if (go.renderer != null && go.renderer.material != null)
			return go.renderer.material;
		for (int i = 0; i < go.transform.childCount; i++)
		{
			Material m = FindMaterial(go.transform.GetChild(i).gameObject);
			if (m != null)
				return m;
		}
		return null;
	}
}
