// Stand-in for FXMaker's NcEffectBehaviour, the base of its effect scripts: an effect's speed
// changes reach the animations and particle systems under a target.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
	}

	/// <summary>Multiplies the speed of every animation state and particle system under target by fSpeedRate.</summary>
	public void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		foreach (Animation anim in target.GetComponentsInChildren<Animation>())
			foreach (AnimationState state in anim)
				state.speed *= fSpeedRate;
		foreach (ParticleSystem particles in target.GetComponentsInChildren<ParticleSystem>())
			particles.playbackSpeed *= fSpeedRate;
	}
}
