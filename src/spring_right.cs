/*
 * Pushes colliding objects toward positive x, and plays no sound. A collision whose first contact
 * normal equals (-1,0,0) starts the root animation if it is idle and arms a flag. The next
 * FixedUpdate then pushes the root of the object that armed it.
 */
using UnityEngine;

public class spring_right : MonoBehaviour
{

    private bool animationflag;    //アニメーションを実行済みかどうかのフラグ
    private Transform collisiongameobject;
    private Vector3 relvelocity;

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        //アニメーションが再生済みかどうかのフラグを判定
        if (collision.contacts[0].normal==new Vector3(-1, 0, 0) && animationflag == false) {
            //スプリングと触れたオブジェクトの情報を格納しておく
            collisiongameobject = collision.transform.root;
            //何のアニメーションも再生されていないかを確認し、アニメーション再生
            if (transform.root.animation.isPlaying == false) {
                transform.root.animation.Play();
            }
            //アニメーションのフラグをオン
            animationflag = true;
        }
    }

    void FixedUpdate()
    {
        // The flag is consumed here, so each qualifying hit yields a single step of 1500 along +x.
        if (animationflag)
        {
            //衝突した物体にバネの力を加える
            collisiongameobject.rigidbody.AddForce(new Vector3(1, 0, 0) * 1500);
            //特殊アニメーション終了フラグをオン
            animationflag = false;
        }
    }
}
