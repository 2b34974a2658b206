using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour
{

    IEnumerator Start()
    {
        // Holds the splash for five seconds of scaled time.
        yield return new WaitForSeconds(5f);

        SceneManager.LoadScene("MainMenu");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
