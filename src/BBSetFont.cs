/*
 * Gives every UI Text under this object, inactive ones included, the _font font, except objects
 * whose names contain INPUT.
 */
using UnityEngine;

public class BBSetFont : MonoBehaviour
{
    // PUBLIC
    public Font _font;

    // Use this for initialization
    void Start ()
    {
        UnityEngine.UI.Text[] texts = GetComponentsInChildren<UnityEngine.UI.Text>(true);
        foreach (UnityEngine.UI.Text t in texts)
        {
            if (!t.gameObject.name.Contains("INPUT"))
                t.font = _font;
        }
	}
}
