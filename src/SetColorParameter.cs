/*
 * Writes the bubble model's colour to the animator's Color integer at the end of the frame,
 * falling back to Red when no model is found.
 */
using UnityEngine;

using Util;

public class SetColorParameter : StateMachineBehaviour {

	public override void OnStateEnter( Animator animator, 
	                                  AnimatorStateInfo stateInfo, int layerIndex ) {

		FrameUtil.AtEndOfFrame( () => {
			int colorID = (int)BubbleColor.Red;
		  	Bubble bubbleModel = GetBubbleModel ( animator );
		  	if ( bubbleModel != null ) {
		  		colorID = (int)bubbleModel.Color;
		  	}
		  	animator.SetInteger ( "Color", colorID );
		});
	}

	/// <summary>
	/// Subclasses can override this to find the model somewhere else.
	/// </summary>
	protected virtual Bubble GetBubbleModel ( Animator animator ) {
		return animator.GetComponent<BubbleModelBehaviour>().Model;
	}
}
