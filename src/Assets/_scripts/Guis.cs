/*
 * Exposes twenty-one Texture2D slots, frame0 through frame20, as separate public fields filled in
 * the Unity inspector; the class defines no methods.
 */
using UnityEngine;
	
public class GuiShiftTime : MonoBehaviour {
	
	/// <summary>
	/// Numbering starts at zero, so frame20 is the twenty-first slot.
	/// </summary>
	public Texture2D frame0;
	public Texture2D frame1;
	public Texture2D frame2;
	public Texture2D frame3;
	public Texture2D frame4;
	public Texture2D frame5;
	public Texture2D frame6;
	public Texture2D frame7;
	public Texture2D frame8;
	public Texture2D frame9;
	public Texture2D frame10;
	public Texture2D frame11;
	public Texture2D frame12;
	public Texture2D frame13;
	public Texture2D frame14;
	public Texture2D frame15;
	public Texture2D frame16;
	public Texture2D frame17;
	public Texture2D frame18;
	public Texture2D frame19;
	public Texture2D frame20;
}
