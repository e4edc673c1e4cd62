/*
 * This target variant reacts only to the first doll hit. That hit plays a random sound, raises
 * MainScript.targettouchflag and brings in panel 5. Each frame it also pins its z position to a
 * fixed value.
 */
using System;
using UnityEngine;

public class Targetrbscript_level_30 : MonoBehaviour
{
	private UIPanelManager UI_Panel_Manager;
	private MainScript Main_script;
	public AudioSource Target_001;
	public AudioSource Target_002;
	public AudioSource Target_003;
    public bool touchflag = true;   //お的と人形が衝突したかどうかのフラグ！ふらぐ(へ￣д￣へ)

    void Awake()
    {
        UI_Panel_Manager = GameObject.Find("G_Panel_Manager").GetComponent<UIPanelManager>();
        Main_script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
        gameObject.tag = "Target";
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.z != -13.89363f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -13.89363f);
        }

    }

    void OnCollisionEnter(Collision collision)
    {
        //主人公がお的に衝突した場合
		if(collision.transform.root.tag=="Doll"&&touchflag==true){
			if(touchflag==true){
		SoundPlay();
			}
			touchflag=false;
			Main_script.targettouchflag=true;
			// Brings in panel index 5 instead of the 0 used by the other targets.
			UI_Panel_Manager.BringIn(5);
		}
    }
	
	void SoundPlay(){
		int RandomInt=UnityEngine.Random.Range(1,4);
		if(RandomInt==1){
		Target_001.Play();
		}
		if(RandomInt==2){
		Target_002.Play();
		}
		if(RandomInt==3){
		Target_003.Play();
		}
    }
}
