// Stand-in for Photon (PUN), a working replacement for one client in an offline room: this client is the master client.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PhotonView : MonoBehaviour {
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		if (target == PhotonTargets.Others) return;
		gameObject.Send(methodName, parameters, typeof(PunRPC));
	}
}

public enum PhotonTargets { MasterClient, All, Others }

public class PunRPC : Attribute { }

public static class PhotonNetwork {
	public static void Destroy(GameObject targetGo) { UnityEngine.Object.Destroy(targetGo); }
}

public interface IPunObservable {
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public class PhotonStream {
	List<object> data;
	int read;
	public PhotonStream(bool write, object[] incomingData) {
		isWriting = write;
		data = new List<object>(incomingData ?? new object[0]);
	}
	public bool isWriting { get; }
	public void SendNext(object obj) { data.Add(obj); }
	public object ReceiveNext() { return data[read++]; }
	public object[] ToArray() { return data.ToArray(); }
}

/// <summary>
/// Carries nothing here; PUN's gives the sender, the timestamp and the view.
/// </summary>
public class PhotonMessageInfo { }
