using UnityEngine;

/// <summary>
/// Required by Core, so the startup object always carries a host for coroutines.
/// </summary>
public class GlobalCoroutine : MonoBehaviour {
}
