/*
 * Declares an empty Unity component whose constructor and Main method do nothing.
 */
using UnityEngine;

[System.Serializable]
public class LangDemoJS : MonoBehaviour {
	public LangDemoJS() {}
public void Main() {}
}
