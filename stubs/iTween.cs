// Small working replacement of the iTween asset, not the asset: MoveTo along a path, from where the
// object stands, at even speed over the given time after the delay, facing along the path, then
// sends oncomplete to its target.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	List<Vector3> points;
	float total;
	float elapsed;

	public static Hashtable Hash(params object[] keysAndValues)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < keysAndValues.Length; i += 2)
			hash[keysAndValues[i]] = keysAndValues[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	float Number(string key) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0;

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < Number("delay"))
			return;
		if (points == null)
		{
			points = new[] { transform.position }.Concat(((Transform[])args["path"]).Select(p => p.position)).ToList();
			for (int i = 1; i < points.Count; i++)
				total += Vector3.Distance(points[i - 1], points[i]);
		}
		float time = Number("time");
		float along = total * Mathf.Clamp(time > 0 ? (elapsed - Number("delay")) / time : 1, 0, 1);
		for (int i = 1; i < points.Count; i++)
		{
			float segment = Vector3.Distance(points[i - 1], points[i]);
			if (along <= segment || i == points.Count - 1)
			{
				transform.position = Vector3.Lerp(points[i - 1], points[i], segment > 0 ? along / segment : 1);
				if (args.ContainsKey("orienttopath") && (bool)args["orienttopath"])
					transform.LookAt(points[i]);
				break;
			}
			along -= segment;
		}

		if (elapsed - Number("delay") >= time)
		{
			enabled = false;
			if (args.ContainsKey("oncomplete"))
				((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
		}
	}
}
