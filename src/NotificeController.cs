/*
 * On Start, sets the notice for type 2 or 15 in Vietnamese or English by system language, keeps
 * any other type's text, then commits it.
 */
using UnityEngine;

public class NotificeController : MonoBehaviour {
	public int type;
	public tk2dTextMesh textMeshNoti;

	void Start () {
		bool vietnamese = Application.systemLanguage == SystemLanguage.Vietnamese;
		if(type == 2){
			textMeshNoti.text = vietnamese ? "Kết nối thất bại, vui lòng thử lại." : "Connection failed, please try again.";
		}else if(type == 15){
			textMeshNoti.text = vietnamese ? "Bạn đã nhận được phần thưởng." : "You have received the reward.";
		}
		textMeshNoti.Commit();
	}
}
