using UnityEngine;

/// <summary>
/// Player and level manager. The UI buttons steer and fire the player tank through it; it brings the
/// enemies in at the spawn points and ends the level when all of them are destroyed or the player's
/// health runs out.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public enum directionEnum {up, down, left, right}
    public enum gameState {none, pause, won, lost}

    public directionEnum direction;
    public bool moving;
    public gameState state;

    /// <summary>
    /// Set to 100 in Start. Each enemy bullet that reaches the player takes 10.
    /// </summary>
    public int playerHealth;

    public int tankDestroyedTillNow, tankInanyLevel;

    /// <summary>
    /// Index into UtilityManager.tankNumber: 0 for levelOne, 1 for levelTwo, 2 for LevelThree.
    /// </summary>
    public int level;

    public GameObject player, playerBullet, bulletPoint;
    public GameObject enemyTank;
    public GameObject[] spawnPoints;
    public GameObject wonPanel, lostPanel;

    int tankSpawned, nextSpawnPoint;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        playerHealth = 100;
        tankDestroyedTillNow = 0;
        tankInanyLevel = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            move();
        }

        if (state == gameState.won || state == gameState.lost)
        {
            return;
        }

        // One enemy a frame, at the spawn points in turn, while the field has room and the level has
        // enemies left to send.
        if (tankInanyLevel < UtilityManager.tankInlevel && tankSpawned < UtilityManager.tankNumber[level])
        {
            Instantiate(enemyTank, spawnPoints[nextSpawnPoint].transform.position, Quaternion.identity);
            nextSpawnPoint = (nextSpawnPoint + 1) % spawnPoints.Length;
            tankSpawned += 1;
            tankInanyLevel += 1;
        }

        if (tankDestroyedTillNow >= UtilityManager.tankNumber[level])
        {
            state = gameState.won;
            wonPanel.SetActive(true);
            // Winning a level unlocks the next one on levelSelection.
            if (level == 0)
            {
                PlayerPrefs.SetInt("second", 1);
            }
            else if (level == 1)
            {
                PlayerPrefs.SetInt("third", 1);
            }
        }
        else if (playerHealth <= 0)
        {
            state = gameState.lost;
            lostPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Moves the player 1 unit per second along world x or y and turns it so transform.up points the
    /// way of travel, as enemyTankAI.move does.
    /// </summary>
    void move()
    {
        Vector3 position = player.transform.position;
        if (direction == directionEnum.right)
        {
            player.transform.position = new Vector3(position.x + (1 * Time.deltaTime), position.y, 0);
            player.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        }
        else if (direction == directionEnum.left)
        {
            player.transform.position = new Vector3(position.x - (1 * Time.deltaTime), position.y, 0);
            player.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        }
        else if (direction == directionEnum.down)
        {
            player.transform.position = new Vector3(position.x, position.y - (1 * Time.deltaTime), 0);
            player.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        }
        else if (direction == directionEnum.up)
        {
            player.transform.position = new Vector3(position.x, position.y + (1 * Time.deltaTime), 0);
            player.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Fires the player's bullet from bulletPoint, turned the way the player faces.
    /// </summary>
    public void GunShoot()
    {
        Instantiate(playerBullet, bulletPoint.transform.position, player.transform.rotation);
    }
}
