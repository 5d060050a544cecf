using UnityEngine;

/// <summary>
/// Scatters spawnQuantity copies of spawnObject over a rectangle centred on this object, each with
/// random drag, rotation and texture.
/// </summary>
public class LeafSpawn : MonoBehaviour
{
    // Range of drag applied to leaves
    public float dragValue_1;
    public float dragValue_2;

    public float spawnRectWidth = 1.0f;     //X-axis spawn reactangle
    public float spawnRectLength = 1.0f;    //Z-axis spawn rectangle
    public float spawnQuantity = 100.0f;    //How many items to spawn

    //Template object for leaf items
    public GameObject spawnObject;

    // Array of leaf textures to randomize with
    public Texture[] leafTextureArray;

    private float halfWidth;                //Half of rectangle width
    private float halfLength;               //Half of rectangle length

    private Vector3 leafVector;




    void Start()
    {
        // Offsets span plus or minus half, so a width of 4 gives x from -2 to +2 around the
        // spawner.
        halfWidth = spawnRectWidth / 2f;
        halfLength = spawnRectLength / 2f;

        leafVector = transform.position;

        spawnLeaves();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void spawnLeaves()
    {
        // spawnQuantity is a float, so a fractional value rounds up: 2.5 spawns 3 leaves.
        for (int i = 0; i < spawnQuantity; i++)
        {
            // Randomize spawn coordinates x, z
            float offsetX = Random.Range(-halfWidth, halfWidth);
            float offsetZ = Random.Range(-halfLength, halfLength);

            leafVector.x += offsetX;
            leafVector.z += offsetZ;

            //Spawn
            var leaf = Instantiate(spawnObject);
            leaf.transform.position = leafVector;

            // Reset to the centre so the next offset is taken from the spawner, not from the
            // previous leaf.
            leafVector = transform.position;

           

            // Convert to Rigidbody to apply forces
            Rigidbody leafRb = leaf.GetComponent<Rigidbody>();

            // Leaf drag values according with wind drag
            leafRb.drag = Random.Range(dragValue_1, dragValue_2);

            // Randomizing rotation to have more dynamic rotating when moving
            leaf.transform.Rotate(new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));

            // Randomize leaf colour
            leafRb.GetComponent<Renderer>().material.mainTexture = leafTextureArray[Random.Range(0, leafTextureArray.Length)];

        }
    }
}
