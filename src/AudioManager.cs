/*
 * Builds the audio stack by attaching an AudioListener plus Sound, Music and BGM components as
 * children, then calling Run.
 */
using UnityEngine;

public class AudioManager : ManagedBehaviour
{
	protected override void BehaviourInitialize()
	{
		this.AddChildComponent(BehaviourGenerator.Create<AudioListener>());
		this.AddChildComponent(BehaviourGenerator.Create<Sound>());
		this.AddChildComponent(BehaviourGenerator.Create<Music>());
		this.AddChildComponent(BehaviourGenerator.Create<BGM>());

		this.Run();
	}
}
