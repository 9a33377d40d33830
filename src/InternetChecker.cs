using UnityEngine;

public class InternetChecker : MonoBehaviour {

	public static bool IsInternet() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// The startup framework connects only when the device is online.
	/// </summary>
	void Start() {
		if (IsInternet())
			Global.Core.Instance.InitTelreTia();
	}
}
