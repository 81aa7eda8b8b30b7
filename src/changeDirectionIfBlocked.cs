using UnityEngine;

/// <summary>
/// Lives on a child of an enemy tank. A trigger touching a wall or bricks makes the parent pick a
/// new direction.
/// </summary>
public class changeDirectionIfBlocked : MonoBehaviour
{
    public enemyTankAI enemyScript;

    // Start is called before the first frame update
    void Start()
    {
        // The parent must carry enemyTankAI, or enemyScript is null when a trigger fires.
        enemyScript = transform.parent.GetComponent<enemyTankAI>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        Debug.LogError(" heloow " + collision.gameObject.tag);
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "wall" || collision.tag == "bricks")
        {
            
            enemyScript.directionChangeTimer();
        }
    }

    private void OnTriggerStay(Collider collision)
    {
    }
}
