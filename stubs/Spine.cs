// Stand-in for the Spine runtime and spine-unity. The skeleton data is missing art: a blank placeholder
// in which every animation lasts one second and there is a slot for every name asked.
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public class AnimationState {
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event CompleteDelegate Complete;
		string animation;
		bool loop, ended;
		float time;
		int loops;
		public void SetAnimation(int trackIndex, string animationName, bool loop) {
			animation = animationName;
			this.loop = loop;
			ended = false;
			time = 0;
			loops = 0;
		}
		public void Update(float delta) {
			if (animation == null || ended) return;
			time += delta;
			if (time < 1) return;
			time -= 1;
			ended = !loop;
			Complete?.Invoke(this, 0, ++loops);
		}
		public override string ToString() { return animation; }
	}

	public class Skeleton {
		Dictionary<string, Slot> slots = new Dictionary<string, Slot>();
		public Slot FindSlot(string slotName) {
			// An unknown name gets a new slot here, with a null Attachment; Spine's FindSlot gives
			// null for a slot the skeleton lacks.
			if (!slots.ContainsKey(slotName)) slots[slotName] = new Slot();
			return slots[slotName];
		}
	}

	public class Slot {
		public Attachment Attachment;
	}

	public class Attachment {
		public string Name;
	}

	public class RegionAttachment : Attachment { }

	public class Skin { }
}

namespace Spine.Unity {
	public class SkeletonRenderer : MonoBehaviour {
		public Skeleton skeleton { get; } = new Skeleton();
	}

	public class SkeletonAnimation : SkeletonRenderer {
		public AnimationState state { get; } = new AnimationState();
		void Update() { state.Update(Time.deltaTime); }
	}

	public class SpineSlot : System.Attribute {
		public SpineSlot(string startsWith, string dataField, bool containsBoundingBoxes) { }
	}
}

namespace Spine.Unity.Modules {
	public class SpriteAttachmentLoader {
		public SpriteAttachmentLoader(Sprite sprite, Shader shader) { }
		public RegionAttachment NewRegionAttachment(Skin skin, string name, string path) { return new RegionAttachment { Name = name }; }
	}
}
