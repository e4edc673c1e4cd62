/*
 * Drops weights from a tube and keeps at most four alive. Each press may score, plays paired click
 * and spawn sounds, and schedules a spawn after InstanceDelay. It also blocks presses for one
 * second. Spawned objects go into GiryaArray at index Gyryacount. When four already exist, the
 * oldest is destroyed and the rest slide down one slot.
 */
using UnityEngine;
using System.Collections;

public class button_girya_instance: MonoBehaviour {
public AudioSource Button_001;
public AudioSource Button_002;
public AudioSource Button_003;
public AudioSource Instance_001;
public AudioSource Instance_002;
public AudioSource Instance_003;
public GameObject Giryaprefab;
public GameObject instanceGirya;
public  Transform TubeForInstance;
public  int Gyryacount;
private MainScript Main_Script;

bool push_the_button = true;
GameObject[] GiryaArray = new GameObject[5];
public float InstanceDelay = 1;


void Start () {
	Main_Script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
}

void OnCollisionEnter(Collision collision) {
	if (push_the_button == true){
		if(Main_Script.targettouchflag==false) {						
			Global.TotalScore += 500;
		}
			SoundPlay();
			transform.root.animation.Play("Down");
	 		StartCoroutine(InstanceCoroutine());
			// Example: with slots 0–3 filled, this destroys slot 0, sets the count to 3 and
			// shifts, so the coroutine's new weight lands in slot 3.
			if (Gyryacount == 4) { Gyryacount = 3; Destroy(GiryaArray[0]); GiryaArray[0] = null; Sdvig(); }
			
    	push_the_button = false; //заставит кнопку работать только в одну сторону
    	StartCoroutine(PushTheButtonCoroutine());
  }
 }
 
IEnumerator InstanceCoroutine()
  	{
  			yield return new WaitForSeconds(InstanceDelay);
    		instanceGirya = Instantiate(Giryaprefab, TubeForInstance.transform.position, Giryaprefab.transform.rotation) as GameObject;
			// The slot is chosen only after the delay, so it uses whatever count holds at that
			// moment.
			GiryaArray[Gyryacount] = instanceGirya;
			Gyryacount++;
  	}
	
	void SoundPlay() {
	int r = Random.Range(1, 4);
	if (r == 1) {
		Button_001.Play();
		Instance_001.Play();
	} else
	if (r == 2) {
		Button_002.Play();
		Instance_002.Play();
	} else
	if (r == 3) {
		Button_003.Play();
		Instance_003.Play();
	}
}

void Sdvig() {
	// Copies slots 1–4 into 0–3, and slot 3 receives slot 4, which stays empty in normal use.
	for	(int i = 0; i <= 3; i++) {GiryaArray[i] = GiryaArray[i + 1];}	
}
	IEnumerator PushTheButtonCoroutine()
  {
      yield return new WaitForSeconds(1);
  transform.root.animation.Play("Up");
    push_the_button = true;
  }
  
void Update () {

	}
}
