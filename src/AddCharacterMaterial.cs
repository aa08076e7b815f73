using UnityEngine;

/// <summary>
/// Applies a material for the selected character index.
/// </summary>
public class AddCharacterMaterial : MonoBehaviour
{
	public static Texture SelectedCharacter = null;
	/// <summary>
	/// Three material slots, one per selectable character index.
	/// </summary>
	public Material[] CharacterMaterial = new Material[3];

	// Use this for initialization
	private void Start()
	{
		SetCharacterMaterial(DataManager.instance.getSelectedCharacter());
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void SetCharacterMaterial(int characterIndex)
	{
	}
}
