/*
 * Plays a blast sound and sets the static isCollidedWithFire flag when a collision comes from one
 * of the car's named colliders.
 */
using UnityEngine;

public class FireEmitter : MonoBehaviour
{
	/// <summary>
	/// Static and only ever set to true in this class, so it stays set across scene loads unless
	/// other code clears it.
	/// </summary>
	public static bool isCollidedWithFire = false;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnCollisionEnter(Collision collision){
		if(collision.collider.gameObject.name == "StuntCar02_Rigged physics" || collision.collider.gameObject.name == "colLB" || collision.collider.gameObject.name == "colLF" || collision.collider.gameObject.name == "colRB" || collision.collider.gameObject.name == "colRF" || collision.collider.gameObject.name == "colBody"){
			GameObject blastSound = GameObject.Instantiate (Resources.Load<GameObject> ("bastSound"));
			blastSound.GetComponent<AudioSource> ().Play ();
			
			isCollidedWithFire = true;
		}
	}
}
