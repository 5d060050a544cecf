using UnityEngine;

/// <summary>
/// On release of m_FireButton, launches a copy of m_wind along m_FireTransform's forward axis and
/// plays the sound.
/// </summary>
public class blowWind : MonoBehaviour
{

    public AudioSource audio;
    
    public Rigidbody m_wind;   // Object which will spawn
    public Transform m_FireTransform;    // Position to spawn from
    public int wind_velocity;    // Velocity of spawned obejct

    public string m_FireButton = "Fire1";       // Controller button to use for shooting
    
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector-assigned audio with this object's own AudioSource.
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetButtonUp is true once per release, so holding the button blows nothing until it is
        // let go.
        if (Input.GetButtonUp(m_FireButton)) // Check if fire button released
        { 
            Blow();
            audio.Play();
        }
    }

    void Blow()
    {
        Rigidbody wind = Instantiate(m_wind, m_FireTransform.position, m_FireTransform.rotation);

        wind.velocity = wind_velocity * m_FireTransform.forward; // Apply velocity
    }

}
