/*
 * Fetches the sibling Reporter in Awake, then forwards each OnGUI pass to its OnGUIDraw.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
	private Reporter reporter;

	// Use this for initialization
	void Awake () 
	{
		reporter = gameObject.GetComponent<Reporter>();
	}

	void OnGUI()
	{
		reporter.OnGUIDraw();
	}
}
