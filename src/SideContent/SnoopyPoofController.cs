/*
 * Attaches to the avatar-tagged object. On each MapProgressLostEvent it shows the poof for
 * poofDelay seconds while registered as an input blockade, which makes SideContentMapButton ignore
 * clicks meanwhile.
 */
using UnityEngine;
using Util;

namespace SideContent
{
  public class SnoopyPoofController : MonoBehaviour, Registry.Blockade
  {
    [SerializeField]
    GameObject poof;

    [SerializeField]
    float poofDelay;

    public Registry.BlockadeType BlockadeType
    {
      get
      {
        return Registry.BlockadeType.Input;
      }
    }


    private void Start()
    {
      transform.parent = GameObject.FindGameObjectWithTag("Avatar").transform;
      // Vector3.back sets the local position to (0, 0, -1) relative to the avatar.
      transform.localPosition = Vector3.back;
      GlobalState.EventService.AddEventHandler<MapProgressLostEvent>(Play);
    }

    private void OnDestroy()
    {
      GlobalState.EventService.RemoveEventHandler<MapProgressLostEvent>(Play);
    }

    private void Play()
    {
      // The blockade is added before the effect and removed in the delayed callback, so input
      // stays blocked only for its duration.
      GlobalState.Blockade.Add(this);

      poof.SetActive(true);

      FrameUtil.AfterDelay(poofDelay, () =>
      {
        poof.SetActive(false);
        GlobalState.Blockade.Remove(this);
      });
    }
  }
}
