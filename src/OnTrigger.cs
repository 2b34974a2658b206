/*
 * Reacts to a Wood-tagged object reaching the ground and to the enemy then reaching it. On
 * landing, the object stores its number in PlayerPrefs, retags itself ReachedPoint, plays its
 * sound and marks enemy1 as having heard the player. When a Flesh-tagged collider later enters it,
 * the object clears its tag and ends the attack. After 0.2 seconds the enemy is sent back to
 * patrol, and the touching object is disabled and replaced by a copy of InstantiateGameObject at
 * the same pose, which becomes the new enemy1.
 */
using UnityEngine;
using System.Collections;

public class OnTrigger : MonoBehaviour
{
    GamePlayUi gpui;
    public float dist_1, dist_2;
    public bool CheckObjectFall;
    public GameObject FallenObject;
    public int number;

    // Use this for initialization
    void Start()
    {
        gpui = GameObject.FindObjectOfType<GamePlayUi>();
    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Declared as IEnumerator so Unity runs it as a coroutine, which allows the 0.2 second wait.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col)
    {
        if (gameObject.tag == "Wood" && col.gameObject.tag == "Ground")
        {
            PlayerPrefs.SetInt("BarrelNumber", number);
            FallenObject = gameObject;
            CheckObjectFall = true;
            // Retagging stops this branch from firing again and arms the Flesh branch below.
            gameObject.tag = "ReachedPoint";
            gameObject.GetComponent<AudioSource>().Play();
            // Needs a parent transform, or this line throws before the enemy is alerted.
            Debug.Log(gameObject.transform.parent.name + "___" + number);
            gpui.enemy1.GetComponent<AI>().heardPlayer = true;


        }
        if (col.gameObject.tag == "Flesh" && gameObject.tag == "ReachedPoint")
        {
            gameObject.tag = "Untagged";
            gpui.enemy1.GetComponent<AI>().AnimationComponent.CrossFade("idle");
            gpui.enemy1.GetComponent<AI>().attackFinished = true;
            CheckObjectFall = false;
            yield return new WaitForSeconds(0.2f);
            Debug.Log("Attack Finished");
            gpui.enemy1.GetComponent<AI>().heardPlayer = false;
            gpui.enemy1.GetComponent<AI>().heardTarget = false;
            gpui.enemy1.GetComponent<AI>().StartCoroutine("Patrol");
            col.gameObject.SetActive(false);
            // The spawn uses the disabled collider's position and rotation, so the new enemy
            // continues from the same spot.
            GameObject Go = Instantiate(gpui.InstantiateGameObject, col.gameObject.transform.position, col.gameObject.transform.rotation) as GameObject;
            Go.SetActive(true);
            Go.GetComponent<AI>().AnimationComponent.CrossFade("walk");
            gpui.enemy1 = Go;
        }
    }

    public void ClearLog()
    {
    }
}
