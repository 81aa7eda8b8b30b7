/*
 * A fired bullet gets one push along its up axis when it spawns. On touching bricks it spawns
 * brickDestroyer and removes itself, on a wall it just removes itself, and on the Player it plays
 * the player's sound and lowers GameManager's health. Solid and trigger contacts are handled
 * alike.
 */
using UnityEngine;

public class bulletMove : MonoBehaviour {

	/// <summary>
	/// Instantiated at node's position, with the bullet's rotation, when a brick is hit.
	/// </summary>
	public GameObject brickDestroyer;
	public GameObject node;

	// Use this for initialization
	void Start () {
	
		// One impulse when fired, so the speed stays steady while the bullet lives; the push
		// follows the bullet's own up axis, not any input direction.
		GetComponent<Rigidbody>().AddForce (transform.up * 0.4f, ForceMode.Impulse);
	}
	
	// Update is called once per frame
	void Update () {
	
     }

	/// <summary>
	/// Every branch applies the same 0.4 impulse along transform.up, so the GameManager direction
	/// does not change the push.
	/// </summary>
	void moveForward()
	{
		if (GameManager.Instance.direction == GameManager.directionEnum.right) {
			GetComponent<Rigidbody>().AddForce(transform.up * 0.4f,ForceMode.Impulse);
		}
		
		else if (GameManager.Instance.direction == GameManager.directionEnum.left) {
			GetComponent<Rigidbody>().AddForce(transform.up * 0.4f,ForceMode.Impulse);
		}
		else if (GameManager.Instance.direction == GameManager.directionEnum.down) {
			GetComponent<Rigidbody>().AddForce(transform.up * 0.4f,ForceMode.Impulse);
		}
		
		else if (GameManager.Instance.direction == GameManager.directionEnum.up) {
			GetComponent<Rigidbody>().AddForce(transform.up * 0.4f,ForceMode.Impulse);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "bricks") {
			Instantiate (brickDestroyer, node.transform.position, transform.rotation);
			Destroy (gameObject);
		}
		
		if (other.gameObject.tag == "wall") {
			Destroy (gameObject);
		}
		
		if (other.gameObject.tag == "Player") {
			other.gameObject.GetComponent<AudioSource>().Play();
			// Each hit costs 10 health, so 100 becomes 90; no lower bound is applied here.
			GameManager.Instance.playerHealth -= 10;
			Destroy (gameObject);
		}
	}


	/// <summary>
	/// Repeats the OnCollisionEnter handling for colliders set as triggers.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "bricks") {
						Instantiate (brickDestroyer, node.transform.position, transform.rotation);
						Destroy (gameObject);
				}
		
		if (other.gameObject.tag == "wall") {
			Destroy (gameObject);
		}
		
		if (other.gameObject.tag == "Player") {
			other.gameObject.GetComponent<AudioSource>().Play();
			GameManager.Instance.playerHealth -= 10;
			Destroy (gameObject);
		}
	}
}
