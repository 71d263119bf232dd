using UnityEngine;

[System.Serializable]
public partial class FormatNames : MonoBehaviour {
	
	/// <summary>
	/// Private without SerializeField, so Unity neither shows nor saves these strings.
	/// </summary>
	private string FirstNamesFemale;
	private string FirstNames;
	private string LastNames;
}
