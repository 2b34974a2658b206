/*
 * Ends the round the first time a FpsPlayer-tagged collider stays inside this trigger. It sets the
 * enemy back to patrolling and shooting, hides the controls, freezes the player's rigidbody and
 * points the camera at the enemy. It also zeroes the player's hit points, which GamePlayUi.Update
 * turns into a level failure.
 */
using UnityEngine;

public class PlayerDetection123 : MonoBehaviour
{
    GamePlayUi gpui;
    /// <summary>
    /// Latch so the effects apply only once while the player remains inside.
    /// </summary>
    bool playerDetected;
    // Use this for initialization
    void Start()
    {
        gpui = GameObject.FindObjectOfType<GamePlayUi>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "FpsPlayer" && !playerDetected)
        {
            playerDetected = true;
            gpui.enemy1.GetComponent<AI>().heardPlayer = false;
            gpui.enemy1.GetComponent<AI>().heardTarget = false;
            gpui.enemy1.GetComponent<AI>().StartCoroutine("Patrol");
            gpui.enemy1.GetComponent<AI>().StartCoroutine("Shoot");
            gpui.PlayerControls.SetActive(false);
            GameObject.FindObjectOfType<FPSPlayer>().GetComponent<Rigidbody>().isKinematic = true;
            GameObject.FindObjectOfType<FPSPlayer>().hitPoints = 0;
            gpui.FpsCamera.transform.LookAt(GameObject.FindWithTag("FpsEnemy").transform);
        }
    }
}
