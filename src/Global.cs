using UnityEngine;

public class Global : MonoBehaviour {
	
	public static int TotalScore = 0;
	public static int RestartButtonPressedTimes;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
