/*
 * Runs an enemy tank on a flat plane. Each frame it probes 1-unit rays in four directions relative
 * to its facing to find which ways are open, draws a new random direction when the way ahead is
 * blocked, moves one unit per second along a world axis, and fires when a wall, brick or the
 * player lies within 2.5 units ahead. Bullets lower the public health field, and a lerped Image
 * fill shows it; at 0 or below the tank spawns an explosion, updates GameManager's tank counters
 * and destroys itself. A child trigger can also request a direction change through
 * directionChangeTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyTankAI : MonoBehaviour
{
    /// <summary>
    /// none is returned when no direction is chosen, and move() leaves the tank in place for it.
    /// </summary>
    public enum moveDirectionEnum {forward, backward, right, left, none}
    /// <summary>
    /// Set by detectFreePath: each flag is true when its 1-unit ray hits nothing, measured from the
    /// tank's current facing rather than from world axes.
    /// </summary>
    public bool forward, backward, right, left;

    /// <summary>
    /// Starts at 100 and is lowered by bullet scripts; the bar maps it linearly onto a 0 to 1 fill.
    /// </summary>
    public int health;

    public GameObject rightPoint,leftPoint,bustParticle;

    Image healthBar;
    float fillAmount;
    GameObject healthBarCanvas;

    public Color startColor, endColor;
    
    public moveDirectionEnum currentMoveDirection,previousMoveDirection;
    /// <summary>
    /// Seconds added to Time.time when a direction change is stamped into waitForDirChange.
    /// </summary>
    float delTime = 3f;

    public float waitForDirChange;

    public GameObject bullet,player, bulletPoint,bulletPointTwo;

    /// <summary>
    /// The Time.time after which GunShoot may fire again; 0 allows the first shot at once.
    /// </summary>
    float nextShotTime;

    public GameObject cube;

    public AudioClip destroy;
    AudioSource customAudio;

    // Start is called before the first frame update
    void Start()
    {
        health = 100;
        waitForDirChange = 0;
        previousMoveDirection = moveDirectionEnum.none;
        // Awake has already run detectFreePath, so the free flags are set before the first
        // direction is drawn.
        currentMoveDirection = getCurrentMoveDirection();
        nextShotTime = 0;
        // Expects a fixed hierarchy: the sixth child holds the health canvas, and the bar Image
        // sits three levels below it.
        healthBar = gameObject.transform.GetChild(5).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>();
        fillAmount = Map(health, 0, 100.0f, 0, 1.0f);
        customAudio = gameObject.GetComponent<AudioSource>();
        healthBarCanvas = gameObject.transform.GetChild(5).gameObject;
    }

    private void Awake()
    {
        detectFreePath();
    }
    // Update is called once per frame
    void Update()
    {
       

        // The flags are refreshed before the blocked check, so the decision uses this frame's
        // rays.
        detectFreePath();

        setHealthBar();

        // While the front ray is blocked, a direction change is tried every frame; because move()
        // turns the tank to face its travel direction, the next frame's front ray checks the new
        // heading.
        if (!forward)
        {
            directionChangeTimer();
        }

        move();
        // Keeps the stamp at most delTime ahead: with Time.time at 10 and waitForDirChange at 14,
        // the gap of 4 exceeds 3, so the stamp becomes 13.
        if(waitForDirChange-Time.time > delTime)
        {
            waitForDirChange = Time.time + delTime;
        }

        fire();

        Debug.DrawRay(rightPoint.transform.position, transform.up, Color.yellow);
        Debug.DrawRay(leftPoint.transform.position, transform.up, Color.green);
        Debug.DrawRay(transform.position, transform.up, Color.blue);

        // Checked after moving and firing in the same frame; the GameManager counters change once,
        // because the object is gone by the next frame.
        if (health <= 0)
        {
           
            Instantiate(bustParticle, transform.position, Quaternion.identity);
            GameManager.Instance.tankDestroyedTillNow += 1;
            GameManager.Instance.tankInanyLevel -= 1;
            Destroy(this.gameObject);
        }
    }
    private void detectFreePath()
    {
        // The right and left rays start at the side points and look ahead to catch obstacles near
        // the tank's edges; back, right90 and leftminus90 start at the centre.
        Ray front = new Ray(this.transform.position, transform.up);
        Ray rightSide = new Ray(rightPoint.transform.position, transform.up);
        Ray leftSide = new Ray(leftPoint.transform.position, transform.up);
        Ray back = new Ray(this.transform.position, (-transform.up));
        Ray right90 = new Ray(this.transform.position, (transform.right));
        Ray leftminus90 = new Ray(this.transform.position, (-transform.right));

        RaycastHit hit;

        // Each probe is 1 unit long and stops at any collider on the default raycast layers,
        // including other tanks and the player.
        if (Physics.Raycast(front, out hit,1))
        {
            forward = false;

        }
        else
        {
            forward = true;
        }

        // Logs when only the right-edge ray is blocked; this result feeds the log alone and sets
        // no flag.
        if (Physics.Raycast(rightSide, out hit, 1) && !Physics.Raycast(front, out hit, 1))
        {
            Debug.LogError("## " + Physics.Raycast(front, out hit, 1));
        }

        if (Physics.Raycast(leftSide, out hit, 1) && !Physics.Raycast(front, out hit, 1))
        {
        }
        if (Physics.Raycast(back, out hit, 1))
        {
            backward = false;
        }
        else
        {
            backward = true;
        }
        if (Physics.Raycast(right90, out hit, 1))
        {
            right = false;
        }
        else
        {
            right = true;
        }
        if (Physics.Raycast(leftminus90, out hit, 1))
        {
            left = false;
        }
        else
        {
            left = true;
        }

    }


    moveDirectionEnum getCurrentMoveDirection()
    {

      
        // Any open side leads to a uniform pick among the four directions: Random.Range(0, 4) with
        // int bounds yields 0 to 3, and the pick does not check which side is open.
        if(forward || backward || right || left )
        {
            int rand = Random.Range(0, 4);

            if (rand == 0)
            {
                return moveDirectionEnum.left;
            }
            else if (rand == 1)
            {
                return moveDirectionEnum.right;
            }
            else if (rand == 2)
            {
                return moveDirectionEnum.backward;
            }
            else if(rand == 3)
            {
                return moveDirectionEnum.forward;
            }


        }
        else
        {

            if (forward)
            {

                return moveDirectionEnum.forward;
            }
            else if (backward)
            {
                return moveDirectionEnum.backward;
            }
            else if (right)
            {
                return moveDirectionEnum.right;
            }
            else if (left)
            {
                return moveDirectionEnum.left;
            }
        }
        // Returned when all four probes are blocked, so the tank stands still until a later call
        // finds an opening.
        return  moveDirectionEnum.none;
    
      
    }
    /// <summary>
    /// Uses the same 0-to-3 mapping as getCurrentMoveDirection but ignores the free flags.
    /// </summary>
    moveDirectionEnum randDir()
    {
        int rand = Random.Range(0, 4);

        if(rand == 0)
        {
            return moveDirectionEnum.left;
        }
        else if (rand == 1)
        {
            return moveDirectionEnum.right;
        }
        else if (rand == 2)
        {
            return moveDirectionEnum.backward;
        }
        else if (rand == 3)
        {
            return moveDirectionEnum.forward;
        }
        return moveDirectionEnum.none;
    }
    /// <summary>
    /// Moves 1 world unit per second along one axis, pins z to 0, and rotates so the tank's local
    /// up points along its travel: -90 degrees about z turns up toward +x, 90 toward -x and 180
    /// toward -y.
    /// </summary>
    void move()
    {
        if (currentMoveDirection == moveDirectionEnum.right)
        {
            
            float curXpos = this.gameObject.transform.position.x + (1  * Time.deltaTime);
            transform.position = new Vector3(curXpos, this.transform.position.y, 0);

            transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        }
        else if (currentMoveDirection == moveDirectionEnum.left)
        {
            
            float curXpos = this.gameObject.transform.position.x - (1  * Time.deltaTime);
            transform.position = new Vector3(curXpos, this.transform.position.y, 0);

            transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        }
        else if (currentMoveDirection == moveDirectionEnum.backward)
        {
            float curYpos = this.gameObject.transform.position.y - (1 * Time.deltaTime);
            transform.position = new Vector3(this.transform.position.x, curYpos, 0);

            transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        }
       else if (currentMoveDirection == moveDirectionEnum.forward)
        {
            float curYpos = this.gameObject.transform.position.y + (1 * Time.deltaTime);
            transform.position = new Vector3(this.transform.position.x, curYpos, 0);

            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else if (currentMoveDirection == moveDirectionEnum.none)
        {
            transform.position = this.transform.position;
        }
    }
    /// <summary>
    /// The first getCurrentMoveDirection call is only compared with previousMoveDirection; the
    /// second draws the direction actually stored, so it can differ from the first, and any change
    /// restamps waitForDirChange.
    /// </summary>
    public void directionChangeTimer()
    {
        

        if(getCurrentMoveDirection() != previousMoveDirection)
        {
            previousMoveDirection = currentMoveDirection;
            currentMoveDirection = getCurrentMoveDirection();
            waitForDirChange =  Time.time + delTime;
        }

    }

    /// <summary>
    /// Probes again only when the flag for the current travel direction reads blocked.
    /// </summary>
    void temp()
    {
        Debug.Log(currentMoveDirection + " ");
        if (currentMoveDirection == moveDirectionEnum.forward)
        {
            
            if (!forward)
            {
                detectFreePath();
            }
        }
        else if (currentMoveDirection == moveDirectionEnum.backward)
        {
           
            if (!backward)
            {
                detectFreePath();
            }
        }
        else if (currentMoveDirection == moveDirectionEnum.left)
        {
            
            if (!left)
            {
                detectFreePath();
            }
        }
        else if (currentMoveDirection == moveDirectionEnum.right)
        {
           
            if (!right)
            {
                detectFreePath();
            }
        }
    }

    void fire()
    {
        // The ray starts at bulletPoint and looks along the facing for 2.5 units; only the nearest
        // hit's tag is tested, so a wall in front hides a player behind it.
        Ray look = new Ray(bulletPoint.transform.position, transform.up);

        RaycastHit hit;
       
        if (Physics.Raycast(look, out hit, 2.5f))
        {
           
            if (hit.collider.tag == "wall" || hit.collider.tag == "bricks" || hit.collider.tag == "Player")
            {
                GunShoot();

            }
        }
    }

    public void GunShoot()
    {
        // A 1.2 second cooldown: a shot at t=10 blocks further shots until after t=11.2.
        if (nextShotTime < Time.time)
        {
           


          // The bullet spawns at bulletPointTwo and is then turned to face the movement direction;
          // with none it keeps the spawn point's rotation.
          GameObject b = Instantiate(bullet, bulletPointTwo.transform.position, bulletPointTwo.transform.rotation);

            if (currentMoveDirection == moveDirectionEnum.right)
            {
                b.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
            }
            else if (currentMoveDirection == moveDirectionEnum.left)
            {
                b.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            }
            else if (currentMoveDirection == moveDirectionEnum.backward)
            {
                b.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            }
            else if (currentMoveDirection == moveDirectionEnum.forward)
            {
                b.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }

            // Stamped only when a shot is made, so calls during the cooldown neither fire nor
            // extend it.
            nextShotTime = Time.time + 1.2f;
        }
    }

    void setHealthBar()
    {
        fillAmount = Map(health, 0, 100.0f, 0, 1.0f);

        if(healthBar.fillAmount != fillAmount)
        {
            // Moves the fill by a Time.deltaTime fraction of the remaining gap each frame: at 60
            // fps, going from 1.0 toward 0.7, the first step gives 0.995, so the bar eases rather
            // than jumps.
            healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount, fillAmount, Time.deltaTime);
        }
    }
    /// <summary>
    /// Linear remap of value from [inMin, inMax] to [outMin, outMax]: (70 - 0) * (1 - 0) / (100 -
    /// 0) + 0 = 0.7.
    /// </summary>
    float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }

    
    /// <summary>
    /// Only logs when a playerBullet trigger enters; the damage itself is applied by the bullet's
    /// own script.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag== "playerBullet")
        {
            Debug.LogError("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
        }
    }

    /// <summary>
    /// Shows the health canvas for 2 seconds of scaled time, then hides it; it has effect only when
    /// started as a coroutine.
    /// </summary>
    IEnumerator enableHealthBar()
    {
        healthBarCanvas.SetActive(true);
        yield return new WaitForSeconds(2f);
        healthBarCanvas.SetActive(false);
    }
}
