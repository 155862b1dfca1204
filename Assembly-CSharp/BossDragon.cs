/*
 * Gathers the name of every animation clip in the animator's controller and draws one on-screen
 * button per name. Clicking a button cross-fades the animator to that name over 0.2 seconds.
 */
using UnityEngine;

public class BossDragon : MonoBehaviour 
{
	Animator animator;

	string[] clip_names;
	void Start ()
	{
		animator = gameObject.GetComponent<Animator>();

		int i = 0;
		clip_names = new string[animator.runtimeAnimatorController.animationClips.Length];
		foreach (AnimationClip ac in animator.runtimeAnimatorController.animationClips) {
			clip_names[i]=ac.name;
			i++;
		}
		BoxCollider2D[] colliders = gameObject.GetComponentsInChildren<BoxCollider2D> ();
	}
	void OnGUI()
	{
		foreach (string s in clip_names) {
			if (GUILayout.Button (s)) {
				animator.CrossFade (s, 0.2f);
			}				
		}

	}
}
