/*
 * Reapplies string-table text replacement to this object whenever it is enabled.
 */
using UnityEngine;

public class StringReplacer : MonoBehaviour
{
	public void OnEnable()
    {
		StringTable.ReplaceTextInObject(gameObject);
    }

}
