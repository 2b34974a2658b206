// Stand-in for the first-person player and enemy AI package: only the state src/ reads and sets,
// and the enemy coroutines that src/ starts by name, which only crossfade the enemy's animation.
using System.Collections;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints;
}

public class InputControl : MonoBehaviour
{
    public bool sprintHold, crouchHold;
}

public class AI : MonoBehaviour
{
    public bool heardPlayer, heardTarget, attackFinished;
    public Animation AnimationComponent => GetComponent<Animation>();

    IEnumerator Patrol()
    {
        AnimationComponent.CrossFade("walk");
        yield break;
    }

    IEnumerator Shoot()
    {
        AnimationComponent.CrossFade("shoot");
        yield break;
    }
}
