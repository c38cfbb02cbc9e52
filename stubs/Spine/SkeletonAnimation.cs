// Stand-in for the Spine runtime (Spine, Spine.Unity): keeps the skin, colour and animation name it is
// given; nothing is animated or drawn.
using UnityEngine;

namespace Spine
{
	public class Skeleton
	{
		public string skinName;
		public Color color;

		public void SetSkin(string skinName) { this.skinName = skinName; }
		public void SetColor(Color color) { this.color = color; }
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public Skeleton skeleton = new Skeleton();
		public string AnimationName;
	}
}
