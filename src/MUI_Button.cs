using UnityEngine;

/// <summary>
/// Marks a MUI object that MUI_Input does not keep as pressed.
/// </summary>
public class MUI_Button : MonoBehaviour {

}
