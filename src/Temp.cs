using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health bar test. Each B press takes 10 from health, and the Image fill eases toward health/100.
/// </summary>
public class temp : MonoBehaviour
{
    private Image healthBar;
    private float fillamount;
    private float health = 100;

    // Start is called before the first frame update
    void Start()
    {
        healthBar = gameObject.GetComponent<Image>();
        fillamount = Map(health, 0, 100.0f, 0, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            health -= 10;
        }

        fillamount = Map(health, 0, 100.0f, 0, 1.0f);

        Debug.Log("** " + fillamount);

         if (fillamount != healthBar.fillAmount)
         {
             // A fixed factor of 0.1 closes 10% of the gap per frame, so the rate depends on frame
             // rate. Starting at 1.0 with a target of 0.9, the fill goes to 0.99, then 0.981.
             healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount, fillamount, 0.1f);
         }
    }

    float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }
}
