// Stand-in for the Spine runtime: a blank skeleton that accepts any animation (each lasts 1 s).
namespace Spine
{
	public class Animation
	{
		public float Duration => 1f;
	}

	public class AnimationState
	{
		public void SetAnimation(int trackIndex, string animationName, bool loop) { }

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay) { }
	}

	public class SkeletonData
	{
		public Animation FindAnimation(string animationName) { return new Animation(); }
	}
}

namespace Spine.Unity
{
	public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
	{
		public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
		public Spine.SkeletonData SkeletonData { get; } = new Spine.SkeletonData();
	}
}
