using UnityEngine;

/// <summary>
/// Only x of the scale shrinks; at shrinkingSpeed 2.5, an x scale of 5 is gone after 2 seconds.
/// </summary>
public class Wind : MonoBehaviour
{
    public float shrinkingSpeed = 2.5f; // Default speed off wind shrink

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 windScale = transform.localScale;  // Get current wind sphere scale
        if (windScale.x > 0)
        {
            windScale -= new Vector3(shrinkingSpeed * Time.deltaTime, 0, 0);    // Shrink wind sphere scale
            if (windScale.x <= 0)  // Remove sphere self if scale off
            {
                Destroy(gameObject);
            }
            transform.localScale = windScale;     // Apply new scale 
        }
    }
}
