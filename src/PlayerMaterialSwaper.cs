/*
 * Applies one material from mats to every listed skinned and plain mesh renderer, chosen by index;
 * on Start the index is the CurrentActive value of the character data for characterType.
 */
using UnityEngine;

public class PlayerMaterialSwaper : MonoBehaviour
{
	#region MONOBEHAVIOUR METHODS
	// Use this for initialization
	void Start ()
	{
        SwapMaterial();
    }
    #endregion

    #region Fields
    public CharacterType characterType;
    public SkinnedMeshRenderer[] skinMeshMats;
    public MeshRenderer[] meshMats;
    public Material[] mats;
    #endregion

    #region Called from Trigger
    public void SwapMaterial()
    {
        Character character = CharacterManager.instance.GetCharacterData(characterType);
        SwapMaterial(character.CurrentActive);
    }

    /// <summary>
    /// index must fall within mats; the same material becomes each renderer's shared material, and
    /// null or empty renderer arrays are skipped.
    /// </summary>
    public void SwapMaterial(int index)
    {
        Character character = CharacterManager.instance.GetCharacterData(characterType);

        if (skinMeshMats!=null && skinMeshMats.Length>0)
        {
            for (int i = 0; i < skinMeshMats.Length; i++)
            {
                skinMeshMats[i].sharedMaterial= mats[index];
            }
        }

        if (meshMats != null && meshMats.Length > 0)
        {
            for (int i = 0; i < meshMats.Length; i++)
            {
                meshMats[i].sharedMaterial = mats[index];
            }
        }
    }
    #endregion
}
