/*
 * Plays a bubble clear animation and moves the object away over a set duration, with horizontal
 * speed and vertical offset read from two curves. Start must cache the SkeletonGraphic before
 * Freeze or StartFlyOff is used.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity; 

public class LockedWorldBubble : MonoBehaviour
{
    [SerializeField]
    private float maxSpeed;

    [SerializeField]
    private AnimationCurve acceleration = AnimationCurve.Linear(0, 0, 1, 1);

    [SerializeField]
    private AnimationCurve yTranslation = AnimationCurve.Linear(0, 0, 1, 1);

    private SkeletonGraphic skeleton;

    public void Start()
    {
        skeleton = GetComponent<SkeletonGraphic>();
    }

    public void StartFlyOff(float duration)
    {
        this.StartCoroutine(FlyOff(duration));
    }

    public void Freeze(bool state)
    {
        skeleton.freeze = state;
    }

    private IEnumerator FlyOff(float flyOffDuration)
    {
        skeleton.AnimationState.SetAnimation(0, "bubble_clear", false);

        float time = 0;

        Vector3 startPos = this.transform.position;

        float accelMaxTime = acceleration.EndTime();
        float yTransMaxTime = yTranslation.EndTime();

        while(time < flyOffDuration)
        {
            // Curve input is scaled by each curve's end time so each curve spans the whole flight.
            // For example, duration 2 and time 1 give perc 0.5, and the default linear curve then
            // gives half of maxSpeed.
            float perc = time / flyOffDuration;

            float speed = acceleration.Evaluate(perc * accelMaxTime) * maxSpeed;

            float newX = this.transform.position.x + (speed * Time.deltaTime);
            // Y is set from the start position each frame, while X accumulates.
            float newY = startPos.y + yTranslation.Evaluate(perc * yTransMaxTime);

            this.transform.position = new Vector3(newX, newY, this.transform.position.z);

            time += Time.deltaTime;
            yield return null;
        }
    }
}
