/*
 * Serializable tuning for enemy damage and attack motions: a shake flag, position and scale sizes,
 * curves and a duration.
 */
using UnityEngine;

public class BattleEnemyAni : MonoBehaviour {
	
	public Ani damage;
	public Ani attack;
	
	[System.Serializable]
	public class Ani {
		public bool shake;
		public Vector3 pos_size;
		public Vector3 scale_size = Vector3.one;
		public AnimationCurve pos_curve;
		public AnimationCurve scale_curve;
		public float duration;
	}

	

}
