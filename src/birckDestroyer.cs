using UnityEngine;

public class birckDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A bricks-tagged object it hits is removed. This object is removed on its first collision
    /// whatever it hit.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag== "bricks")
        {
            Destroy(other.gameObject);
        }

        Destroy(this.gameObject);
    }
}
