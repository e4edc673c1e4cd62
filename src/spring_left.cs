/*
 * Pushes whatever hits the spring face toward negative x. A collision whose first contact normal
 * equals (1,0,0) starts the spring animation and a random sound if the animation is idle, then
 * arms a flag. The next FixedUpdate uses that flag to push the root of the object that armed it.
 */
using System;
using UnityEngine;

public class spring_left : MonoBehaviour
{

    private bool animationflag;    //アニメーションを実行済みかどうかのフラグ
    private Transform collisiongameobject;
    private Vector3 relvelocity;
	public AudioSource Spring_001;
	public AudioSource Spring_002;
	public AudioSource Spring_003;

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        //アニメーションが再生済みかどうかのフラグを判定
        if (collision.contacts[0].normal==new Vector3(1, 0, 0) && animationflag == false) {
            //スプリングと触れたオブジェクトの情報を格納しておく
            collisiongameobject = collision.transform.root;
            //何のアニメーションも再生されていないかを確認し、アニメーション再生
            if (transform.root.animation.isPlaying == false) {
                transform.root.animation.Play();
                SoundPlay();
            }
            //アニメーションのフラグをオン
            animationflag = true;
        }
    }

void SoundPlay(){  
	// With int arguments Range(1,4) returns 1, 2 or 3, so each clip has an equal chance.
	int RandomInt=UnityEngine.Random.Range(1,4);
    if (RandomInt==1) {          
		Spring_001.Play();
    }
    if (RandomInt==2) {   
		Spring_002.Play();
    }
    if (RandomInt==3) {   
		Spring_003.Play();
    }
    }


    void FixedUpdate()
    {
        // The flag is cleared right after the push, so one qualifying hit gives exactly one
        // physics step of force, 1500 along -x.
        if (animationflag)
        {
            //衝突した物体にバネの力を加える
            collisiongameobject.rigidbody.AddForce(new Vector3(-1, 0, 0) * 1500);
            //特殊アニメーション終了フラグをオン
            animationflag = false;
        }
    }
}
