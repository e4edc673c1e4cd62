/*
 * Throws colliding objects upward with a sideways part taken from their approach, using a force
 * set by ForceOfSpring. A hit whose first contact normal equals (0,-1,0) starts the idle animation
 * and a random sound, then arms a flag. The next FixedUpdate applies one push to the root that
 * armed it.
 */
using System;
using UnityEngine;

public class spring_up : MonoBehaviour
{

    private bool animationflag;    //アニメーションを実行済みかどうかのフラグ
	public int ForceOfSpring = 1500;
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
        if (collision.contacts[0].normal==new Vector3(0, -1, 0) && animationflag == false) {
            //スプリングと触れたオブジェクトの情報を格納しておく
            collisiongameobject = collision.transform.root;

            //スプリングと触れたオブジェクトの速度ベクトルを取得
            relvelocity = collision.relativeVelocity;
            // For example, a relativeVelocity of (3,-4,0) normalizes to (0.6,-0.8,0) and is negated
            // to (-0.6,0.8,0). FixedUpdate then pushes with (-0.6,1,0)*1500 = (-900,1500,0).
            relvelocity = relvelocity.normalized * -1;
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
        // Only the x part of relvelocity is used; the upward part is always 1.
        if (animationflag)
        {
            //衝突した物体にバネの力を加える
            collisiongameobject.rigidbody.AddForce(new Vector3(relvelocity.x, 1, 0) * ForceOfSpring);
            //特殊アニメーション終了フラグをオン
            animationflag = false;
        }
    }
}
