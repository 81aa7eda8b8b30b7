using UnityEngine;

public class UtilityManager : MonoBehaviour
{
    /// <summary>
    /// Static, so these values are shared by every instance and kept across scene loads.
    /// </summary>
    public static int[] tankNumber = new int[] { 7, 10, 12 };
    public static int tankInlevel = 3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
