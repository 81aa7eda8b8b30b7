/*
 * Handles a player bullet once it is spawned. Start gives it a single impulse along its local up
 * axis, and contact decides the rest. Hitting bricks spawns the brickDestroyer prefab at node's
 * position and removes the bullet, hitting a wall just removes it, and hitting an enemy lowers
 * that tank's enemyTankAI health and removes the bullet.
 */
using UnityEngine;

public class bulletMovePlayer : MonoBehaviour
{
    /// <summary>
    /// brickDestroyer is the prefab spawned on brick hits, and node supplies its spawn position.
    /// </summary>
    public  GameObject brickDestroyer,node;
    public enemyTankAI script;
    // Start is called before the first frame update
    void Start()
    {
        // One impulse when fired: the bullet then flies at a steady speed, whatever the frame rate.
        gameObject.GetComponent<Rigidbody>().AddForce(transform.up * 0.4f, ForceMode.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Every branch applies the same impulse along the bullet's own up axis, so the GameManager
    /// direction does not change the push.
    /// </summary>
    void moveForward()
    {


        if (GameManager.Instance.direction == GameManager.directionEnum.right)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(transform.up * 0.4f, ForceMode.Impulse);
        }
        else if (GameManager.Instance.direction == GameManager.directionEnum.left)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(transform.up * 0.4f, ForceMode.Impulse);
        }
        else if (GameManager.Instance.direction == GameManager.directionEnum.down)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(transform.up * 0.4f, ForceMode.Impulse);
        }
        else if (GameManager.Instance.direction == GameManager.directionEnum.up)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(transform.up * 0.4f, ForceMode.Impulse);
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag== "bricks")
        {
            Instantiate(brickDestroyer, node.transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
        if(other.gameObject.tag== "wall")
        {
            Destroy(this.gameObject);
        }
        // A solid collision costs the enemy 10 health; the trigger path below costs 40 and also
        // plays the enemy's AudioSource.
        if (other.gameObject.tag == "enemy")
        {
            // Requires every object tagged enemy to carry an enemyTankAI component.
            script = other.gameObject.GetComponent<enemyTankAI>();
            script.health -= 10;
           
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Applies the same tag checks as OnCollisionEnter, but runs when either collider is a trigger.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "bricks")
        {
            Instantiate(brickDestroyer, node.transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
        if (other.gameObject.tag == "wall")
        {
            Destroy(this.gameObject);
        }
        if (other.gameObject.tag == "enemy")
        {
            script = other.gameObject.GetComponent<enemyTankAI>();
            script.health -= 40;
            other.gameObject.GetComponent<AudioSource>().Play();
            Destroy(this.gameObject);
        }
    }
}
