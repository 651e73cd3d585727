/*
 * Holds shop colours and materials set in the inspector. Bought and not-bought characters each get
 * their own colour and material, and disabled button objects get a separate colour. Read-only
 * properties let callers read these values but never reassign them.
 */
using UnityEngine;

public class OtherShopSettingsDB : ScriptableObject
{
	[SerializeField] private Color boughtCharacterColor;
	[SerializeField] private Color notBoughtCharacterColor;
	[SerializeField] private Color disabledButtonObjectsColor;
	[SerializeField] private Material boughtCharacterMaterial;
	[SerializeField] private Material notBoughtCharacterMaterial;

	public Color BoughtCharacterColor { get { return boughtCharacterColor; } }
	public Color NotBoughtCharacterColor { get { return notBoughtCharacterColor; } }
	public Color DisabledButtonObjectsColor { get { return disabledButtonObjectsColor; } }
	public Material BoughtCharacterMaterial { get { return boughtCharacterMaterial; } }
	public Material NotBoughtCharacterMaterial { get { return notBoughtCharacterMaterial; } }
}
