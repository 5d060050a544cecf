/*
 * Keeps a running count of objects tagged "leaf" inside this object's trigger and writes the count
 * to the score text every frame. When a leaf exits and the count drops to zero or below, it shows
 * the canvas and reloads the current scene after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class finish : MonoBehaviour
{
    public Text score;
    private int numOfLeaf;
    public GameObject canvas;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        score.text = numOfLeaf.ToString();
        Debug.Log(numOfLeaf);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "leaf")
        {
            numOfLeaf++;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "leaf")
        {
            numOfLeaf--;
            // For example, with three leaves inside, the third exit brings the count from 1 to 0
            // and starts the end sequence.
            if (numOfLeaf <= 0)
            {
                canvas.SetActive(true);
                Debug.Log("Game Over Son");
                StartCoroutine(EndGame());
            }
        }
    }

    IEnumerator EndGame()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
