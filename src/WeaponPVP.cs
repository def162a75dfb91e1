/*
 * Swaps weapon images on a Spine skeleton. ChangeWeapon builds a region attachment from each
 * sprite in SpriteWeapon and assigns it to the slot named at the same index in slotWeapon.
 * Afterward it clears the loaders unless keepLoaderInMemory is set.
 */
using UnityEngine;
using Spine.Unity;
using Spine.Unity.Modules;
using Spine;
// Using tk2dSkeleton
public class WeaponPVP : MonoBehaviour {
	public Sprite[] SpriteWeapon;
    [SpineSlot("", "", false)]
	public string[] slotWeapon;
    public bool attachOnStart = true;
    public bool keepLoaderInMemory = true;
	
    /// <summary>
    /// The fixed size of five limits slotWeapon to five names, and SpriteWeapon needs at least as
    /// many sprites.
    /// </summary>
    private SpriteAttachmentLoader[] loaderWeapon = new SpriteAttachmentLoader[5];
    private RegionAttachment[] attachmentWeapon = new RegionAttachment[5];

	public void ChangeWeapon(){
		SkeletonRenderer skeletonRenderer = GetComponent<SkeletonRenderer>();
		for(int i = 0; i < slotWeapon.Length; i++){
			loaderWeapon[i] = new SpriteAttachmentLoader(SpriteWeapon[i], Shader.Find("tk2d/BlendVertexColor"));
			attachmentWeapon[i] = loaderWeapon[i].NewRegionAttachment(null, SpriteWeapon[i].name, "");
			skeletonRenderer.skeleton.FindSlot(slotWeapon[i]).Attachment = attachmentWeapon[i];
		}

		if (!keepLoaderInMemory)
			System.Array.Clear(loaderWeapon, 0, loaderWeapon.Length);
	}
}
