/*
 * Moves the animated object along a parabola from its position on entry to a registered goal
 * transform. x advances linearly with the state's normalized time, and y follows that x on the
 * curve. On exit the object is snapped exactly onto the goal.
 */
using UnityEngine;
using Service;

public class ParabolicTranslator : StateMachineBehaviour {

    [SerializeField]
    Registry.TransformUsage usage;

    Transform transform;
    Vector3 start;
    Vector3 end;
    Vector3 origin;
    float coefficient;

    public override void OnStateEnter( Animator animator,
                                       AnimatorStateInfo stateInfo,
                                       int layerIndex ) {

        transform = animator.gameObject.transform;
        Transform goal = GlobalState.Instance.Services.Get<TransformService>().Get( usage );

        start = transform.position;
        end = goal.position;

        // The origin is chosen so that the curve meets both points with its vertex half the
        // vertical distance beyond the start. For start (0,0) and end (2,2), the candidates are
        // -2.73 and 0.73, so originX is 0.73 and originY is -1.
        float a = 6 * start.x - 2 * end.x;
        float b = Mathf.Sqrt( 12f ) * ( start.x - end.x );

        float originForwardX = ( a + b ) / 4f;
        float originBackX = ( a - b ) / 4f;

        float originX = ( originForwardX > Mathf.Min( start.x, end.x ) ) ? originForwardX : originBackX;
        float originY = start.y - ( end.y - start.y ) / 2f;

        origin = new Vector3( originX, originY );

        coefficient = ( start.y - originY ) / ( ( start.x - originX ) * ( start.x - originX ) );
    }

    public override void OnStateExit( Animator animator,
                                      AnimatorStateInfo stateInfo,
                                      int layerIndex ) {

        transform.position = end;
    }

    public override void OnStateUpdate( Animator animator,
                                        AnimatorStateInfo stateInfo,
                                        int layerIndex ) {

        // The modulo wraps at 1, so the final frame can land back at start.x; OnStateExit corrects
        // this.
        float progress = stateInfo.normalizedTime % 1f;
        float currentX = start.x + ( end.x - start.x ) * progress;

        transform.position = 
            new Vector3( currentX, origin.y + coefficient * ( currentX - origin.x )*( currentX - origin.x ) );

    }

}
