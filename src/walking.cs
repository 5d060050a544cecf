/*
 * Moves the player by setting its Rigidbody velocity each frame from the Horizontal and Vertical
 * input axes. Movement follows the eye object's own forward and right directions scaled by speed,
 * so the player moves where that object points, including any up or down tilt.
 */
using UnityEngine;

public class walking : MonoBehaviour
{
    public float speed = 10;
    public GameObject oculusLeftEye;
    Rigidbody rb;
    Vector3 axis;
    float rotationY;
    float rotationX;
    float rotationZ;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }



    // Update is called once per frame
    void Update()
    {
        // Velocity is rebuilt from zero each frame and assigned whole at the end, so with no input
        // the body stops at once, and any speed from gravity or collisions is replaced.
        Vector3 newVelocity = new Vector3(0f, 0f, 0f); // Default player movement vector

        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");

        if (verticalInput != 0)
        {
            rotationX = oculusLeftEye.transform.localRotation.x / 2;
            rotationY = oculusLeftEye.transform.localRotation.y / 2;
            rotationZ = oculusLeftEye.transform.localRotation.z;

            axis = new Vector3(rotationX, rotationY, rotationZ);

            // With speed 10 and vertical input 0.5 this adds 5 units per second along the eye's
            // forward.
            newVelocity += (oculusLeftEye.transform.forward) * speed * verticalInput;
        }
        else if (verticalInput < 0.01f || verticalInput > -0.01f)
        {
            newVelocity += oculusLeftEye.transform.forward * 0;
        }

        if (horizontalInput != 0)
        {

            rotationX = oculusLeftEye.transform.localRotation.x / 2;
            rotationY = oculusLeftEye.transform.localRotation.y / 2;
            rotationZ = oculusLeftEye.transform.localRotation.z;

            axis = new Vector3(rotationX, rotationY, rotationZ);

            // Strafe adds to the forward part, so full input on both axes gives a diagonal of
            // about 14 units per second.
            newVelocity += (oculusLeftEye.transform.right) * speed * horizontalInput;
        }
        else if (horizontalInput < 0.01f || horizontalInput > -0.01f)
        {
            newVelocity += oculusLeftEye.transform.right * 0;
        }

        rb.velocity = newVelocity;
    }

}
