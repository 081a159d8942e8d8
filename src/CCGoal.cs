using UnityEngine;

/// <summary>
/// A goal of the level; once every goal is solved while the level is in play, the level is completed.
/// </summary>
public class CCGoal : MonoBehaviour {

	public bool solved = false;

	// The level controller whose level the goals completed; each level scene brings a new one. Leaving
	// a completed level unpauses it back to PLAY, so its state alone can't keep this to once.
	private static CCLevelController completedLevel = null;

	// LateUpdate comes after every goal's Update has had its chance to set solved this frame.
	void LateUpdate () {
		CCLevelController level = CCLevelController.Instance();
		if(solved && level != completedLevel && level.levelState == LevelState.PLAY) {
			foreach(CCGoal goal in FindObjectsOfType<CCGoal>()) {
				if(!goal.solved) {
					return;
				}
			}
			completedLevel = level;
			level.LevelCompleted();
		}
	}
}
