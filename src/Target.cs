/*
 * A target that starts fixed and comes loose when the doll hits it. The first hit adds a Rigidbody
 * and plays one of three random sounds. Every hit sets the body mass to 10, raises
 * MainScript.targettouchflag and brings in panel 0. Awake needs objects named G_Panel_Manager and
 * MainScriptObject, and it tags the target "Target".
 */
using System;
using UnityEngine;

public class Target : MonoBehaviour
{
	private UIPanelManager UI_Panel_Manager;
	private MainScript Main_script;
	public AudioSource Target_001;
	public AudioSource Target_002;
	public AudioSource Target_003;
    private bool touchflag = true;   //お的と人形が衝突したかどうかのフラグ！ふらぐ(へ￣д￣へ)

    void Awake()
    {
        UI_Panel_Manager = GameObject.Find("G_Panel_Manager").GetComponent<UIPanelManager>();
        Main_script = GameObject.Find("MainScriptObject").GetComponent<MainScript>();
        gameObject.tag = "Target";
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        //主人公とお的が衝突した時
        if (collision.transform.root.tag == "Doll")
        {
            //まだお的が拘束されていた時
            if (touchflag == true)
            {
                //お的にリジッドボディを加える（固定を解除）
                gameObject.AddComponent<Rigidbody>();
            }
            // touchflag is cleared below, so the Rigidbody is added and the sound plays only on
            // the first doll hit.
            if (touchflag == true)
            {
                SoundPlay();
            }
            //お的の重さを１０
            rigidbody.mass = 10;
            //お的の固定を解除した
            touchflag = false;
			// These run on every doll hit, so the flag is set and panel 0 is brought in again on
			// each later contact.
			Main_script.targettouchflag = true;
			UI_Panel_Manager.BringIn(0);
        }
    }
    void SoundPlay()
    {
        int RandomInt = UnityEngine.Random.Range(1, 4);
        if (RandomInt == 1)
        {
            Target_001.Play();
        }
        if (RandomInt == 2)
        {
            Target_002.Play();
        }
        if (RandomInt == 3)
        {
            Target_003.Play();
        }
    }

}
